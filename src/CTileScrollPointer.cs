/*
 * Shows looping "DirectArrow" arrows telling the player the map can scroll, but only for maps
 * wider than DEFAULT_TILEX_SIZE tiles. Initialize must run first, since it caches the game scene's
 * map UI that PlayTileScrollPointer reads.
 */
using UnityEngine;

public class CTileScrollPointer : MonoBehaviour
{
	public CSpineEffect m_AniRight;
    public CSpineEffect m_AniLeft;
    
    CMapUI m_kMapUI;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void Initialize()
    {
        m_kMapUI = CSingletonObj<CGameMgr>.Inst.GetGameScene().MapUI;

		m_AniRight.Show (false);
        m_AniLeft.Show(false);
    }

    public void PlayTileScrollPointer()
    {
        CMapInfo kMapInfo = CSingletonObj<CGameMgr>.Inst.MapInfo;

        // Arrows are shown from the map's local x against MinPos.x and MaxPos.x. Within 5 units of
        // a limit, that side's arrow is stopped and hidden again.
        if(kMapInfo.TileNumX > CMapInfo.DEFAULT_TILEX_SIZE)
        {
            // 왼쪽.
			float xPos = m_kMapUI.transform.localPosition.x;
			float minPos = m_kMapUI.MinPos.x;
			float maxPos = m_kMapUI.MaxPos.x;
			if (xPos > minPos) 
			{
				m_AniRight.Show(true);
				m_AniRight.PlayAnimation("DirectArrow",true);
			}

            // 오른쪽.
            if (xPos < maxPos) 
			{
				m_AniLeft.Show(true);
				m_AniLeft.PlayAnimation("DirectArrow",true);
			}

			// For example, with minPos -100 and xPos -97, m_AniRight is first shown, then hidden
			// because -97 <= -95.
			if (xPos <= minPos + 5) 
			{
				m_AniRight.Stop();
				m_AniRight.Show(false);
			}
			if (xPos >= maxPos - 5) 
			{
				m_AniLeft.Stop();
				m_AniLeft.Show(false);
			}
        }
        else 
        {
			m_AniLeft.Show (false);
			m_AniRight.Show (false);
        }
    }

    public void StopTileScrollPointer()
    {
        m_AniLeft.Stop();
        m_AniRight.Stop();
        m_AniLeft.Show(false);
        m_AniRight.Show(false);
    }
}
