/*
 * Pet record that holds parallel lists of item types, values and effect ids. ResetData folds these
 * lists into a dictionary keyed by item type. GetEffectID and GetItemValue read from that
 * dictionary and return 0 for any type that is not in it. The dictionary starts empty, so both
 * getters return 0 until ResetData has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class CAssPet : CAssBase
{
    public int 			m_nNameStringId		= 0;
    public int 			m_nBuyType			= 0;
    public int 			m_nBuyValue			= 0;
    public string 		m_sMeshName;
    public string 		m_sIconName;
    public string 		m_sDesc;
    public int			m_nDescStringId		= 0;
    public List<int>	m_kItemTypes		= new List<int>();
    public List<int>	m_kItemValues		= new List<int>();
    public List<int>	m_kEffectIds		= new List<int>();
    
    public Dictionary<int, SItemData> m_listItemData = new Dictionary<int, SItemData>();
    
    public class SItemData
    {
        public int				itemType = 0;
        public int				itemValue = 0;
        public int				effectId = 0;
    }
    
    public void ResetData()
    {
        for(int i = 0 ; i < m_kItemTypes.Count ; i ++)
        {
            SItemData item = new SItemData();
            
            item.itemType = m_kItemTypes[i];
            // The values and effect id lists must have at least as many entries as m_kItemTypes,
            // because each is read at the same index.
            item.itemValue = m_kItemValues[i];
            item.effectId = m_kEffectIds[i];
            
            // Dictionary.Add throws ArgumentException for a repeated item type, and also when
            // ResetData runs a second time, because earlier keys are never cleared.
            m_listItemData.Add(m_kItemTypes[i], item);
        }
    }
    
    public int GetEffectID(int iItemType)
    {
        if(m_listItemData.ContainsKey(iItemType))
            return m_listItemData[iItemType].effectId;
        
        return 0;
    }
    
    public int GetItemValue(int iItemType)
    {
        if(m_listItemData.ContainsKey(iItemType))
            return m_listItemData[iItemType].itemValue;
        
        return 0;
    }
}
