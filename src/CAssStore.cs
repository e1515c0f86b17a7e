/*
 * Store entry derived from CAssBase that holds a name string id, use place, m_nTapNum, item id,
 * buy value and type, price, icon name, description and description string id.
 */
using UnityEngine;

public class CAssStore : CAssBase
{
    public int 	   m_nNameStringId	= 0;
    public int 	   m_nUsePlace	= 0;
    public int 	   m_nTapNum	= 0;
    public int	   m_nItemId	= 0;
    public int 	   m_nBuyValue	= 0;
    public int 	   m_nBuyType	= 0;
    public int 	   m_nPrice		= 0;
    public string  m_sIconName;
    public string  m_sDesc;
    public int	   m_nDescStringId = 0;
}
