/*
 * Builds and holds a Minesweeper-style board as rows of CTileNo for the current stage, and answers
 * neighbour, reveal and flag requests on it. ResetGame reads the stage's size and mine count from
 * the asset manager. SetTileData stores them, and CreateTileData places the mines, fills the rows,
 * computes each normal tile's adjacent-mine count and scatters mission items onto free tiles.
 * During play, DoCrashTileBlock, DoCrashTileBlockInFlag and DoStickFlag change tile states in
 * place and collect newly opened tiles in a list the caller passes in. Tiles are addressed both by
 * (x, y) and by the flat index y * width + x, which walls, mine ids and saved flags use.
 */
using System.Collections.Generic;
using UnityEngine;

public class CMapInfo
{
	public const int DEFAULT_TILEX_SIZE = 9;
	private int m_xTileNum;
	private int m_yTileNum;
	private int m_nMaxMineCount;
	/// <summary>
	/// Board storage as one array per row, indexed m_listTile[y][x], with each array TileNumX long;
	/// it is filled only by CreateTileData.
	/// </summary>
	public List<CTileNo[]> m_listTile = new List<CTileNo[]> ();
	/// <summary>
	/// Flat indices of the mine tiles, recorded while the board is built; RestoreForContinueGame
	/// closes these tiles again.
	/// </summary>
	private List<int> m_kMineIds = new List<int>();
	/// <summary>
	/// Flat indices of flags added through AddStickedFlag; RestoreForContinueGame flags these tiles
	/// again.
	/// </summary>
	private List<int> m_kStickedFlags = new List<int>();

	public CMapInfo() {
	}

	public int TileNumX {
		get{ return m_xTileNum; }
	}

	public int TileNumY {
		get{ return m_yTileNum; }
	}

	public int MaxMineCount {
		get{ return m_nMaxMineCount; }
	}

	public void Initialize()
	{
	}

	/// <summary>
	/// Clears all board state first, so mine ids and flags from the previous layout don't carry
	/// into the new one.
	/// </summary>
	public void ResetGame()
	{
		RemoveAll ();
		int iCurStageIdx = CSingletonObj<CGameMgr>.Inst.GameInfo.CurStageIdx;
		int iCurWorldIdx = CSingletonObj<CGameMgr>.Inst.GameInfo.CurWorldIdx;
		CAssStage tAssGameStage = CSingletonObj<CAssMgr>.Inst.GetAssGameStage (iCurStageIdx);
		CAssWorld tAssGameWorld = CSingletonObj<CAssMgr>.Inst.GetAssGameWorld (iCurWorldIdx);
		int xSize = tAssGameStage.m_xTileSize;
		int ySize = tAssGameStage.m_yTileSize;
		int nMineCount = tAssGameStage.m_nMineCount;

		SetTileData (xSize, ySize, nMineCount);
	}


	public void RemoveAll()
	{
		m_kStickedFlags.Clear ();
		m_kMineIds.Clear ();
		m_listTile.Clear ();
	}

	/// <summary>
	/// With bCreateMap false the old rows stay in m_listTile, so the new size must match them or
	/// neighbour lookups would index past the row arrays.
	/// </summary>
	public void SetTileData(int xSize, int ySize, int nMineCount, bool bCreateMap = true)
	{
		m_xTileNum = xSize;
		m_yTileNum = ySize;
		m_nMaxMineCount = nMineCount;

		// tile no 생성
		if (bCreateMap)
			CreateTileData( m_xTileNum, m_yTileNum, m_nMaxMineCount );
	}

