/*
 * Hosts the result dialogs and picks which one opens when a game ends. It counts plays and shows
 * an interstitial ad on every third result. A success opens the success dialog. A failure caused
 * by a mine, with continuing not blocked, offers the continue dialog; any other failure opens the
 * failed dialog. Two success animations are provided, and each returns how long the caller should
 * wait.
 */
using UnityEngine;

public enum EGAMERESULT
{
    eSuccess,
    eFailed,
}

public class CResultUI : CDialogUI
{
    public CResultSuccessDlg m_ResultSuccessDlg;
    public CResultFailedDlg m_ResultFailedDlg;
    public CResultContinueDlg m_ResultContinueDlg;
    public CInGameShopDlg m_ShopDlg;

    public UISpriteAniEx m_AniSuccess;

	protected CBaseAniPlayer m_AniSuccess2;

	protected GameObject m_SuccessAniPrefab;

    void Awake()
    {
		// The MissionSuccess prefab is instantiated once, placed under this object with the
		// prefab's scale and zero local position, and kept for PlayAnimationSuccess2.
		m_SuccessAniPrefab = Resources.Load("Prefabs/4_InGame/MissionSuccess") as GameObject;
		GameObject goAni = GameObject.Instantiate(m_SuccessAniPrefab);
		m_AniSuccess2 = goAni.GetComponent<CBaseAniPlayer>();
		m_AniSuccess2.transform.parent = transform;
		m_AniSuccess2.transform.localScale = m_SuccessAniPrefab.transform.localScale;
		m_AniSuccess2.transform.localPosition = Vector3.zero;
	}

    public void OpenGameResultDialog(EGAMERESULT eResult)
    {
		// 노출 전략에 의한 광고 On
		++CSingletonObj<CGameMgr>.Inst.GameInfo.m_nPlayCount;
		// Ads appear on play counts 3, 6, 9 and so on.
		if(CSingletonObj<CGameMgr>.Inst.GameInfo.m_nPlayCount % 3 == 0)
		{
			AdmobAdsHelper.ShowGame();
		}

		// 게임 성공
		if(eResult == EGAMERESULT.eSuccess)
		{
			CSingleton<CSoundMgr>.Inst.SetSFX((int)ESFX.eClear);
			m_ResultSuccessDlg.OpenUI();
		}
		else
		{// 실패 - Exit or Continue
			CSingleton<CSoundMgr>.Inst.SetSFX((int)ESFX.eFail);
			// 지뢰로 끝났고 이어하기가 막히지 않았으면 이어하기를 권한다
			if(CSingletonObj<CGameMgr>.Inst.GameInfo.IsMineCrashed && !CSingletonObj<CGameMgr>.Inst.MissionInfo.IsNotContinued)
				m_ResultContinueDlg.OpenUI();
			else
				m_ResultFailedDlg.OpenUI();
		}
    }

    public float PlayAnimationSuccess()
    {
        // A fixed wait of 2.5 seconds, independent of m_AniSuccess's real length.
        float fTime = 2.5f;

        m_AniSuccess.Play();

        return fTime;
    }

	public float PlayAnimationSuccess2()
	{
		// The position is reset to zero before each play, then the animation's own length is
		// returned.
		m_AniSuccess2.transform.localPosition = Vector3.zero;
		m_AniSuccess2.Play ();

		return m_AniSuccess2.GetAnimationLength ();
	}
}
