/*
 * Stage record derived from CAssBase that holds the world, mine count, tile grid size, mission id,
 * three star score thresholds, mesh and image names, and lists of wall positions, tutorial ids and
 * reward types and values.
 */
using UnityEngine;
using System.Collections.Generic;

public class CAssStage : CAssBase 
{
    public int 			m_iWorld		= 0;
    public int 			m_nMineCount 	= 0;			
    public int			m_xTileSize		= 0;
    public int			m_yTileSize		= 0;
    public int			m_iMissionId	= 0;
    public int			m_nScoreStar1	= 0;
    public int			m_nScoreStar2	= 0;
    public int			m_nScoreStar3	= 0;
    public string 		m_sStateMeshName;
    public string		m_sReadyAtlasName;
    public string 		m_sReadyImgName;
    public List< int >	m_listWallPos	= new List< int >();
    /// <summary>
    /// CTutorialDlg builds one tutorial page for each id in this list, in list order.
    /// </summary>
    public List< int >	m_listTutorialId = new List< int >();
    public List<int>	m_RewardTypes	= new List<int>();
    public List<int>	m_RewardValues	= new List<int>();
}
