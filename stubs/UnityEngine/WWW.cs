// Stand-in for UnityEngine.WWW and WWWForm: a real HTTP POST of the form fields (url-encoded)
// through .NET's default proxy, so http_proxy can point the game's server address at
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
	}

	public sealed class WWW
	{
		static readonly HttpClient s_client = new HttpClient(new HttpClientHandler { UseProxy = true, Proxy = HttpClient.DefaultProxy }) { Timeout = TimeSpan.FromSeconds(10) };

		public string text { get; private set; } = "";
		public string error { get; private set; }
		public byte[] bytes { get; private set; } = new byte[0];
		public bool isDone { get { return true; } }
		public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();

		public WWW(string url, WWWForm form)
		{
			HttpContent content = new FormUrlEncodedContent(form.m_fields);
			try
			{
				using (HttpResponseMessage r = s_client.PostAsync(url, content).GetAwaiter().GetResult())
				{
					bytes = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					text = Encoding.UTF8.GetString(bytes);
					foreach (KeyValuePair<string, IEnumerable<string>> h in r.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			}
			catch (Exception e) { error = e.Message; }
		}
	}
}
