/*
 * Extends CAssBase with a single contents string, which is null unless assigned.
 */
using UnityEngine;

public class CAssRequest : CAssBase 
{
    public string 	m_sContents;
};
