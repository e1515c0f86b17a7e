/*
 * Extends CAssBase with a description string id and a description text that starts empty.
 */
using UnityEngine;

public class CAssHelpMent : CAssBase
{
    public int		m_iDescStringId		= 0;
    public string	m_sDesc 			= string.Empty;
}