	/// <summary>
	/// The order matters: tile types must exist before SetCalculateMineCount reads neighbours, and
	/// items are placed last so they can check tile types. For a 3x2 board, tile (2,1) gets flat
	/// index 1*3+2 = 5 and so takes kTileTypes[5].
	/// </summary>
	protected void CreateTileData( int xSize, int ySize, int nMineCount )
	{
		m_listTile.Clear();

		m_kMineIds.Clear ();
		List<int> kTileTypes = MakeMineList( nMineCount, xSize, ySize );
		for( int iY=0; iY<ySize; ++iY )
		{
			CTileNo[] pTiles = new CTileNo[xSize];
			for( int iX=0; iX<xSize; ++iX )
			{
				int iTile = iY*xSize + iX;
				pTiles[iX] = new CTileNo();
				pTiles[iX].SetTileNo(iX, iY, iTile );
				pTiles[iX].TileState = (int)CTileNo.ETILESTATE.eClosed;
				pTiles[iX].TileType = kTileTypes[iTile];
				if(pTiles[iX].TileType == (int)CTileNo.ETILETYPE.eMine)
					m_kMineIds.Add(iTile);
			}				
			m_listTile.Add( pTiles );
		}
		SetCalculateMineCount ();
		// 사용아이템
		MakeFiledItemList ();
	}

	/// <summary>
	/// Returns false without placing anything when the current mission type is eNone. The id and
	/// count lists are read pairwise by index, and each copy goes on its own tile, so an id with
	/// count 3 puts three item tiles on the board and three CItem entries into the game info's
	/// field items.
	/// </summary>
	public bool MakeFiledItemList()
	{
		CGameInfo info = CSingletonObj<CGameMgr>.Inst.GameInfo;
		CAssMission tAssMission = info.GetCurAssetMission();
		if (tAssMission.m_nMissionType == (int)CAssMission.EMISSIONTYPE.eNone)
			return false;

		int nGoalItemCount = tAssMission.m_kAppearItemIds.Count;
		for (int i = 0; i < nGoalItemCount; i++) {
			int itemId = tAssMission.m_kAppearItemIds [i];
			int count = tAssMission.m_kAppearItemCounts [i];
			for( int k=0; k<count; ++k )
			{
				MakeFiledItemList_Sub( itemId, count );
			}			
		}
		int nHelpfulItemCount = tAssMission.m_kAddItemIds.Count;
		for( int i=0; i<nHelpfulItemCount; ++i )
		{
			int itemId = tAssMission.m_kAddItemIds[i];
			int count = tAssMission.m_kAddItemCounts[i];
			for( int k=0; k<count; ++k )
			{
				MakeFiledItemList_Sub( itemId, count );
			}			
		}

		return true;
	}

	/// <summary>
	/// Picks a random tile and, if it is not a normal tile or already holds an item, tries again
	/// with a new random tile; the first free normal tile gets the item id and a click-use CItem
	/// carrying its flat index. The search ends only when it finds such a tile, so at least one
	/// normal tile without an item must remain.
	/// </summary>
	protected bool MakeFiledItemList_Sub( int iItemId, int count )
	{
		CGameInfo info = CSingletonObj<CGameMgr>.Inst.GameInfo;
		int iRandX = Random.Range (0, m_xTileNum);
		int iRandY = Random.Range (0, m_yTileNum);

		CTileNo tileNo = GetTileInfo( iRandX, iRandY );
		if (tileNo.TileType != (int)CTileNo.ETILETYPE.eNormal || tileNo.ItemId != 0 ) {
			if (MakeFiledItemList_Sub (iItemId, count))
				return true;
		}
		tileNo.ItemId = iItemId;
		info.m_kFieldItems.Add ( new CItem ( iItemId, (int)CItemEventInfo.EITEMUSETYPE.eClick, tileNo.m_iNo ) );

		return true;
	}

	/// <summary>
	/// Only normal tiles get a count; mine and wall tiles are skipped.
	/// </summary>
	private void SetCalculateMineCount()
	{
		// count
		for( int iY=0; iY<m_yTileNum; ++iY )
		{
			for( int iX=0; iX<m_xTileNum; ++iX )
			{
				if( m_listTile[iY][iX].TileType == (int)CTileNo.ETILETYPE.eNormal )
					m_listTile[iY][iX].MineCount = CalculateMineCountInArround( iX, iY );
			}
		}
	}

