using UnityEngine;

/// <summary>
/// Table record for an item; m_sMeshName is the sprite name in the item atlas.
/// </summary>
public class CAssItem : CAssBase
{
    public int 	   m_nItemNameStringId = 0;
    public int 	   m_nItemType	= 0;
    public int 	   m_nItemValue	= 0;
    public float   m_fKeepTime	= 0.0f;
    public int 	   m_nFieldSaveFlag = 0;

    public string  m_sMeshName;
    public string  m_sIconName;
    public int 	   m_nEffectId	= 0;
}
