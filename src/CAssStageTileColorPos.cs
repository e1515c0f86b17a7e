/*
 * Holds a color index for each tile position. GetColorIdx returns the stored value for a position
 * inside the list and 0 for anything outside it, such as -1 or Count.
 */
using UnityEngine;
using System.Collections.Generic;

public class CAssStageTileColorPos : CAssBase
{
    public const int				MAX_TILES = 270;
    public List<int>				m_kTilePos = new List<int>();
    
    public int GetColorIdx( int iPos )
    {
        if( iPos >= 0 && iPos < m_kTilePos.Count )
        {
            return m_kTilePos[iPos];
        }
        return 0;
    }
}
