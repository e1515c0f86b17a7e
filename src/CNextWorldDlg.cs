/*
 * Unlocks the next world, paid for either with at least 20 owned hearts or with 800 cash. Each
 * button opens a confirmation box, and m_IsMsgBox blocks further buttons while the box is up;
 * confirming sets the owned hearts to 0 and sends the move request to the server. Update checks
 * the game manager's m_IsReceived flag and shows a success or shortage box. That box's OK button
 * rebuilds the world, resets and unlocks scrolling, releases the input lock and closes this
 * dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class CNextWorldDlg : CDialogUI 
{
    // Delegate Event
    public delegate void FuncCash();

    private enum EBUTTON
    {
        EXIT,
        TOKEN,
        CASH,
    }

    [SerializeField]
    private List<UIButton> m_Buttons = new List<UIButton>();

    /// <summary>
    /// True while a confirmation box from this dialog is open. ClickButton ignores every button
    /// until a box handler clears it.
    /// </summary>
    private bool m_IsMsgBox = false;
    private Transform m_MsgBox1 = null;
    private Transform m_MsgBox2 = null;
    private Transform m_MsgBox3 = null;

    [SerializeField]
    private UILabel m_txtNowToken = new UILabel();

    // Delegate Handle
    public FuncCash m_FuncCash = null;

    void Awake()
    {
        for (int i = 0; i < m_Buttons.Count; ++i)
        {
            _DEF.SetBtnListener(m_Buttons[i].gameObject, ClickButton);
        }

    }

    // Use this for initialization
    void Start()
    {
        m_txtNowToken.text = CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nOwnHeart.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        ReceiveServerData();
    }

    /// <summary>
    /// Handles each server reply once: the received flag is cleared right after the box is created.
    /// On success only m_FuncCash is called; in the main scene it refreshes the cash label from
    /// SaveInfo, and this dialog subtracts nothing from m_nCash itself. m_FuncCash must be set
    /// before a reply arrives.
    /// </summary>
    public void ReceiveServerData()
    {
        if (CSingletonObj<CGameMgr>.Inst.m_IsReceived)
        {
            if (CSingletonObj<CGameMgr>.Inst.m_IsAccessFailed)
            {
                string text = _STR.GetString(261); // 보유 Token이 부족합니다.
                m_MsgBox2 = _DEF.CreateMsgBox((int)EMSGBOXTYPE.EQUIP, text, CSingletonObj<CGameMgr>.Inst.GetMainScene().transform, ClickMsgBox2);
            }
            else
            {
                m_FuncCash();
                string text = _STR.GetString(260); // 다음 월드로 이동합니다.
                m_MsgBox2 = _DEF.CreateMsgBox((int)EMSGBOXTYPE.EQUIP, text, CSingletonObj<CGameMgr>.Inst.GetMainScene().transform, ClickMsgBox2);
            }
            CSingletonObj<CGameMgr>.Inst.m_IsReceived = false;
        }
    }

    void ClickMsgBox1(GameObject go)
    {
        CSingleton<CSoundMgr>.Inst.SetSFX((int)ESFX.BUTTON_002);

        if (go.name == "BtnOk")
        {
            // The hearts path needs at least 20. On success all owned hearts are set to 0 rather
            // than reduced by 20, so 25 hearts become 0, and the request carries 0 cash.
            if (CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nOwnHeart >= 20)
            {
                CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nOwnHeart = 0;
                SendToServer_NextWorld(CSingletonObj<CGameMgr>.Inst.SaveInfo.m_iLastWorld, 0);
            }
            else
            {
                string text = _STR.GetString(261); // 보유 Token이 부족합니다.
                m_MsgBox2 = _DEF.CreateMsgBox((int)EMSGBOXTYPE.EQUIP, text, CSingletonObj<CGameMgr>.Inst.GetMainScene().transform, ClickMsgBox2);
            }
        }
        else if (go.name == "BtnCancel")
        {
            m_IsMsgBox = false;
        }
        // The box is destroyed and the buttons are unblocked, whichever button was pressed.
        m_IsMsgBox = false;
        Destroy(m_MsgBox1.gameObject);
    }

    void ClickMsgBox2(GameObject go)
    {
        CSingleton<CSoundMgr>.Inst.SetSFX((int)ESFX.BUTTON_002);

        // Only the OK-only button does anything; for any other name the box stays open.
        if (go.name == "BtnOkOnly")
        {
            CSingletonObj<CGameMgr>.Inst.GetMainScene().GetWorldUI().CreateWorld();
            CSingletonObj<CGameMgr>.Inst.GetMainScene().GetScrollLimit().InitScrollPos();
            CSingletonObj<CGameMgr>.Inst.GetMainScene().GetScrollLimit().UnLockScroll();
            CSingletonObj<CGameMgr>.Inst.IsClicked = false;
            m_IsMsgBox = false;
            Destroy(m_MsgBox2.gameObject);
            CloseUI();
        }
    }

    void ClickMsgBox3(GameObject go)
    {
        CSingleton<CSoundMgr>.Inst.SetSFX((int)ESFX.BUTTON_002);

        if (go.name == "BtnOk")
        {
            // The cash path needs 800. With 750 cash the result is -50 and the shortage box is
            // shown. Otherwise the hearts are set to 0 and 800 is sent with the request.
            int nCashLeft = CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nCash - 800;
            if (nCashLeft < 0)
            {
                string text = _STR.GetString(261); // 보유 Token이 부족합니다.
                m_MsgBox2 = _DEF.CreateMsgBox((int)EMSGBOXTYPE.EQUIP, text, CSingletonObj<CGameMgr>.Inst.GetMainScene().transform, ClickMsgBox2);
            }
            else
            {
                CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nOwnHeart = 0;
                SendToServer_NextWorld(CSingletonObj<CGameMgr>.Inst.SaveInfo.m_iLastWorld, 800);
            }
        }
        else if (go.name == "BtnCancel")
        {
            m_IsMsgBox = false;
        }
        m_IsMsgBox = false;
        Destroy(m_MsgBox3.gameObject);
    }

    void ClickButton(GameObject go)
    {
        if (m_IsMsgBox)
            return;

        if (go == m_Buttons[(int)EBUTTON.EXIT].gameObject)
        {
            CSingletonObj<CGameMgr>.Inst.GetMainScene().GetScrollLimit().UnLockScroll();
            CSingletonObj<CGameMgr>.Inst.IsClicked = false;
            CloseUI();
        }
        else if (go == m_Buttons[(int)EBUTTON.TOKEN].gameObject)
        {
            // When SaveInfo.CheckWorld returns true, the button does nothing and no box opens.
            if (CSingletonObj<CGameMgr>.Inst.SaveInfo.CheckWorld())
                return;

            string text = _STR.GetString(259); // 보유 정액 %d. 이 게임을 이용하려면 %d가 필요합니다. 구입하시겠습니까?"

            m_MsgBox1 = _DEF.CreateMsgBox((int)EMSGBOXTYPE.TOKEN, text, CSingletonObj<CGameMgr>.Inst.GetMainScene().transform, ClickMsgBox1);
            m_IsMsgBox = true;
        }
        else if (go == m_Buttons[(int)EBUTTON.CASH].gameObject)
        {
            if (CSingletonObj<CGameMgr>.Inst.SaveInfo.CheckWorld())
                return;

            string text = _STR.GetString(259); // 보유 정액 %d. 이 게임을 이용하려면 %d가 필요합니다. 구입하시겠습니까?"
            m_MsgBox3 = _DEF.CreateMsgBox((int)EMSGBOXTYPE.TOKEN, text, CSingletonObj<CGameMgr>.Inst.GetMainScene().transform, ClickMsgBox3);
            m_IsMsgBox = true;
        }

    }

    /// <summary>
    /// The world is sent as the index plus one, so an m_iLastWorld of 2 requests world 3.
    /// </summary>
    public void SendToServer_NextWorld(int iWorldIdx, int nCash)
    {
        int nWorldId = iWorldIdx + 1;

        CSingleton<CServerConn>.Inst.m_ServerkAdapter.RequestToServer_MoveToNextWorld(nWorldId, nCash);
    }

}
