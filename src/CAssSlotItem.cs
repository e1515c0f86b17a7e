/*
 * Extends CAssBase with an item id, buy type and value, all starting at zero.
 */
using UnityEngine;

public class CAssSlotItem : CAssBase
{
    public int m_nItemId		= 0;
    public int m_nBuyType		= 0;
    public int m_nValue			= 0;
}
