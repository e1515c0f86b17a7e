/*
 * Gathers shared UI helpers and index enums: two ways to open a message box, NGUI prefab
 * instancing and parenting, and number and time formatting. MsgBox goes through the _MsgBoxUI
 * manager and reports OK or CANCEL. CreateMsgBox builds the dialog directly, hands over the
 * pressed button and leaves closing to the caller.
 */
using UnityEngine;
using System.Globalization;

// 메인 씬 m_Labels 순서
public enum EMAINSCENE_LABEL
{
	GOLD,
	CASH,
	STAMINA,
	EP,
}

// 메인 씬 m_Buttons 순서
public enum EBUTTON
{
	TOGGLE,
	REWARD_HEART,
	PET,
	SHOP,
	MAIL,
	RANK,
	POINT,
}

// _DEF.CreateMsgBox 의 박스 종류: 0 = BtnOk/BtnCancel, 1 = BtnOkOnly
public enum EMSGBOXTYPE
{
	TOKEN = 0,
	EQUIP = 1,
	/// <summary>
	/// REMAIN_TIME shares the value 1 with EQUIP, so both open the single-button box.
	/// </summary>
	REMAIN_TIME = 1,
}

public static class _DEF
{
	public enum _BOOL
	{
		eFALSE = 0,
		eTRUE = 1,
	}

	public static void MsgBox(_MsgBoxUI.EMBTYPE eType, string sMsg, Transform trParent, _MsgBoxUI.MsgBoxCallback func = null)
	{
		CSingletonObj<_MsgBoxUI>.Inst.OpenUI(eType, sMsg, trParent, func);
	}

	// 눌린 버튼의 GameObject가 func로 간다. 박스는 호출한 쪽이 Destroy 한다.
	public static Transform CreateMsgBox(int nType, string sMsg, Transform trParent, UIEventListener.VoidDelegate func)
	{
		bool bOkOnly = (nType == (int)_MsgBoxUI.EBTNTYPE.OK);
		return CMsgBoxDlg.Create(bOkOnly, sMsg, trParent, func).transform;
	}

	public static Transform CreateMsgBox(_MsgBoxUI.EBTNTYPE eType, string sMsg, Transform trParent, UIEventListener.VoidDelegate func)
	{
		// EBTNTYPE.OK (1) gives the single-button box, and CANCEL (2) gives the OK/Cancel pair.
		return CreateMsgBox((int)eType, sMsg, trParent, func);
	}

	public static void SetBtnListener(GameObject go, UIEventListener.VoidDelegate func)
	{
		// Assigning onClick replaces any earlier click handler on that object.
		UIEventListener.Get(go).onClick = func;
	}

	// 초 -> "mm:ss"
	public static string CalculTime(int nSec)
	{
		// 125 seconds gives "02:05"; minutes are not capped, so 6000 gives "100:00".
		return string.Format("{0:00}:{1:00}", nSec / 60, nSec % 60);
	}

	// 1234 -> "1,234"
	public static string CalculateNumber(int nNum)
	{
		// The invariant culture keeps the comma separator on every device locale, and -1234 gives
		// "-1,234".
		return nNum.ToString("#,##0", CultureInfo.InvariantCulture);
	}

	public static void ChangeUIButtons(Transform tr, string sSprite)
	{
		tr.GetComponentInChildren<UISprite>().spriteName = sSprite;
	}

	public static GameObject CreateNGUIPrefab(GameObject goPrefab, GameObject goParent, Vector3 vPos)
	{
		GameObject go = Object.Instantiate(goPrefab);
		// Setting the parent keeps the world position, so the local position and scale are set
		// after it.
		go.transform.parent = goParent.transform;
		go.transform.localPosition = vPos;
		go.transform.localScale = goPrefab.transform.localScale;
		return go;
	}

	public static Transform CreateNguiTPrefab(Transform trPrefab, Transform trParent, Vector3 vPos)
	{
		return CreateNGUIPrefab(trPrefab.gameObject, trParent.gameObject, vPos).transform;
	}

	public static GameObject FindObj(GameObject go, string sPath)
	{
		// A path with no match makes Find return null, and this line then throws.
		return go.transform.Find(sPath).gameObject;
	}

	// 이미 복제된 child를 parent 밑에 붙이고 프리팹의 위치, 크기를 따른다.
	public static void SetAttachToParent(GameObject goChild, GameObject goParent, Transform trPrefab)
	{
		goChild.transform.parent = goParent.transform;
		goChild.transform.localPosition = trPrefab.localPosition;
		goChild.transform.localScale = trPrefab.localScale;
	}
}
