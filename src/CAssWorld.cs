/*
 * World record derived from CAssBase that holds a name string id, start stage,
 * m_nLovePortionCount, background and mine image names, an animal position prefab name and a
 * shield effect id.
 */
using UnityEngine;

public class CAssWorld : CAssBase
{
    public int 	m_nNameStringId			= 0;
    public int 	m_nStartStage			= 0;
    public int 	m_nLovePortionCount		= 0;
    public string m_sBgMeshName;
    public string m_sMineImgName;
    public string m_sAnimalPosPrefab;
    public int	m_nShieldEffectId = 0;
}
