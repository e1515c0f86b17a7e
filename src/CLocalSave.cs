using UnityEngine;

// 기기에 남기는 저장 데이터 (PlayerPrefs)
public class CLocalSave : CSingleton<CLocalSave>
{
	// 시각과 남은 초 (AP 충전, 광고 대기)
	public struct LocalDate
	{
		public int Year;
		public int Month;
		public int Day;
		public int Hour;
		public int Minute;
		public int Second;
		public int Time;
	}

	public const int MAX_TUTORIAL = 30;		// 튜토리얼 id 최대값 이상

	public int BGM;					// 1 = 끔
	public int SFX;					// 1 = 끔
	public int OPENING;
	public int IsFirstInstall;		// _DEF._BOOL
	public string m_sAccountID = string.Empty;
	/// <summary>
	/// Keys Tutorial0 to Tutorial29 follow this length; shrinking MAX_TUTORIAL leaves the higher
	/// keys saved but never read.
	/// </summary>
	public int[] Tutorials = new int[MAX_TUTORIAL];		// 1 = 본 튜토리얼

	public LocalDate kAP;
	public LocalDate kAD1;
	public LocalDate kAD2;

	/// <summary>
	/// Resets memory only; PlayerPrefs keep their values until Save is called.
	/// </summary>
	public void Init()
	{
		BGM = 0;
		SFX = 0;
		OPENING = (int)_DEF._BOOL.eFALSE;
		IsFirstInstall = (int)_DEF._BOOL.eFALSE;
		m_sAccountID = string.Empty;
		Tutorials = new int[MAX_TUTORIAL];
		kAP = new LocalDate();
		kAD1 = new LocalDate();
		kAD2 = new LocalDate();
	}

	/// <summary>
	/// Each missing key falls back to the value Init gives, so a first run loads the same state as
	/// Init.
	/// </summary>
	public void Load()
	{
		BGM = PlayerPrefs.GetInt("BGM", 0);
		SFX = PlayerPrefs.GetInt("SFX", 0);
		OPENING = PlayerPrefs.GetInt("OPENING", (int)_DEF._BOOL.eFALSE);
		IsFirstInstall = PlayerPrefs.GetInt("IsFirstInstall", (int)_DEF._BOOL.eFALSE);
		m_sAccountID = PlayerPrefs.GetString("AccountID", string.Empty);
		for (int i = 0; i < Tutorials.Length; ++i)
			Tutorials[i] = PlayerPrefs.GetInt("Tutorial" + i, 0);

		LoadDate("AP", ref kAP);
		LoadDate("AD1", ref kAD1);
		LoadDate("AD2", ref kAD2);
	}

	public void Save()
	{
		PlayerPrefs.SetInt("BGM", BGM);
		PlayerPrefs.SetInt("SFX", SFX);
		PlayerPrefs.SetInt("OPENING", OPENING);
		PlayerPrefs.SetInt("IsFirstInstall", IsFirstInstall);
		PlayerPrefs.SetString("AccountID", m_sAccountID);
		for (int i = 0; i < Tutorials.Length; ++i)
			PlayerPrefs.SetInt("Tutorial" + i, Tutorials[i]);

		SaveDate("AP", kAP);
		SaveDate("AD1", kAD1);
		SaveDate("AD2", kAD2);
		// Writes to disk now instead of waiting for Unity's save on quit.
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Keys are sKey plus a suffix, such as "AP_Year"; SaveDate must use the same suffixes or the
	/// dates load as 0.
	/// </summary>
	void LoadDate(string sKey, ref LocalDate date)
	{
		date.Year = PlayerPrefs.GetInt(sKey + "_Year", 0);
		date.Month = PlayerPrefs.GetInt(sKey + "_Month", 0);
		date.Day = PlayerPrefs.GetInt(sKey + "_Day", 0);
		date.Hour = PlayerPrefs.GetInt(sKey + "_Hour", 0);
		date.Minute = PlayerPrefs.GetInt(sKey + "_Minute", 0);
		date.Second = PlayerPrefs.GetInt(sKey + "_Second", 0);
		date.Time = PlayerPrefs.GetInt(sKey + "_Time", 0);
	}

	void SaveDate(string sKey, LocalDate date)
	{
		PlayerPrefs.SetInt(sKey + "_Year", date.Year);
		PlayerPrefs.SetInt(sKey + "_Month", date.Month);
		PlayerPrefs.SetInt(sKey + "_Day", date.Day);
		PlayerPrefs.SetInt(sKey + "_Hour", date.Hour);
		PlayerPrefs.SetInt(sKey + "_Minute", date.Minute);
		PlayerPrefs.SetInt(sKey + "_Second", date.Second);
		PlayerPrefs.SetInt(sKey + "_Time", date.Time);
	}
}
