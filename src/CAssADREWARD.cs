/*
 * Holds three integer fields on a record derived from CAssBase, each starting at zero.
 */
using UnityEngine;

public class CAssADReward : CAssBase
{
    public int		m_iType = 	0;
    public int		m_iItemId = 	0;
    public int		m_nRewardValue = 	0;
}