	// 0:Normal타일, 1:지뢰타일, 2:벽
	private List<int> MakeMineList( int nMakeNum, int xSize, int ySize )
	{
		// Returns one type per tile in flat-index order. In a forced tutorial, the mine positions
		// come from the game manager's fixed list and nMakeNum is ignored; otherwise distinct
		// random non-wall indices are drawn.
		List<int> kMineTiles = new List<int>();
		List<int> kTileTypes = new List<int>();
		int nMaxCount = xSize * ySize;
		int nCreateCount = 0;

		if (CSingletonObj<CGameMgr>.Inst.GameInfo.IsForceTuto == true) {
			for (int i = 0; i < CSingletonObj<CGameMgr>.Inst.m_ForceTutorials.Count; i++) {
				kMineTiles.Add (CSingletonObj<CGameMgr>.Inst.m_ForceTutorials [i]);
			}
			// Each tile starts as normal and is checked against each tutorial mine index in turn:
			// a match makes it a mine, and a non-match on a wall index makes it a wall.
			for (int j = 0; j < ySize; ++j) {
				for (int k = 0; k < xSize; ++k) {
					int index = j * xSize + k;
					kTileTypes.Add ((int)CTileNo.ETILETYPE.eNormal);
					for (int l = 0; l < kMineTiles.Count; ++l) {
						if (index == kMineTiles [l]) {
							kTileTypes [index] = (int)CTileNo.ETILETYPE.eMine;
						} else if (IsWall (index)) {
							kTileTypes [index] = (int)CTileNo.ETILETYPE.eWall;
						}
					}
				}
			}
		} else {
			// nMakeNum must not exceed the number of non-wall tiles, because the loop ends only
			// once that many distinct non-wall indices have been drawn.
			while (nCreateCount < nMakeNum) {
				int nRand = Random.Range (0, nMaxCount);
				if (IsWall (nRand) == true) {
					// No Make
				} else {
					bool bOverlap = false;
					for (int i = 0; i < kMineTiles.Count; ++i) {
						if (kMineTiles [i] == nRand) {
							bOverlap = true;
							break;
						}
					}
					if (!bOverlap) {
						kMineTiles.Add (nRand);
						++nCreateCount;
					}
				}
			}              
			// Walls are marked first and mines second, but drawn mines never sit on wall indices,
			// so each tile ends with a single type. On a 9-wide board, index 20 is row 2, column
			// 2.
			for (int i = 0; i < ySize; ++i) {
				for (int j = 0; j < xSize; ++j) {
					int index = i * xSize + j;
					kTileTypes.Add ((int)CTileNo.ETILETYPE.eNormal);
					if (IsWall (index))
						kTileTypes [index] = (int)CTileNo.ETILETYPE.eWall;
					for (int k = 0; k < kMineTiles.Count; ++k) {
						if (index == kMineTiles [k]) {
							kTileTypes [index] = (int)CTileNo.ETILETYPE.eMine;
						}
					}
				}
			}
		}

		return kTileTypes;
	}

	/// <summary>
	/// Returns the neighbours of (x, y) that lie on the board: 3 at a corner, 5 on an edge and 8
	/// inside. Corners are tested before edges, so (0, 0) uses LeftTopTileList rather than
	/// FirstLeftTileList. The helpers index m_listTile without range checks, so (x, y) must lie on
	/// a board at least two tiles wide and tall.
	/// </summary>
	public List<CTileNo> GetTileInfoInArround( int x, int y )
	{
		List<CTileNo> kTileList = null;

		if (x == 0 && y == 0) {							
			kTileList = LeftTopTileList (x, y);
		} else if (x == (m_xTileNum - 1) && y == 0) {
			kTileList = RightTopTileList (x, y);
		} else if (x == 0 && y == (m_yTileNum - 1)) {
			kTileList = LeftBottomTileList (x, y);
		} else if (x == (m_xTileNum - 1) && y == (m_yTileNum - 1)) {
			kTileList = RightBottomTileList (x, y);
		} else if (x == 0 && y > 0) {
			kTileList = FirstLeftTileList (x, y);
		} else if (x == (m_xTileNum - 1) && y > 0) {
			kTileList = LastRightTileList (x, y);
		} else if (x > 0 && y == 0) {
			kTileList = FirstTopTileList (x, y);
		} else if (x > 0 && y == (m_yTileNum - 1)) {
			kTileList = LastBottomTileList (x, y);
		} else {
			kTileList = DefaultTileList (x, y);
		}             
		return kTileList;
	}

