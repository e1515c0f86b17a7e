/*
 * Extends CAssBase with two integer type codes and a contents string.
 */
using UnityEngine;

public class CAssMent : CAssBase 
{
    public int 		m_nUserType		= 0;
    public int 		m_nMentType		= 0;
    public string 	m_sContents;
};
