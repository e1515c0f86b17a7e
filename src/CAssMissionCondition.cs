using UnityEngine;

/// <summary>
/// Table record for a mission condition.
/// </summary>
public class CAssMissionCondition : CAssBase
{
    public enum ETYPE
    {
        eNone  = 0,
        eScore = 1,  // 해당 점수 도달
        eOpenBox, // 상자여는 돌 n개
        eAliveAnimal,  // 동물들 살아있게
        eAllTileOpen,
        eFindItem,
        eComboCount,  // 콤보 몇회 번에
        eTouchCount,  // 터치 횟수
    }
    
    public enum EVALUETYPE
    {
        eCount = 0,
    }
    
    /// <summary>
    /// Only eCount is defined for this value.
    /// </summary>
    public int m_nValueType = 0;
}
