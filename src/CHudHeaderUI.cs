/*
 * Drives the top HUD strip: at game start it resets the field item slot and the heart grade child
 * widget, builds a fresh CMissionValues under the CObjectPos child, and writes its description to
 * the mission label. Later calls refresh the mission values, item count and heart grade. Awake
 * must run before Initialize_Game, and Initialize_Game before any Print call.
 */
using UnityEngine;

public class CHudHeaderUI : MonoBehaviour
{
    [SerializeField]
    private
    UILabel m_txtMissionInfo;

    [HideInInspector]
    public
    CMissionValues m_MissionValues;

    private
    CObjectPos m_MissionValuesParent;

    [HideInInspector]
    public
    CFieldItemSlotUI m_FieldItemSlot;

    private
    CHeartGradeUI m_HeartGradeUI;

    void Awake ()
    {
        m_MissionValuesParent       = GetComponentInChildren<CObjectPos>();
        m_FieldItemSlot             = GetComponentInChildren<CFieldItemSlotUI>();
	}

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void Initialize_Game ()
    {
        m_FieldItemSlot.ResetItem();
        Initialize_HeartGrade();
        Initialize_MissionValues();
    }

    void Initialize_HeartGrade()
    {
        // The heart grade widget is looked up here rather than in Awake, so PrintHeartGrade needs
        // Initialize_Game to have run first.
        m_HeartGradeUI          = GetComponentInChildren<CHeartGradeUI>();
        m_HeartGradeUI.Reset();
    }

    public void Initialize_MissionValues ()
    {
        // Until this runs m_MissionValues is unset, so PrintMissionDescription and
        // PrintMissionScoreValue depend on it.
        m_MissionValues = CMissionValues.CreateMissionValues(m_MissionValuesParent.transform);
        PrintMissionDescription();
    }

    public void PrintMissionDescription()
    {
        string sDsc             = m_MissionValues.GetMissionDescription();
        m_txtMissionInfo.text   = sDsc;
    }

    public void PrintMissionScoreValue ()
    {
        m_MissionValues.PrintMissionValue(bShowFallAnimalToutchNum: true);
        m_FieldItemSlot.PrintItemCount();
    }

    public void PrintHeartGrade ()
    {
        m_HeartGradeUI.PrintHeartGrade();
    }
}