	/// <summary>
	/// Counts only neighbours whose type is mine; the tile itself is not in the list.
	/// </summary>
	public int CalculateMineCountInArround( int x, int y )
	{
		List<CTileNo> kTileList = GetTileInfoInArround (x, y);
		int nMineCount = 0;
		for (int i = 0; i < kTileList.Count; i++) {
			if (kTileList [i].TileType == (int)CTileNo.ETILETYPE.eMine) {
				++nMineCount;
			}
		}
		return nMineCount;
	}

	/// <summary>
	/// Each helper lists neighbours row by row from top to bottom, left to right, leaving out
	/// positions off the board; at (0,0) this gives (1,0), (0,1), (1,1).
	/// </summary>
	private List<CTileNo> LeftTopTileList( int x, int y )
	{
		return new List<CTileNo>(){
			m_listTile[y][x + 1],
			m_listTile[y + 1][x],
			m_listTile[y + 1][x + 1],
		};
	}                    

	private List<CTileNo> RightTopTileList( int x, int y )
	{
		return new List<CTileNo>(){
			m_listTile[y][x - 1],
			m_listTile[y + 1][x - 1],
			m_listTile[y + 1][x],
		};
	}

	private List<CTileNo> LeftBottomTileList( int x, int y )
	{
		return new List<CTileNo>(){
			m_listTile[y - 1][x],
			m_listTile[y - 1][x + 1],
			m_listTile[y][x + 1],
		};
	}

	private List<CTileNo> RightBottomTileList( int x, int y )
	{
		return new List<CTileNo>(){
			m_listTile[y - 1][x - 1],
			m_listTile[y - 1][x],
			m_listTile[y][x - 1],
		};
	}

	private List<CTileNo> FirstLeftTileList( int x, int y )
	{
		return new List<CTileNo>(){
			m_listTile[y - 1][x],
			m_listTile[y - 1][x + 1],
			m_listTile[y][x + 1],
			m_listTile[y + 1][x],
			m_listTile[y + 1][x + 1],
		};
	}

	private List<CTileNo> LastRightTileList( int x, int y )
	{
		return new List<CTileNo>(){
			m_listTile[y - 1][x - 1],
			m_listTile[y - 1][x],
			m_listTile[y][x - 1],
			m_listTile[y + 1][x - 1],
			m_listTile[y + 1][x],
		};
	}

	private List<CTileNo> FirstTopTileList( int x, int y )
	{
		return new List<CTileNo>(){
			m_listTile[y][x - 1],
			m_listTile[y][x + 1],
			m_listTile[y + 1][x - 1],
			m_listTile[y + 1][x],
			m_listTile[y + 1][x + 1],                
		};
	}

	private List<CTileNo> LastBottomTileList( int x, int y )
	{
		return new List<CTileNo>(){
			m_listTile[y - 1][x - 1],
			m_listTile[y - 1][x],
			m_listTile[y - 1][x + 1],
			m_listTile[y][x - 1],
			m_listTile[y][x + 1],
		};
	}

	private List<CTileNo> DefaultTileList( int x, int y )
	{
		return new List<CTileNo>(){
			m_listTile[y - 1][x - 1],
			m_listTile[y - 1][x],
			m_listTile[y - 1][x + 1],
			m_listTile[y][x - 1],
			m_listTile[y][x + 1],
			m_listTile[y + 1][x - 1],
			m_listTile[y + 1][x],
			m_listTile[y + 1][x + 1],
		};
	}

