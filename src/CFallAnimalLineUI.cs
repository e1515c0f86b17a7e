using UnityEngine;

/// <summary>
/// Pointer shown above a falling animal's column; the manager drives its animation through
/// m_AniPlayer.
/// </summary>
public class CFallAnimalLineUI : CBaseUI 
{
	public CBaseAniPlayer m_AniPlayer;
	// Use this for initialization
	void Start () 
    {
	
	}
}
