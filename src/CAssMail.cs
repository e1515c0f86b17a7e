/*
 * Mail record derived from CAssBase that holds a type, item id, name and info string ids, info
 * text and icon name.
 */
using UnityEngine;

public class CAssMail : CAssBase
{
    public int 			m_nType			= 0;
    public int			m_iItemId		= 0;
    public int			m_nNameStringId = 0;
    public string		m_sInfo;
    public int			m_nInfoStringId	= 0;
    public string		m_sIconName;
}
