/// <summary>
/// One board tile: its position, state, type, neighbour mine count and the field item on it.
/// State and type are kept as ints so they compare with the table values directly.
/// </summary>
public class CTileNo
{
	public enum ETILESTATE
	{
		eClosed = 0,
		eOpened,
		eFlaged,
		eSighted,	// 지뢰 클릭으로 드러난 지뢰
		eDimmed = eClosed,	// 아직 덮여 있는 타일
	}

	// 0:Normal타일, 1:지뢰타일, 2:벽
	public enum ETILETYPE
	{
		eNormal = 0,
		eMine = 1,
		eWall = 2,
	}

	public int m_x;
	public int m_y;
	public int m_iNo;
	private int m_iTileState = (int)ETILESTATE.eClosed;
	private int m_iTileType = (int)ETILETYPE.eNormal;
	private int m_nMineCount = 0;
	private int m_iItemId = 0;

	public int TileState {
		get{ return m_iTileState; }
		set{ m_iTileState = value; }
	}

	public int TileType {
		get{ return m_iTileType; }
		set{ m_iTileType = value; }
	}

	public int MineCount {
		get{ return m_nMineCount; }
		set{ m_nMineCount = value; }
	}

	// 0 이면 아이템 없음
	public int ItemId {
		get{ return m_iItemId; }
		set{ m_iItemId = value; }
	}

	public void SetTileNo( int x, int y, int no )
	{
		m_x = x;
		m_y = y;
		m_iNo = no;
	}

	public bool HaveItem()
	{
		return m_iItemId != 0;
	}
}
