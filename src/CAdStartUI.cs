/*
 * Dialog that offers a rewarded ad before play. When shown it fills its two labels from the string
 * table, and its buttons hand off to the AP UI, the ready dialog or a Vungle ad whose outcome
 * RewardAfterAD handles.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class CAdStartUI : CBaseUI
{
    [SerializeField] UILabel m_txtMent1;
    [SerializeField] UILabel m_txtMent2;

	public override void Show( bool bShow )
	{
		if( bShow == true )
		{
			m_txtMent1.text = _STR.GetString( (int)STR_ITEM.STR_ITEM_OUT2 );
			m_txtMent2.text = _STR.GetString( (int)STR_ITEM.STR_ITEM_OUT3 );
		}
		// The labels are filled before base.Show, so they already hold their text when the dialog
		// appears; hiding leaves them unchanged.
		base.Show( bShow );
	}

	public void	OnClick_ApShop()
	{
		Show( false );
		CSingletonObj<CGameMgr>.Inst.GetMainScene().GetApUI().Show( true );
		// The ready dialog is stored in the AP UI's m_Component after that UI is shown.
		CSingletonObj<CGameMgr>.Inst.GetMainScene().GetApUI().m_Component = CSingletonObj<CGameMgr>.Inst.GetMainScene().GetReadyDlg();
	}

	public void OnClick_AdStart()
	{
        CSingleton<CSoundMgr>.Inst.SetSFX( (int)ESFX.SE_READY_TO_ADREWARD );
		Show( false );

		VungleAdsHelper.PlayAd();
        // RewardAfterAD receives the ad outcome through this callback.
        VungleAdsHelper.SetCallback(this.RewardAfterAD);
    }

    public void OnClick_Exit()
    {
        Show(false);
		CSingletonObj<CGameMgr>.Inst.GetMainScene().GetReadyDlg().OpenUI();
	}

    public void RewardAfterAD(bool bSuccessed, int nResult = 0)
    {
		if (bSuccessed)
		{
			// With three out items, for example, this list holds their three IDs in m_kOutItems
			// order, and all three go out in one request.
			List<int> kOutItemIDs = new List<int>();
            for( int i = 0; i < CSingletonObj<CGameMgr>.Inst.GameInfo.m_kOutItems.Count; ++i )
            {
                kOutItemIDs.Add(CSingletonObj<CGameMgr>.Inst.GameInfo.m_kOutItems[i].m_iID);
            }

            CSingleton<CServerConn>.Inst.m_ServerkAdapter.RequestToServer_ItemBuyInStage(kOutItemIDs);
            CSingletonObj<CGameMgr>.Inst.GameInfo.IsForceTuto = false;

            SceneManager.LoadScene("4_SnInGame");

        }
        else
		{
            // A failed ad releases the scroll lock and clears IsClicked, the flag that
            // ScTitleUI.OnBnClick_Start checks before it acts.
            CSingletonObj<CGameMgr>.Inst.GetMainScene().GetScrollLimit().UnLockScroll();
            CSingletonObj<CGameMgr>.Inst.IsClicked = false;
        }
    }
}