	// ==================================================================
	// ==================================================================
	public void DoCrashTileBlock( CTileNo kTileNo, ref List<CTileNo> rCrasedTiles )
	{
		// Opens the tapped tile and records it. Opening spreads further only when the tile has no
		// adjacent mines.
		kTileNo.TileState = (int)CTileNo.ETILESTATE.eOpened;
		rCrasedTiles.Add (kTileNo);
		if (kTileNo.MineCount == 0)
		{
			DoCrashTileBlock_Sub( kTileNo, ref rCrasedTiles );
		}
	}

	/// <summary>
	/// Flood fill. It opens the tile, then recurses into neighbours that are closed, normal and
	/// have a count of zero, and opens every other neighbour that is not flagged, not a wall and
	/// not yet open. Recursion ends because each tile is marked opened before its neighbours are
	/// visited, and only closed tiles are recursed into. A zero-count tile has no mine neighbours,
	/// so no mine is opened here.
	/// </summary>
	public bool DoCrashTileBlock_Sub( CTileNo kTileNo, ref List<CTileNo> rCrasedTiles )
	{
		if (kTileNo.TileState != (int)CTileNo.ETILESTATE.eOpened) {
			kTileNo.TileState = (int)CTileNo.ETILESTATE.eOpened;
			rCrasedTiles.Add (kTileNo);
		}
		List<CTileNo> kTileNoList = GetTileInfoInArround (kTileNo.m_x, kTileNo.m_y);                

		for (int i = 0; i < kTileNoList.Count; i++) {
			CTileNo tNo = kTileNoList [i];
			if (tNo.MineCount == 0 && tNo.TileType == (int)CTileNo.ETILETYPE.eNormal && tNo.TileState == (int)CTileNo.ETILESTATE.eClosed)
				DoCrashTileBlock_Sub (tNo, ref rCrasedTiles);

			if (tNo.TileState != (int)CTileNo.ETILESTATE.eFlaged && tNo.TileType != (int)CTileNo.ETILETYPE.eWall && tNo.TileState != (int)CTileNo.ETILESTATE.eOpened) {                                
				tNo.TileState = (int)CTileNo.ETILESTATE.eOpened;
				rCrasedTiles.Add (tNo);
			}
		}
		return true;
	}

	/// <summary>
	/// Chord action: when the flags around the tile equal its MineCount, every unflagged neighbour
	/// is opened through DoCrashTileBlockInFlag_Sub; otherwise nothing changes and the method
	/// returns true. A 2 with two flagged neighbours opens the rest, while a 2 with one flag does
	/// nothing.
	/// </summary>
	public bool DoCrashTileBlockInFlag( CTileNo kTileNo, ref List<CTileNo> rCrashedTiles )
	{
		List<CTileNo> kTileNoList = GetTileInfoInArround (kTileNo.m_x, kTileNo.m_y);
		int nFlagCount = 0;
		for (int i = 0; i < kTileNoList.Count; i++) {
			CTileNo tNo = kTileNoList [i];
			if (tNo.TileState == (int)CTileNo.ETILESTATE.eFlaged) {
				++nFlagCount;
			}
		}

		if (kTileNo.MineCount == nFlagCount)
		{
			return DoCrashTileBlockInFlag_Sub (kTileNo, ref rCrashedTiles);
		}        
		return true;
	}

