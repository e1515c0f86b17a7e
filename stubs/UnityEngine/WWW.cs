// Stand-in for UnityEngine.WWW and WWWForm: a real HTTP request (GET, or POST of the form fields
// url-encoded) through .NET's default proxy, so http_proxy can point the game's server address at
// a local server. It completes before the constructor returns (10 s timeout).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { m_fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public byte[] data { get { return new FormUrlEncodedContent(m_fields).ReadAsByteArrayAsync().GetAwaiter().GetResult(); } }
		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}
	}

	public sealed class WWW : IDisposable
	{
		static readonly HttpClient s_client = new HttpClient(new HttpClientHandler { UseProxy = true, Proxy = HttpClient.DefaultProxy }) { Timeout = TimeSpan.FromSeconds(10) };

		public string url { get; private set; }
		public string text { get; private set; } = "";
		public string error { get; private set; }
		public byte[] bytes { get; private set; } = new byte[0];
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();

		public WWW(string url) : this(url, (HttpContent)null) { }
		public WWW(string url, WWWForm form) : this(url, new FormUrlEncodedContent(form.m_fields)) { }
		public WWW(string url, byte[] postData) : this(url, new ByteArrayContent(postData)) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, Content(postData, headers)) { }

		WWW(string url, HttpContent content)
		{
			this.url = url;
			try
			{
				using (HttpResponseMessage r = (content == null ? s_client.GetAsync(url) : s_client.PostAsync(url, content)).GetAwaiter().GetResult())
				{
					bytes = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					text = Encoding.UTF8.GetString(bytes);
					foreach (KeyValuePair<string, IEnumerable<string>> h in r.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			}
			catch (Exception e) { error = e.Message; }
		}

		static HttpContent Content(byte[] data, Dictionary<string, string> headers)
		{
			var c = new ByteArrayContent(data);
			if (headers != null)
				foreach (KeyValuePair<string, string> h in headers) c.Headers.TryAddWithoutValidation(h.Key, h.Value);
			return c;
		}

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }
		public void Dispose() { }
	}
}
