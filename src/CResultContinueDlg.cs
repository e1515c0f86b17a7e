/*
 * Offers a paid continue after a failed game. The offer lasts as long as its animation, and when
 * time runs out the failed dialog opens. Continue checks cash against the CONTINUE store price:
 * with enough cash the game is restored, otherwise a message box offers the shop. The m_bExit
 * flag, set by CloseUI, stops the timeout from opening the failed dialog once the dialog has
 * closed.
 */
using UnityEngine;
using System.Collections;

public class CResultContinueDlg : CDialogUI
{
	public CBaseAniPlayer m_AniPlayerContinue;
	bool m_bExit;

	// Use this for initialization
	void Start()
	{
		m_AniPlayerContinue.Show (true);
	}

	// Update is called once per frame
	void Update()
	{
		// While the message box consumes the update, this dialog's own update is skipped.
		if(CSingletonObj<_MsgBoxUI>.Inst != null &&
			CSingletonObj<_MsgBoxUI>.Inst.OnUpdate())
		{
			return;
		}

		base.OnUpdate();
	}

	public override void OpenUI ()
	{
		base.OpenUI ();
		m_bExit = false;
		m_AniPlayerContinue.Play ();

		// The wait equals the length of the continue animation, so the timeout ends with it.
		float fDelay = m_AniPlayerContinue.GetAnimationLength ();

		StartCoroutine ("EnumCallback_CountAniDelay", fDelay);
	}

	/// <summary>
	/// Runs once per OpenUI, started by method name. After the delay it exits to the failed dialog
	/// unless CloseUI already ran.
	/// </summary>
	System.Collections.IEnumerator EnumCallback_CountAniDelay(float fDelay)
	{
		yield return new WaitForSeconds (fDelay);

		if (!m_bExit) {
			OnBnClicked_Exit ();
		}
	}

	public override void CloseUI()
	{
		m_bExit = true;
		base.CloseUI();
	}

	public void OnBnClicked_Continue()
	{
		// Closing first sets m_bExit, so the pending timeout cannot also open the failed dialog.
		CloseUI();

		int cash = CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nCash;
		CAssStore kAssStore = CSingletonObj<CAssMgr>.Inst.GetAssStore ((int)CAssMgr.EASSET_SHOP_ID.CONTINUE);

		// 원인 제공자 리다이렉트
		CGameScene kGameScene = CSingletonObj<CGameMgr>.Inst.GetGameScene();

		// 구입 가능하면,
		if(cash >= kAssStore.m_nPrice)
		{
			kGameScene.RestoreContinueGame();
			CSingletonObj<CGameMgr>.Inst.SendToServer_InGameItemUse (0,true);
        }
		// 구입 불가면, 샵을 여시오.
		else
		{
			string sStr = _STR.GetString (105);
			CSingletonObj<_MsgBoxUI>.Inst.OpenUI(_MsgBoxUI.EMBTYPE.MB_OKCANCEL, sStr,
				transform.parent, CallBackMsgBox_ShortOfCash);
		}
    }

    public void OnBnClicked_Exit()
    {
		CResultUI kResultUI = GetComponentInParent<CResultUI>();
		kResultUI.m_ResultFailedDlg.OpenUI ();

		CloseUI();
    }
    
    /// <summary>
    /// OK opens the in-game shop held by the parent CResultUI. Any other button gives up and shows
    /// the failed dialog.
    /// </summary>
    void CallBackMsgBox_ShortOfCash(_MsgBoxUI.EBTNTYPE eType)
    {
        if (eType == _MsgBoxUI.EBTNTYPE.OK)
        {
            CResultUI kResultUI = GetComponentInParent<CResultUI>();
            kResultUI.m_ShopDlg.OpenUI();
        }
		else
		{
			OnBnClicked_Exit ();
		}
    }
	public override bool OnClicked_Escaped()
	{
		if(!base.OnClicked_Escaped())
		{
			return false;
		}
		OnBnClicked_Exit ();
		return true;
	}
}
