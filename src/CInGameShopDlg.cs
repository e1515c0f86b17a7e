/*
 * Adapts the shared shop dialog for play: it runs the base setup steps and blanks the currency
 * refresh callbacks, and each frame it polls server data, updates the message box singleton and
 * handles Escape. Its message boxes are parented to this dialog and report clicks to the base
 * handlers ClickMsgBox1 and ClickMsgBox2.
 */
using UnityEngine;

public class CInGameShopDlg : CShopDlg
{
    CGameScene m_kGameScene;

    private void Awake()
    {
        Initialize_Awake();
    }

    private void Start()
    {
        Initialize_Start();
        m_kGameScene = CSingletonObj<CGameMgr>.Inst.GetGameScene();
        // The game scene shows no cash or gold, so the shop's refresh callbacks have nothing to do here.
        m_FuncCash = delegate { };
        m_FuncGameMoney = delegate { };

    }

    public override void OpenUI()
    {
        base.OpenUI();
    }

    private void Update()
    {
        ReceiveServerData();

        if (CSingletonObj<_MsgBoxUI>.Inst != null)
        {
            CSingletonObj<_MsgBoxUI>.Inst.OnUpdate();
        }

        // Escape closes one thing per press, in this order: the first message box, else the
        // second, else the shop itself if it is shown.
        if (Input.GetKeyUp(KeyCode.Escape)  == true)
        {
            if (m_MsgBox1 != null)
            {
                m_IsMsgBox  = false;
                Destroy(m_MsgBox1.gameObject);
            }

            else if (m_MsgBox2 != null)
            {
                m_IsMsgBox = false;
                Destroy(m_MsgBox2.gameObject);
            }

            else if (IsShow()   == true)
            {
                ClickExit(null);
            }
        }
    }

    override protected void ClickExit(GameObject go)
    {
        // Exit is ignored while m_IsMsgBox is set; otherwise the game manager's IsClicked flag is
        // cleared before the dialog closes.
        if (m_IsMsgBox)
            return;

        CSingletonObj<CGameMgr>.Inst.IsClicked = false;
        CloseUI();
    }

    public override void    ShowMessageBox1(int btnType, string sMsg)
    {
        m_MsgBox1 = _DEF.CreateMsgBox(
          btnType,
          sMsg,
          transform,
          new UIEventListener.VoidDelegate(ClickMsgBox1)
          );
    }

    public override void    ShowMessageBox2(int btnType, string sMsg)
    {
        m_MsgBox2 = _DEF.CreateMsgBox(
          btnType,
          sMsg,
          transform,
          new UIEventListener.VoidDelegate(ClickMsgBox2)
          );
    }
}