	/// <summary>
	/// Returns false at the first unflagged mine among the neighbours and adds that mine to
	/// rCrashedTiles for the caller. Neighbours earlier in the list are already opened by then;
	/// later ones stay as they were.
	/// </summary>
	public bool DoCrashTileBlockInFlag_Sub( CTileNo kTileNo, ref List<CTileNo> rCrashedTiles )
	{
		if (kTileNo.TileState != (int)CTileNo.ETILESTATE.eOpened) {
			kTileNo.TileState = (int)CTileNo.ETILESTATE.eOpened;
			rCrashedTiles.Add (kTileNo);
		}
		List<CTileNo> kTileNoList = GetTileInfoInArround (kTileNo.m_x, kTileNo.m_y);
        
		for (int i = 0; i < kTileNoList.Count; i++) {
			CTileNo tNo = kTileNoList [i];

			// 다른타일중 깃발안꼽힌 지뢰를 만나면 끝
			if( tNo.TileState != (int)CTileNo.ETILESTATE.eFlaged && tNo.TileType == (int)CTileNo.ETILETYPE.eMine )
			{
				rCrashedTiles.Add (tNo);
				return false;
			}
			// 다른타일중 지뢰가 아닌 지뢰갯수가 0인 타일에 대해서만 재귀호출
			if (tNo.MineCount == 0 && tNo.TileType == (int)CTileNo.ETILETYPE.eNormal && tNo.TileState == (int)CTileNo.ETILESTATE.eClosed)
				DoCrashTileBlock_Sub (tNo, ref rCrashedTiles);                

			// 깃발이 아닌 다른 타일에 대해서 오픈처리
			if (tNo.TileState != (int)CTileNo.ETILESTATE.eFlaged && tNo.TileType != (int)CTileNo.ETILETYPE.eWall && tNo.TileState != (int)CTileNo.ETILESTATE.eOpened) {                                
				tNo.TileState = (int)CTileNo.ETILESTATE.eOpened;
				rCrashedTiles.Add (tNo);
			}
		}          
		return true;
	}


	// ==================================================================
	// ==================================================================
	public void MineClick( CTileNo kTileNo )
	{
		// Sets every mine tile to eSighted whatever its state, so flagged mines are shown as well.
		for (int i = 0; i < m_yTileNum; ++i) {
			for (int j = 0; j < m_xTileNum; ++j) {
				CTileNo kTileNode = m_listTile [i] [j];
				if (kTileNode.TileType == (int)CTileNo.ETILETYPE.eMine) {
					kTileNode.TileState = (int)CTileNo.ETILESTATE.eSighted;
				}
			}
		}
	}

	/// <summary>
	/// Toggles a flag and returns whether the state changed. Walls can't be flagged. In an
	/// eSelfFlag mission, flagging a closed tile with no flag items left shows a popup and fails.
	/// Placing a flag also needs ModFlagCount above zero. Unflagging moves the used flag count, the
	/// flag field item and the opened-tile count by one in the opposite direction to flagging, so
	/// it exactly undoes it.
	/// </summary>
	public bool DoStickFlag( CTileNo kTileNo )
	{
		if (kTileNo.TileType == (int)CTileNo.ETILETYPE.eWall)
			return false;

		CGameInfo kGameInfo = CSingletonObj<CGameMgr>.Inst.GameInfo;
		CMissionInfo kMissionInfo = CSingletonObj<CGameMgr>.Inst.MissionInfo;

		if (kMissionInfo.IsMissionType (CAssMission.EMISSIONTYPE.eSelfFlag)) {
			if (kTileNo.TileState == (int)CTileNo.ETILESTATE.eClosed) {
				if (kMissionInfo.GetFlagCountInFieldSaveItem () <= 0) {
					CSingletonObj<CGameMgr>.Inst.GetGameScene ().ShowTextPopupMsg (_STR.GetString (269));
					return false;
				}
			}
		}

		bool bMine = kTileNo.TileType == (int)CTileNo.ETILETYPE.eMine ? true : false;
		if (kTileNo.TileState == (int)CTileNo.ETILESTATE.eFlaged) {
			// Unstick
			kTileNo.TileState = (int)CTileNo.ETILESTATE.eClosed;
			kGameInfo.AddUsedFlagCount (-1, bMine, kTileNo.m_iNo);
			kMissionInfo.AddFieldSaveItem (CMissionInfo.DITEMID_FLAG, 1);
			kMissionInfo.AddOpenedTileCount (-1);
		} else {
			if (kGameInfo.ModFlagCount <= 0)
				return false;			            
			
			kTileNo.TileState = (int)CTileNo.ETILESTATE.eFlaged;
			kGameInfo.AddUsedFlagCount (1, bMine, kTileNo.m_iNo);
			kMissionInfo.AddFieldSaveItem (CMissionInfo.DITEMID_FLAG, -1);
			kMissionInfo.AddOpenedTileCount (1);
		}
		return true;
	}

