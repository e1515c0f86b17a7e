/*
 * Draws the in-game heart meter from the stage's touch count, measured against the stage's star
 * thresholds. The back bar follows the score on every call. The front bar snaps to a grade mark
 * and animates only when the grade changes.
 */
using UnityEngine;

public class CHeartGradeUI : MonoBehaviour 
{
    [SerializeField]
    private UISprite m_HeartProgress;
    [SerializeField]
    private UISprite m_HeartBackProgress;

    [SerializeField]
    private CBaseAniPlayer m_AniHeart;

    private int m_nCurGrade = 3;
    private int m_nPrvGrade = 3;
    

    void Awake()
    {
    }

    // Use this for initialization
    void Start ()
    {
        m_HeartProgress.fillAmount = 1f;
        m_HeartBackProgress.fillAmount = 1f;
    }

    public void PrintHeartGrade()
    {
        CGameInfo gameInfo = CGameMgr.Inst.GameInfo;

        CAssStage assCurStage = gameInfo.GetCurAssetStage();

        int nScoreStar3 = assCurStage.m_nScoreStar3;
        int nScoreStar2 = assCurStage.m_nScoreStar2;
        // The meter spans from the three-star score to twice the star gap past the two-star score.
        // Example: star3 10 and star2 20 give nMax 40 and a range of 30, so a touch count of 25
        // sets the back fill to 1 - 0.5 = 0.5.
        int nMax = nScoreStar2 + ((nScoreStar2 - nScoreStar3) * 2);
        
        int nScore = gameInfo.TouchCount;

        // At or under the three-star score, the meter stays full and both grades reset to 3.
        if (nScore <= nScoreStar3)
        {
            Reset();
            return;
        }
        
        m_nCurGrade = gameInfo.CalculateHeartGrade();

        int nMin = nScoreStar3;
        int nRange = nMax - nMin;

        float fBackAmount = (nScore - nMin) / (float)nRange;
        if (fBackAmount > 1f)
        {
            fBackAmount = 1f;
        }

        // 하트 등급이 변경될 때 연출
        if (m_nPrvGrade != m_nCurGrade)
        {
            m_AniHeart.Play();
            m_nPrvGrade = m_nCurGrade;

            // The front bar marks the two-star score, or for grade 1 the midpoint between it and
            // nMax. With the numbers above, that is 20 for a fill of 0.667, or 30 for a fill of
            // 0.333.
            int nHeartAmount = nScoreStar2;
            if (m_nCurGrade == 1)
            {
                nHeartAmount = nMax - ((nMax - nScoreStar2) / 2);
            }
            float fHeartAmount = (nHeartAmount - nMin) / (float)nRange;
            m_HeartProgress.fillAmount = 1 - fHeartAmount;
        }

        m_HeartBackProgress.fillAmount = 1 - fBackAmount;
    }

    public void Reset()
    {
        m_nCurGrade = 3;
        m_nPrvGrade = 3;
        m_HeartProgress.fillAmount = 1f;
        m_HeartBackProgress.fillAmount = 1f;
    }
}
