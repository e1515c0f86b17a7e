/// <summary>
/// How a field item is used; CMapInfo places every field item as a click item.
/// </summary>
public class CItemEventInfo
{
	public enum EITEMUSETYPE
	{
		eClick = 1,	// 타일을 눌러 사용 (필드 아이템의 개수 1)
	}
}
