/*
 * Mission record whose data arrives as raw parallel integer lists: condition types and values,
 * appearing item ids and counts, added item ids and counts, and fall object ids. ResetLists turns
 * each pair of raw lists into a list of small objects (STypeValue or SFiledItem), so it must run
 * after the raw lists are filled and before the object lists are read. In each id list, a zero
 * first entry means the list is empty. The enums give the mission, object and operation type
 * codes.
 */
using UnityEngine;
using System.Collections.Generic;

public class CAssMission : CAssBase
{
    public int 			m_nNameStringId				= 0;
    public int			m_nMissionType				= 0;
    public int			m_nOperationType			= 0;
    
    public int			m_nFallPerObjTouchNum		= 0;
    public string		m_sDesc;
    public int			m_nDescStringId				= 0;
    
    public string 		m_sMissionTypePFName;
    public string		m_sMissionIconName1;
    public string		m_sMissionIconName2;
    
    /// <summary>
    /// ResetLists reads m_kConditionValues at every index of m_kConditionTypes, so the values list
    /// needs at least as many entries.
    /// </summary>
    public List<int>	m_kConditionTypes  = new List<int>();
    public List<int>	m_kConditionValues = new List<int>();
    
    /// <summary>
    /// Paired by index with m_kAppearItemCounts, in the same way as the condition lists.
    /// </summary>
    public List<int>	m_kAppearItemIds = new List<int>();	//filed item id
    public List<int>	m_kAppearItemCounts = new List<int>();
    public List<int>	m_kFallObjIds = new List<int>();
    public List<int>	m_kAddItemIds = new List<int>();
    public List<int>	m_kAddItemCounts = new List<int>();
    
    /// <summary>
    /// Rebuilt by ResetLists from the raw lists and cleared before each rebuild, so calling it
    /// again does not add duplicate entries.
    /// </summary>
    public List<STypeValue>	m_kConditions = new List<STypeValue>();
    public List<SFiledItem> m_kAppearItems = new List<SFiledItem>();
    public List<SFiledItem> m_kAddItems = new List<SFiledItem>();
    
    public enum EMISSIONTYPE
    {
        eNone = 0,
        eScore,		// 해당 점수 도달
        eOpenBox,	// 상자여는 돌 n개
        eFallAnimal,// 해당동물 n마리 쓰러트림(한턴에 동물 한마리당 1개)
        eAllTileOpen,// 모든 타일 다 깨야함.
        eFindHeart,	// 하트 보물 찾아라
        eFindGold,	// 금 보물 찾아라
        eSelfFlag,	// 직접 해당 블럭에 깃발을 찍어라.(한번에 하나씩)
        eCombo,		// 한번에 n개 터트려라
        eTouchLimit,// 해당 횟수 이상 터치하면 안됨.
    }
    
    public enum EOBJECTTYPE
    {
        eNone = 0,
        eObject,
        eItem,
    }
    
    public enum EOPERATIONTYPE
    {
        eNone = 0,
        eAnd,
        eOr,
    }
    
    public class STypeValue
    {
        public int iType;
        public int nValue;
        
        public STypeValue(int type, int value)
        {
            iType = type;
            nValue = value;
        }
    }
    
    public class SFiledItem
    {
        public int iID;
        public int nCount;
        
        public SFiledItem(int id, int count)
        {
            iID = id;
            nCount = count;
        }
        
        /// <summary>
        /// Looks the item up through the CAssMgr singleton only for a positive id; zero or a
        /// negative id returns null without a lookup.
        /// </summary>
        public CAssItem GetAssetItem()
        {
            return iID > 0 ? CSingletonObj<CAssMgr>.Inst.GetAssItem(iID) : null;
        }
    }
    
    public void ResetLists()
    {
        // A mission type of eNone discards any condition data, so m_kConditions ends up empty.
        if (m_nMissionType == (int)CAssMission.EMISSIONTYPE.eNone)
        {
            m_kConditionTypes.Clear();
            m_kConditionValues.Clear();
        }
        
        m_kConditions.Clear();
        for (int i = 0 ; i < m_kConditionTypes.Count ; i++)
        {
            int type = m_kConditionTypes[i];
            int value = m_kConditionValues[i];
            
            m_kConditions.Add(new CAssMission.STypeValue(type, value));
        }
        
        // A zero first id marks the list as empty and clears ids and counts together. Reading
        // index 0 needs at least one entry, because an empty List throws
        // ArgumentOutOfRangeException.
        if (m_kAppearItemIds[0] == 0)
        {
            m_kAppearItemIds.Clear();
            m_kAppearItemCounts.Clear();
        }
        
        m_kAppearItems.Clear();
        // Example: ids {3,7} and counts {2,1} produce SFiledItem(3,2) and SFiledItem(7,1).
        for (int i = 0 ; i < m_kAppearItemIds.Count ; i++)
        {
            int id = m_kAppearItemIds[i];
            int count = m_kAppearItemCounts[i];
            
            m_kAppearItems.Add(new CAssMission.SFiledItem(id, count));
        }
        
        if (m_kAddItemIds[0] == 0)
        {
            m_kAddItemIds.Clear();
            m_kAddItemCounts.Clear();
        }
        
        m_kAddItems.Clear();
        for (int i = 0 ; i < m_kAddItemIds.Count ; i++)
        {
            int id = m_kAddItemIds[i];
            int count = m_kAddItemCounts[i];
            
            m_kAddItems.Add(new CAssMission.SFiledItem(id, count));
        }
        
        // An icon name of "0" is changed to an empty string.
        if (m_sMissionIconName2 == "0")
            m_sMissionIconName2 = string.Empty;
        
        // The zero-sentinel rule also applies to fall object ids, which have no paired list.
        if (m_kFallObjIds[0] == 0)
            m_kFallObjIds.Clear();
    }
}
