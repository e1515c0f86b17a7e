/*
 * Extends CAssBase with a description string id and an animation name that starts empty.
 */
using UnityEngine;

public class CAssForceTuto : CAssBase
{
    public int		m_iDescStringId		= 0;
    public string	m_sAniName 			= string.Empty;
}
