/// <summary>
/// UI text by string-table id; an unknown id gives an empty string.
/// </summary>
public static class _STR
{
	public static string GetString(int iIndex)
	{
		return _DSTR.UIString(iIndex);
	}
}

// 문자열 테이블 id
public enum STR_ITEM
{
	STR_ITEM_OUT2 = 271,	// 행동력 부족
	STR_ITEM_OUT3 = 272,	// 광고 보고 시작
}

public enum TEXT_STRING
{
	CANNOT_USE_THIS_ITEM = 270,
}
