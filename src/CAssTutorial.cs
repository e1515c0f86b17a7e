/*
 * Extends CAssBase with a tutorial id, a description string id and an animation name.
 */
using UnityEngine;

public class CAssTutorial : CAssBase
{
    public int		m_iTutorialId		= 0;
    public int		m_iDescStringId		= 0;
    public string	m_sAnimationName 	= string.Empty;
}
