/*
 * Reward popup. InitInfo writes the amount as "+N" and picks icon sprites by type. Opening plays a
 * sound effect, and exit clears the shared click flag, unlocks main scene scrolling and closes.
 */
using UnityEngine;

public class CRewardDlg : CDialogUI {
    
    [SerializeField]
    private UILabel m_txtValue;
    [SerializeField]
    private UISprite m_sprIcon;
    [SerializeField]
    private UISprite m_sprEffectIcon;
    [SerializeField]
    private Transform m_btnExit;

	void Awake () {
        _DEF.SetBtnListener(m_btnExit.gameObject, ClickExit);
	}

    private void ClickExit(GameObject go)
    {
        CGameMgr.Inst.IsClicked = false;
        CGameMgr.Inst.GetMainScene().GetScrollLimit().UnLockScroll();
        CloseUI();
    }

    public void InitInfo(int type, int reward)
    {
        // Only type 1 picks the cash icons; every other type picks the AP icons. For example,
        // InitInfo(1, 50) shows "+50" with CashIcon, and InitInfo(2, 50) shows "+50" with ApIcon.
        if (type == 1)
        {
            m_txtValue.text = "+" + reward.ToString();
            m_sprIcon.spriteName = "CashIcon";
            m_sprEffectIcon.spriteName = "RewardIcon1";
        }
        else
        {
            m_txtValue.text = "+" + reward.ToString();
            m_sprIcon.spriteName = "ApIcon";
            m_sprEffectIcon.spriteName = "RewardIcon2";
        }

    }

    public override void OpenUI()
    {
        CSingleton<CSoundMgr>.Inst.SetSFX(32);

        base.OpenUI();
    }
}
