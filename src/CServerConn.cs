using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 게임 서버와의 HTTP 통신. 씬이 바뀌어도 남는다.
public class CServerConn : CSingleton<CServerConn>
{
	public delegate void HttpRequestDelegate(int id, WWW www, string data);

	// post 직전에 += 로 등록한 핸들러. post 가 등록된 핸들러를 가져가 그 요청의 응답에만 부른다.
	public event HttpRequestDelegate OnHttpRequest;

	public CServerAdapter m_ServerkAdapter = new CServerAdapter();

	void Awake()
	{
		// 에러 메시지 박스의 부모: 씬이 바뀌어도 남는 이 오브젝트.
		m_ServerkAdapter.m_kParentUI = this;
		m_ServerkAdapter.Initialize();
	}

	public void post(int id, string url, Dictionary<string, string> form)
	{
		WWWForm kForm = new WWWForm();
		foreach (KeyValuePair<string, string> kv in form)
			kForm.AddField(kv.Key, kv.Value);

		HttpRequestDelegate funcResponse = OnHttpRequest;
		OnHttpRequest = null;

		StartCoroutine(WaitResponse(id, new WWW(url, kForm), funcResponse));
	}

	IEnumerator WaitResponse(int id, WWW www, HttpRequestDelegate funcResponse)
	{
		yield return www;

		funcResponse(id, www, www.text);
	}

	public void ReleaseEvent(HttpRequestDelegate funcResponse)
	{
		OnHttpRequest -= funcResponse;
	}
}
