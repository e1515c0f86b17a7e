/*
 * Builds a sprite name as prefix plus number text: prefix "n" and 7 give "n7".
 */
using UnityEngine;

public class CSimpleNumber 
{
	public string		m_Prefix = string.Empty;

	public void SetPrefix(string prefix)
	{
		this.m_Prefix = prefix;
	}
	
	public string GetNumberSpriteName(int iNum)
	{
		return m_Prefix + iNum.ToString();
	}
}
