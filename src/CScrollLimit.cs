using UnityEngine;

// 메인 씬 월드맵 스크롤. 대화상자가 열려있는 동안 잠근다.
public class CScrollLimit : MonoBehaviour
{
	public bool m_bLock = false;

	public void LockScroll()
	{
		m_bLock = true;
	}

	public void UnLockScroll()
	{
		m_bLock = false;
	}

	// 마지막으로 깬 다음 스테이지(CStageInfo가 CGameMgr.LastScrollPos에 남긴 x)가 보이게 옮긴다.
	public void InitScrollPos()
	{
		Vector3 vPos = transform.localPosition;
		vPos.x = -CSingletonObj<CGameMgr>.Inst.LastScrollPos;
		transform.localPosition = vPos;
	}
}
