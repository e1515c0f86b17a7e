/*
 * Shows mission progress for the current stage as up to two "value/total" counters with icons,
 * plus an optional third label counting fall-animal touches. The static factories load a prefab
 * chosen from the stage's mission asset, attach it under a parent, then call Show and Reset, so a
 * returned instance already shows icons and values. PrintMissionValue reads the current counts
 * from CMissionInfo and the condition types from CAssMission. Each SElement decides whether its
 * main or sub label is visible. Text changes arm a one-shot animation that plays when the label is
 * next shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class CMissionValues : CBaseUI
{
    public const string DPATH_PREFAB_MISSIONVALUE = "Prefabs/4_InGame/MissionValue/";

    /// <summary>
    /// One counter slot. It holds an icon, a main value label and a sub value label, and each label
    /// has its own animation player and "changed" flag.
    /// </summary>
    [System.Serializable]
    public class SElement
    {
        public UISprite m_Icon;
        public UILabel m_txtValue;
        public UILabel m_txtSubValue;

        [HideInInspector]
        public CBaseAniPlayer m_AniPlayerValue;
        [HideInInspector]
        public CBaseAniPlayer m_AniPlayerSubValue;

        /// <summary>
        /// Set when SetValue writes new text to the label. The matching Play method clears it, so
        /// an animation plays at most once per change.
        /// </summary>
        bool m_bCanAni;
        bool m_bCanAniSub;

        public void Init()
        {
        }

        public void SetIcon(string sprName)
        {
            if (m_Icon != null)
                m_Icon.spriteName = sprName;
        }

        /// <summary>
        /// Writes the same string to both labels. A label whose text actually changes gets its flag
        /// armed, so calling this again with an unchanged value won't replay the animation.
        /// </summary>
        public void SetValue(string value)
        {
            if (m_txtValue != null)
            {
                if (m_txtValue.text != value)
                {
                    m_bCanAni = true;
                }
                m_txtValue.text = value;
            }

            if (m_txtSubValue != null)
            {
                if (m_txtSubValue.text != value)
                {
                    m_bCanAniSub = true;
                }
                m_txtSubValue.text = value;
            }
        }

        /// <summary>
        /// Plays only if a player is known and the text changed since the last play. Clearing the
        /// flag afterwards makes repeated ShowValue calls animate just once.
        /// </summary>
        public void PlayAniValue()
        {
            if (m_AniPlayerValue != null && m_bCanAni)
            {
                m_AniPlayerValue.Play();
                m_bCanAni = false;
            }
        }

        public void PlaySubAniValue()
        {
            if (m_AniPlayerSubValue != null && m_bCanAniSub)
            {
                m_AniPlayerSubValue.Play();
                m_bCanAniSub = false;
            }
        }

        /// <summary>
        /// When showing the label, fetches the player from the label's own transform if none was
        /// assigned. It then plays the animation only if the value changed.
        /// </summary>
        public void ShowValue(bool bShow)
        {
            if (m_txtValue != null)
            {
                m_txtValue.gameObject.SetActive(bShow);
                if (bShow)
                {
                    if (m_AniPlayerValue == null)
                    {
                        m_AniPlayerValue = m_txtValue.transform.GetComponent<CBaseAniPlayer>();
                    }

                    PlayAniValue();
                }
            }
        }

        public void ShowSubValue(bool bShow)
        {
            if (m_txtSubValue != null)
            {
                m_txtSubValue.gameObject.SetActive(bShow);
                if (bShow)
                {
                    if (m_AniPlayerSubValue == null)
                    {
                        m_AniPlayerSubValue = m_txtSubValue.transform.GetComponent<CBaseAniPlayer>();
                    }

                    PlaySubAniValue();
                }
            }
        }

        /// <summary>
        /// Toggles the GameObject that is the parent of the main value label, not the label itself.
        /// </summary>
        public void ShowParentOfValue(bool bShow)
        {
            if (m_txtValue != null)
            {
                m_txtValue.transform.parent.gameObject.SetActive(bShow);
            }
        }
    }

    public enum ESHOWTYPE
    {
        eOne = 1,
        /// <summary>
        /// Implicitly numbered 2, following eOne = 1.
        /// </summary>
        eTwo,
    }

    [SerializeField]
    SElement m_Element1;
    [SerializeField]
    SElement m_Element2;

    [SerializeField]
    UILabel m_txtValue3;

    /// <summary>
    /// Cached lazily from m_txtValue3's transform by PlayAnimationValue3.
    /// </summary>
    CBaseAniPlayer m_AniPlayerValue3;

	void Awake()
	{
	}

    void Start()
    {
        m_Element1.Init();
        m_Element2.Init();
    }

    /// <summary>
    /// The prefab name comes from the current stage's CAssMission.m_sMissionTypePFName, under
    /// DPATH_PREFAB_MISSIONVALUE.
    /// </summary>
    public static CMissionValues CreateMissionValues(Transform trParent)
    {
        int nCurStageIdx = CSingletonObj<CGameMgr>.Inst.GameInfo.CurStageIdx;
        CAssMission kAssMission = CSingletonObj<CAssMgr>.Inst.GetAssMission(nCurStageIdx);

        string sPath = DPATH_PREFAB_MISSIONVALUE + kAssMission.m_sMissionTypePFName;

        GameObject goPrefab = Resources.Load(sPath) as GameObject;
        GameObject goMissionValue = GameObject.Instantiate(goPrefab);

        goMissionValue.transform.parent = trParent;

        // 이 두 줄이 없으면 랜더러의 선봉에 표시되지 않는다. unity 이슈임.
        goMissionValue.transform.localPosition = goPrefab.transform.localPosition;
        goMissionValue.transform.localScale = goPrefab.transform.localScale;

        // Only the instantiated root's layer is set here; child objects keep the layers they have
        // in the prefab.
        goMissionValue.layer = trParent.gameObject.layer;

        // The component may sit on the root or on any descendant of the instantiated prefab.
        CMissionValues kMissionValues = goMissionValue.GetComponentInChildren<CMissionValues>();

        kMissionValues.Show(true);

        // Reset sets both icons and prints the current values, so callers get a filled-in view.
        kMissionValues.Reset();

        return kMissionValues;
    }

    /// <summary>
    /// Same steps as CreateMissionValues, but the prefab depends only on the condition count.
    /// Missions with more than one condition use MissionType6, and all others use MissionType5.
    /// </summary>
    public static CMissionValues CreateMissionValuesForDlg(Transform trParent)
    {
        int nCurStageIdx = CSingletonObj<CGameMgr>.Inst.GameInfo.CurStageIdx;
        CAssMission kAssMission = CSingletonObj<CAssMgr>.Inst.GetAssMission(nCurStageIdx);

        // preifab
        string sPath = string.Empty;
        if (kAssMission.m_kConditions.Count > 1)
        {
            sPath = DPATH_PREFAB_MISSIONVALUE + "MissionType6";
        }
        else
        {
            sPath = DPATH_PREFAB_MISSIONVALUE + "MissionType5";
        }

        GameObject goPrefab = Resources.Load(sPath) as GameObject;
        GameObject goMissionValue = GameObject.Instantiate(goPrefab);

        goMissionValue.transform.parent = trParent;

        // 이 두 줄이 없으면 랜더러의 선봉에 표시되지 않는다. unity 이슈임.
        goMissionValue.transform.localPosition = goPrefab.transform.localPosition;
        goMissionValue.transform.localScale = goPrefab.transform.localScale;

        goMissionValue.layer = trParent.gameObject.layer;

        CMissionValues kMissionValues = goMissionValue.GetComponentInChildren<CMissionValues>();

        kMissionValues.Show(true);

        kMissionValues.Reset();

        return kMissionValues;
    }

    /// <summary>
    /// Reloads the icons from the current stage's mission asset, then refreshes every counter.
    /// </summary>
    public void Reset()
    {
        int nCurStageIdx = CSingletonObj<CGameMgr>.Inst.GameInfo.CurStageIdx;
        CAssMission kAssMission = CSingletonObj<CAssMgr>.Inst.GetAssMission(nCurStageIdx);
        SetMissionIcon(kAssMission.m_sMissionIconName1, kAssMission.m_sMissionIconName2);

        PrintMissionValue();
    }

    /// <summary>
    /// Each entry in m_kMissionValues becomes "value/total", in enumeration order. The first entry
    /// goes to element 1 and the second to element 2. The label visibility is then chosen by
    /// condition type. The third label appears only for eFallAnimal missions and only when the
    /// caller passes true.
    /// </summary>
    public void PrintMissionValue(bool bShowFallAnimalToutchNum = false)
    {
        int nCurStageIdx = CSingletonObj<CGameMgr>.Inst.GameInfo.CurStageIdx;
        CAssMission kAssMission = CSingletonObj<CAssMgr>.Inst.GetAssMission(nCurStageIdx);

        CMissionInfo kMissionInfo = CSingletonObj<CGameMgr>.Inst.MissionInfo;

        string[] sValues = new string[2];
        // Preset to empty, so a mission with a single entry sends "" to the second element.
        sValues[1] = string.Empty;
        int nValueIdx = 0;
        foreach (KeyValuePair<int, CMissionInfo.SValue> pair in kMissionInfo.m_kMissionValues)
        {
            CMissionInfo.SValue kValue = pair.Value;

            string sPrint = string.Empty;

            // The value is clamped to the range 0..total before printing. With nTotValue 10, an
            // nValue of 12 prints "10/10" and -3 prints "0/10".
            int nTarValue = kValue.nTotValue;

            // 목표값, 실제 획득값 체크
            if (kValue.nValue > nTarValue)
            {
                kValue.nValue = nTarValue;
            }

            if (kValue.nValue <= 0)
            {
                kValue.nValue = 0;
            }

            sPrint = kValue.nValue.ToString();
            sPrint += "/";
            sPrint += kValue.nTotValue.ToString();

            sValues[nValueIdx] = sPrint;
            ++nValueIdx;
        }

        SetValue(sValues[0], sValues[1]);
        ShowTextValue1(true, kAssMission);
        ShowTextValue2(true, kAssMission);

        if (kAssMission.m_nMissionType == (int)CAssMission.EMISSIONTYPE.eFallAnimal &&
            bShowFallAnimalToutchNum == true)
        {
            CGameScene kGameScene = CSingletonObj<CGameMgr>.Inst.GetGameScene();
            CFallAnimalMgr kFallAnimalMgr = kGameScene.MapUI.GetFallAnimalMgr();
            ShowTextValue3(true);

            // Remaining touches are the total minus those used. For example, 30 total and 12 used
            // gives "18".
            int nNowValue = kFallAnimalMgr.TotalTouchCount - kFallAnimalMgr.TouchCount;

            SetValue3(nNowValue.ToString());

            PlayAnimationValue3();
        }
        else
        {
            ShowTextValue3(false);
        }
    }

    public void SetMissionIcon(string icon1, string icon2)
    {
        m_Element1.SetIcon(icon1);
        m_Element2.SetIcon(icon2);
    }

    /// <summary>
    /// With one argument, element 2 receives "", which still arms its flag if its labels held other
    /// text.
    /// </summary>
    public void SetValue(string sValue1, string sValue2 = "")
    {
        m_Element1.SetValue(sValue1);
        m_Element2.SetValue(sValue2);
    }

    public void SetValue3(string value)
    {
        if (m_txtValue3 != null)
        {
            m_txtValue3.text = value;
        }
    }

    /// <summary>
    /// The parent is toggled before the condition check, so it follows bShow even when the mission
    /// has no conditions. For eAliveAnimal and eTouchCount conditions the sub label is shown
    /// instead of the main one; every other type shows the main label.
    /// </summary>
    public void ShowTextValue1(bool bShow, CAssMission kAssMission)
    {
        m_Element1.ShowParentOfValue(bShow);

        if(kAssMission.m_kConditions.Count < 1)
        {
            return;
        }

        CAssMission.STypeValue kType = kAssMission.m_kConditions[0];

        if (kType.iType == (int)CAssMissionCondition.ETYPE.eAliveAnimal ||
            kType.iType == (int)CAssMissionCondition.ETYPE.eTouchCount)
        {
            m_Element1.ShowValue(false);
            m_Element1.ShowSubValue(true);
        }
        else
        {
            m_Element1.ShowValue(true);
            m_Element1.ShowSubValue(false);
        }
    }

    public void ShowTextValue2(bool bShow, CAssMission kAssMission)
    {
        m_Element2.ShowParentOfValue(bShow);

        // Element 2 is hidden when there is no second condition, overriding the bShow just
        // applied.
        if (kAssMission.m_kConditions.Count < 2)
        {
            m_Element2.ShowParentOfValue(false);
            return;
        }

        CAssMission.STypeValue kType = kAssMission.m_kConditions[1];
        if (kType.iType == (int)CAssMissionCondition.ETYPE.eAliveAnimal ||
           kType.iType ==  (int)CAssMissionCondition.ETYPE.eTouchCount)
        {
            m_Element2.ShowValue(false);
            m_Element2.ShowSubValue(true);
        }
        else
        {
            m_Element2.ShowValue(true);
            m_Element2.ShowSubValue(false);
        }
    }

    public void ShowTextValue3(bool bShow)
    {
        if (m_txtValue3 != null)
        {
            m_txtValue3.transform.parent.gameObject.SetActive(bShow);
        }
    }

    public void PlayAnimationValue1()
    {
        m_Element1.PlayAniValue();
    }

    public void PlayAnimationValue2()
    {
        m_Element2.PlayAniValue();
    }

    /// <summary>
    /// Unlike the element animations, this one is not gated by a change flag and plays on every
    /// call that finds a player.
    /// </summary>
    public void PlayAnimationValue3()
    {
        if (m_txtValue3 != null &&
            m_AniPlayerValue3 == null)
        {
            m_AniPlayerValue3 = m_txtValue3.transform.GetComponent<CBaseAniPlayer>();
        }

        if (m_AniPlayerValue3 != null)
        {
            m_AniPlayerValue3.Play();
        }
    }

	/// <summary>
	/// Looks up the localized text through the mission asset's m_nDescStringId.
	/// </summary>
	public string GetMissionDescription()
	{
		int nCurStageIdx = CSingletonObj<CGameMgr>.Inst.GameInfo.CurStageIdx;
		CAssMission kAssMission = CSingletonObj<CAssMgr>.Inst.GetAssMission(nCurStageIdx);
		return _STR.GetString(kAssMission.m_nDescStringId);
	}
}
