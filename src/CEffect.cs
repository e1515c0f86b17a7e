/*
 * Wraps the CBaseAniPlayer found on the same GameObject in Awake; PlayEffect starts it, and
 * Initialize only records an effect id.
 */
using UnityEngine;

public class CEffect : MonoBehaviour
{
    private int m_iEffectID;
    private CBaseAniPlayer m_AniPlayer;   
    private void Awake()
    {
        m_AniPlayer = this.GetComponent<CBaseAniPlayer>();
    }
    void Update()
    {
    }  
    public void Initialize(int iEffectID)
    {
        m_iEffectID = iEffectID;
    }
    public void PlayEffect()
    {
        m_AniPlayer.Play();
    }
}
