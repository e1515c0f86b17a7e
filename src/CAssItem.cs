/*
 * Item record derived from CAssBase that holds a name string id, type code, value, keep time, save
 * flag, mesh and icon names and an effect id, with an enum naming the type codes.
 */
using UnityEngine;

public class CAssItem : CAssBase
{
    public int 	   m_nItemNameStringId = 0;
    public int 	   m_nItemType	= 0;
    public int 	   m_nItemValue	= 0;
    public float   m_fKeepTime	= 0.0f;
    public int 	   m_nFieldSaveFlag = 0;

    /// <summary>
    /// Stays null unless assigned; CTileUI uses it as the sprite name when it draws this item on a
    /// tile.
    /// </summary>
    public string  m_sMeshName;
    public string  m_sIconName;
    public int 	   m_nEffectId	= 0;

    // m_nItemType 값 (펫 스킬 종류도 같은 값)
    public enum EItemType
    {
        eItem_DefenceComobFailed = 1,
        eItem_IncreaseScore = 2,
        eItem_Shield = 3,
        eItem_ComobStart10 = 4,
        eItem_Key = 5,
        eItem_TreasureBox = 6,
        eItem_GoldIncrease = 7,
        eItem_RestoreTileALL = 8,
        eItem_DefenceRestoreTile = 9,
        eItem_TouchLimitIncrease = 10,
        /// <summary>
        /// The codes are not contiguous: 11 to 14 and 16 to 20 have no name here.
        /// </summary>
        eItem_LoveDrug = 15,
        eItem_FlagNumIncrease = 21,
        eItem_WallRemove = 22,
        eItem_GoldGet = 23,
    }
}
