/*
 * Shows one pet from the pet asset table at a time, with Buy for a pet the player lacks and Choose
 * for an owned pet not yet selected. Buying checks ownership and the balance in the price's
 * currency, then remembers the pet in m_iBuyPetId, clears CGameMgr's shared reply flags and posts
 * the request. Update polls those flags every frame and handles the reply only while a purchase is
 * pending. Choosing sets the selection locally, then posts the pet info.
 */
using UnityEngine;

/// <summary>
/// Pet shop page: one pet of the pet table at a time (ids 1..N), bought through the server or
/// chosen when owned. The buy reply comes back through CGameMgr flags polled in Update.
/// </summary>
public class CPetDlg : CDialogUI
{
	public delegate void FuncCash();
	public delegate void FuncGameMoney();

	public FuncCash m_FuncCash = null;
	public FuncGameMoney m_FuncMoney = null;

	// 메인에서 열 때의 장착 펫 id
	[HideInInspector]
	public int m_JoinEquipIdx = 0;

	[SerializeField] private UILabel m_txtName = null;
	[SerializeField] private UILabel m_txtPrice = null;
	[SerializeField] private UILabel m_txtSkill = null;
	[SerializeField] private UISprite m_sprPet = null;
	[SerializeField] private UIButton m_BtnBuy = null;
	[SerializeField] private UIButton m_BtnChoose = null;

	private int m_iPetId = 1;
	/// <summary>
	/// 0 means no purchase is waiting for a reply; any other value is the pet whose reply is
	/// awaited.
	/// </summary>
	private int m_iBuyPetId = 0;

	// 구매 가격 종류 (CAssStore와 같이 2 = 게임머니, 그 외 = 캐쉬)
	private const int BUYTYPE_GAMEMONEY = 2;

	//------------------------------------------------------------------------------
	void Update()
	{
		ReceiveServerData();
	}

	//------------------------------------------------------------------------------
	public void InitClickPetInfo(int iPetId)
	{
		m_iPetId = iPetId;
		ShowPetInfo();
	}

	void ShowPetInfo()
	{
		CSaveInfo info = CSingletonObj<CGameMgr>.Inst.SaveInfo;
		CAssPet assPet = CSingletonObj<CAssMgr>.Inst.GetAssPet(m_iPetId);
		bool bOwned = info.m_listPet.Contains(m_iPetId);

		m_txtName.text = _STR.GetString(assPet.m_nNameStringId);
		m_txtPrice.text = _DEF.CalculateNumber(assPet.m_nBuyValue);
		m_txtSkill.text = _STR.GetString(assPet.m_nDescStringId);
		m_sprPet.spriteName = assPet.m_sMeshName;

		m_BtnBuy.gameObject.SetActive(!bOwned);
		// An owned pet that is already selected shows neither button.
		m_BtnChoose.gameObject.SetActive(bOwned && info.m_iSelectedPetId != m_iPetId);
	}

	//------------------------------------------------------------------------------
	public void ReceiveServerData()
	{
		// Without a pending purchase a reply is left alone, so flags set for other requests are
		// not consumed here.
		if (m_iBuyPetId == 0 || !CSingletonObj<CGameMgr>.Inst.m_IsReceived)
			return;

		if (CSingletonObj<CGameMgr>.Inst.m_IsAccessFailed)
		{
			ShowMessage(_STR.GetString(191));
		}
		else
		{
			// 서버 응답은 캐쉬만 갱신하므로 게임머니 가격은 여기서 뺀다.
			CAssPet assPet = CSingletonObj<CAssMgr>.Inst.GetAssPet(m_iBuyPetId);
			if (assPet.m_nBuyType == BUYTYPE_GAMEMONEY)
				CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nGameMoney -= assPet.m_nBuyValue;

			// Both delegates are called without a null check, so the opener must assign them
			// before a purchase.
			m_FuncCash();
			m_FuncMoney();
			ShowPetInfo();
		}
		// Failure and success both end here, which frees the dialog for the next purchase.
		m_iBuyPetId = 0;
		CSingletonObj<CGameMgr>.Inst.m_IsReceived = false;
	}

	void ShowMessage(string sMsg)
	{
		_DEF.MsgBox(_MsgBoxUI.EMBTYPE.MB_OK, sMsg, CSingletonObj<CGameMgr>.Inst.GetMainScene().transform);
	}

	//------------------------------------------------------------------------------
	public void OnClick_Prev()
	{
		int nCount = CSingletonObj<CAssMgr>.Inst.GetAssetInfoSize(CAssBase.ETYPE.EPET);
		// With 5 pets, Prev from 1 goes to 5, and Next from 5 goes back to 1.
		m_iPetId = (m_iPetId <= 1) ? nCount : m_iPetId - 1;
		ShowPetInfo();
	}

	public void OnClick_Next()
	{
		int nCount = CSingletonObj<CAssMgr>.Inst.GetAssetInfoSize(CAssBase.ETYPE.EPET);
		m_iPetId = (m_iPetId >= nCount) ? 1 : m_iPetId + 1;
		ShowPetInfo();
	}

	public void OnClick_Buy()
	{
		CSaveInfo info = CSingletonObj<CGameMgr>.Inst.SaveInfo;
		if (info.m_listPet.Contains(m_iPetId))
			return;

		CAssPet assPet = CSingletonObj<CAssMgr>.Inst.GetAssPet(m_iPetId);
		// Buy type 2 is checked against game money and any other type against cash. A price of 300
		// with buy type 2 and 250 game money shows the message and sends nothing.
		int nOwnMoney = (assPet.m_nBuyType == BUYTYPE_GAMEMONEY) ? info.m_nGameMoney : info.m_nCash;
		if (nOwnMoney < assPet.m_nBuyValue)
		{
			ShowMessage(_STR.GetString(191));
			return;
		}

		m_iBuyPetId = m_iPetId;
		// The flags are cleared before the request so that an earlier reply is not taken as this
		// one.
		CSingletonObj<CGameMgr>.Inst.m_IsReceived = false;
		CSingletonObj<CGameMgr>.Inst.m_IsAccessFailed = false;
		CSingleton<CServerConn>.Inst.m_ServerkAdapter.RequestToServer_Pet(m_iPetId, assPet.m_nBuyValue);
	}

	public void OnClick_Choose()
	{
		CSaveInfo info = CSingletonObj<CGameMgr>.Inst.SaveInfo;
		if (!info.m_listPet.Contains(m_iPetId))
			return;

		info.SetSelectedPetId(m_iPetId);
		CSingleton<CServerConn>.Inst.m_ServerkAdapter.RequestToServer_PetInfo();
		ShowPetInfo();
	}

	public void OnClick_Close()
	{
		CSingletonObj<CGameMgr>.Inst.IsClicked = false;
		// Releases the main scene's click flag and scroll lock so the world map scrolls again.
		CSingletonObj<CGameMgr>.Inst.GetMainScene().GetScrollLimit().UnLockScroll();
		CloseUI();
	}
	//------------------------------------------------------------------------------
}
