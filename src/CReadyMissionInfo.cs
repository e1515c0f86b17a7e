/*
 * Fills the mission panel of the ready dialog from a mission asset. A mission with exactly one
 * condition uses the m_Mission1 layout; any other count uses the two-condition layout. For each
 * shown condition, the icon sprite is set and the condition value is written into one of a pair of
 * labels. Which label of the pair shows the value depends on whether the icon name is one of the
 * two names held in numName and completeName. The description text comes from the string table in
 * both layouts.
 */
using UnityEngine;
using System.Collections.Generic;

public class CReadyMissionInfo : MonoBehaviour
{
    [SerializeField]
    private Transform m_Mission1;                           // Mission1 Spot
    [SerializeField]
    private Transform m_Mission2;                           // Mission2 Spot
    [SerializeField]
    private List<UILabel> m_txtMissions1 = new List<UILabel>();      // Mission Texts In MissionState1
    [SerializeField]
    private List<UILabel> m_txtMissions2 = new List<UILabel>();      // Mission Texts In MissionState2  
    [SerializeField]
    private UISprite m_sprMission1;                         // Mission sprite In MissionState1         
    [SerializeField]
    private List<UISprite> m_sprMissions2 = new List<UISprite>();   // Mission Sprite In MissionState2       
    [SerializeField]
    private List<UILabel> m_txtMissionInfos = new List<UILabel>();   // Mission Text Info 
    private int m_iMissionId;                               // Curmission Id 

    public void SetMissionInfo(int missionId)
    {
        // An icon with either of these two names puts the value in the first label of its pair;
        // every other icon uses the second label.
        string numName = "MissionBg6";
        string completeName = "MissionBg10";

        m_iMissionId = missionId;

        CAssMission assMission = CAssMgr.Inst.GetAssMission(m_iMissionId);

        // Single-condition layout: m_txtMissionInfos[0] and m_txtMissions1[0..1] are used.
        if (assMission.m_kConditionTypes.Count == 1)
        {
            m_Mission1.gameObject.SetActive(true);
            m_Mission2.gameObject.SetActive(false);

            m_txtMissionInfos[0].text = _STR.GetString(assMission.m_nDescStringId);

            string sIconName;
            sIconName = assMission.m_sMissionIconName1;
            if (sIconName == numName || sIconName == completeName)
            {
                m_txtMissions1[0].gameObject.SetActive(true);
                m_txtMissions1[1].gameObject.SetActive(false);
                
                m_sprMission1.spriteName = sIconName;
                m_txtMissions1[0].text = assMission.m_kConditionValues[0].ToString();
            }
            else
            {
                m_txtMissions1[0].gameObject.SetActive(false);
                m_txtMissions1[1].gameObject.SetActive(true);
                
                m_sprMission1.spriteName = sIconName;
                m_txtMissions1[1].text = assMission.m_kConditionValues[0].ToString();
            }
        }
        else
        {
            // Any count other than one takes this layout, which reads condition values 0 and 1.
            // The mission must therefore have at least two values, and m_txtMissions2 needs four
            // labels.
            m_Mission1.gameObject.SetActive(false);
            m_Mission2.gameObject.SetActive(true);
            
            m_txtMissionInfos[1].text = _STR.GetString(assMission.m_nDescStringId);
            m_sprMissions2[1].spriteName = assMission.m_sMissionIconName2;

            string sIconName;
            sIconName = assMission.m_sMissionIconName1;
            if (sIconName == numName || sIconName == completeName)
            {
                m_txtMissions2[0].gameObject.SetActive(true);
                m_txtMissions2[1].gameObject.SetActive(false);
                
                m_sprMissions2[0].spriteName = sIconName;
                m_txtMissions2[0].text = assMission.m_kConditionValues[0].ToString();
            }
            else
            {
                m_txtMissions2[0].gameObject.SetActive(false);
                m_txtMissions2[1].gameObject.SetActive(true);
                
                m_sprMissions2[0].spriteName = sIconName;
                m_txtMissions2[1].text = assMission.m_kConditionValues[0].ToString();
            }

            // The second condition uses labels 2 and 3, with the same icon-name rule as the first.
            sIconName = assMission.m_sMissionIconName2;
            if (sIconName == numName || sIconName == completeName)
            {
                m_txtMissions2[2].gameObject.SetActive(true);
                m_txtMissions2[3].gameObject.SetActive(false);

                m_sprMissions2[1].spriteName = sIconName;
                m_txtMissions2[2].text = assMission.m_kConditionValues[1].ToString();
            }
            else
            {
                m_txtMissions2[2].gameObject.SetActive(false);
                m_txtMissions2[3].gameObject.SetActive(true);

                m_sprMissions2[1].spriteName = sIconName;
                m_txtMissions2[3].text = assMission.m_kConditionValues[1].ToString();
            }
        }
    }
}
