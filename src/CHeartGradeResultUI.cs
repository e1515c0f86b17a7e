/*
 * Shows the final heart grade on the result screen. All three heart animations are hidden, then
 * only the one matching CalculateHeartGrade is played.
 */
using UnityEngine;

public class CHeartGradeResultUI : MonoBehaviour 
{
    [SerializeField]
    private CBaseAniPlayer m_AniHeart1;
    [SerializeField]
    private CBaseAniPlayer m_AniHeart2;
    [SerializeField]
    private CBaseAniPlayer m_AniHeart3;

    void Awake()
    {
    }

    // Use this for initialization
    void Start ()
    {
	}

    public void PrintHeartGrade()
    {
        int nCurGrade = CGameMgr.Inst.GameInfo.CalculateHeartGrade();

        ShowHeartAniAll(false);

        if (nCurGrade == 3)
        {
            m_AniHeart3.Play();
        }
        else if (nCurGrade == 2)
        {
            m_AniHeart2.Play();
        }
        else
        {
            // Any grade other than 2 or 3, including 1, plays the first heart.
            m_AniHeart1.Play();
        }
    }

    protected void ShowHeartAniAll(bool bShow)
    {
        m_AniHeart1.Show(bShow);
        m_AniHeart2.Show(bShow);
        m_AniHeart3.Show(bShow);
    }
}