	// ==================================================================
	// ==================================================================
	public CTileNo GetTileInfo( int x, int y )
	{
		// Returns null instead of throwing for any coordinate off the board.
		if( x >= 0 && x < m_xTileNum && y >=0 && y < m_yTileNum )
			return m_listTile[y][x];
		return null;
	}

	/// <summary>
	/// Linear search of the current stage asset's flat wall indices. It runs once or more per tile
	/// while the board is built.
	/// </summary>
	public bool IsWall( int iTileIdx )
	{
		CAssStage pinfo = CSingletonObj<CGameMgr>.Inst.GameInfo.GetCurAssetStage ();
		for( int i=0; i<pinfo.m_listWallPos.Count; ++i )
		{
			if( iTileIdx == pinfo.m_listWallPos[i] )
				return true;
		}
		return false;
	}

	/// <summary>
	/// Prepares a continued game: every mine goes back to closed, undoing MineClick's eSighted, and
	/// then each recorded flag index is flagged again, so a flagged mine ends up flagged. Flat
	/// indices split as y = idx / width and x = idx % width; with width 9, index 20 gives (2, 2).
	/// </summary>
	public void RestoreForContinueGame()
	{
		for( int i=0; i<m_kMineIds.Count; ++i )
		{
			int iTileIdx = m_kMineIds[i];
			int iY = iTileIdx / TileNumX;
			int iX = iTileIdx % TileNumX;
			CTileNo tNo = GetTileInfo(iX, iY);
			tNo.TileState = (int)CTileNo.ETILESTATE.eClosed;
		}
		for( int i=0; i<m_kStickedFlags.Count; ++i )
		{
			int iTileIdx = m_kStickedFlags[i];
			int iY = iTileIdx / TileNumX;
			int iX = iTileIdx % TileNumX;
			CTileNo tNo = GetTileInfo(iX, iY);
			tNo.TileState = (int)CTileNo.ETILESTATE.eFlaged;
		}
	}

	public void AddStickedFlag( int iTileIdx )
	{
		m_kStickedFlags.Add( iTileIdx );
	}

	/// <summary>
	/// List.Remove drops only the first matching entry, so an index added twice stays listed once.
	/// </summary>
	public void RemoveStickedFlag( int iTileIdx )
	{
		m_kStickedFlags.Remove (iTileIdx);
	}


	/// <summary>
	/// Returns true when no non-wall tile is closed; flagged and sighted tiles count as done. With
	/// bWallRemove, any wall on the board makes the result false.
	/// </summary>
	public bool IsAllTileOpend( bool bWallRemove = false )
	{
		for (int i = 0; i < m_yTileNum; i++) {
			for (int j = 0; j < m_xTileNum; j++) {
				CTileNo tNo = m_listTile [i] [j];
				if (tNo.TileState == (int)CTileNo.ETILESTATE.eClosed && tNo.TileType != (int)CTileNo.ETILETYPE.eWall)
					return false;
				if( bWallRemove && tNo.TileType == (int)CTileNo.ETILETYPE.eWall )
					return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Counts non-wall tiles in any state other than closed, so flagged and sighted tiles are
	/// included.
	/// </summary>
	public int GetOpendTileCount( bool bWallRemove = false )
	{
		int nTileCount = 0;
		for (int i = 0; i < m_yTileNum; i++) {
			for (int j = 0; j < m_xTileNum; j++) {
				CTileNo tNo = m_listTile [i] [j];
				if (tNo.TileState != (int)CTileNo.ETILESTATE.eClosed && tNo.TileType != (int)CTileNo.ETILETYPE.eWall)
					++nTileCount;
			}
		}
		return nTileCount;
	}
}
