/*
 * Runs app-wide setup and an action-point timer that refills AP toward a cap of 10, one point per
 * 1800 seconds. kAP in the local save holds a wall-clock stamp, written by SetAPStartTime when the
 * app loses focus or quits, and Time, the seconds left until the next point. On resume,
 * InitDateTime turns the elapsed wall-clock time into regained points and a new countdown. While
 * IsCalculateAp is set, Update drives CalculateTime, which counts Time down each second and adds a
 * point when it reaches zero. Focus loss and quit also stamp kAD1 and kAD2 for the ad buttons to
 * read on resume.
 */
using UnityEngine;
using System;

public class CMasterControl : CSingleton<CMasterControl>
{
	/// <summary>
	/// Points still missing from the cap of 10; CalculateTime counts this down and stops the timer
	/// when it reaches 0.
	/// </summary>
	private int m_nLackAp;
	/// <summary>
	/// Frame time gathered toward the next one-second tick.
	/// </summary>
	private float m_fDelay;

	/// <summary>
	/// Set while a refill countdown runs; CalculateTime does nothing while it is false.
	/// </summary>
	public bool IsCalculateAp;

	public bool m_bOnce;

	/// <summary>
	/// Countdown text formatted from kAP.Time on each tick; InitDateTime clears it when it restarts
	/// the countdown.
	/// </summary>
	public string m_sApTime = string.Empty;


	public CMasterControl()
	{
	}

	/// <summary>
	/// Each manager is initialised only if it is not installed yet, so repeated calls don't reset
	/// them. The local save must be loaded before its first-install flag is read. A first install
	/// resets the save, clears the countdown and sets AP to 10.
	/// </summary>
	public void Initialize()
	{
		// Keeps the current width and sets the height to width / 9 * 16 in integer math, so a
		// 1080-wide screen gets 1920.
		Screen.SetResolution (Screen.width, Screen.width / 9 * 16, true);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		if (!CSingletonObj<CAssMgr>.Inst.IsInstalled)
			CSingletonObj<CAssMgr>.Inst.Initialize ();
		if (!CSingletonObj<CGameMgr>.Inst.IsInstalled)
			CSingletonObj<CGameMgr>.Inst.Initialize ();

		CSingleton<CLocalSave>.Inst.Load ();

		if (CSingleton<CLocalSave>.Inst.IsFirstInstall == (int)_DEF._BOOL.eFALSE) {
			print ("First Install");
			CSingleton<CLocalSave>.Inst.Init ();
			CSingleton<CLocalSave>.Inst.IsFirstInstall = (int)_DEF._BOOL.eTRUE;
			CSingleton<CLocalSave>.Inst.kAP.Time = 0;
			CSingleton<CLocalSave>.Inst.Save ();
			CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nAp = 10;
		}
        
		AdmobAdsHelper.Init ();
	}
    
	private void Update()
	{
		// AP doesn't tick on the logo, loading and title scenes.
		if (Application.loadedLevelName == "0_SnLogo" || Application.loadedLevelName == "9_SnLoading" || Application.loadedLevelName == "1_SnTitle") {
			return;
		}       

		CalculateTime ();
	}

	/// <summary>
	/// Catches AP up with the time spent away. Example: AP 7 with Time 600 at pause, resumed 2700 s
	/// later. The lack is 3 and 2700 - 1800*2 - 600 = -1500, so the lack becomes |-1500/1800| + 1 =
	/// 1, Time becomes 1500 and AP becomes 9.
	/// </summary>
	public void InitDateTime()
	{
		if (CSingleton<CLocalSave>.Inst.OPENING == (int)_DEF._BOOL.eFALSE && CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nAp <= 10) {
			CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nAp = 10;
		}
		// AP is full and no countdown is running, so only the display is refreshed.
		if (CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nAp >= 10 && CSingleton<CLocalSave>.Inst.kAP.Time == 0) {
			IsCalculateAp = false;
			CSingleton<CLocalSave>.Inst.kAP.Time = 0;            
			CSingletonObj<CGameMgr>.Inst.GetMainScene ().Callback_ShowAp ();
			return;
		}

		m_nLackAp = 10 - CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nAp;

		// Seconds since kAP's time. A time never stamped, or one ahead of the clock (set back since),
		// counts as no time passed.
		CLocalSave.LocalDate kLeft = CSingleton<CLocalSave>.Inst.kAP;
		int totalTime = 0;
		if (kLeft.Year > 0)
			totalTime = Math.Max (0, (int)(DateTime.Now - new DateTime (kLeft.Year, kLeft.Month, kLeft.Day, kLeft.Hour, kLeft.Minute, kLeft.Second)).TotalSeconds);

		if (m_nLackAp > 0) {
			// Regaining every missing point takes Time for the first plus 1800 for each of the
			// others; a positive result means all of them came back while away.
			int nAfterCalTime = totalTime - 1800 * (m_nLackAp-1) - CSingleton<CLocalSave>.Inst.kAP.Time;

			if (nAfterCalTime > 0) {
				CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nAp = 10;
				CSingleton<CLocalSave>.Inst.kAP.Time = 0;
				m_nLackAp = 0;
				IsCalculateAp = false;
			} else {
				// C# division truncates toward zero, so the whole 1800-second periods still to
				// wait plus the running one give the points still missing.
				m_nLackAp = Mathf.Abs( nAfterCalTime / 1800 );
				++m_nLackAp;

				// 없앤 Ap 계산
				CSingleton<CLocalSave>.Inst.kAP.Time = Mathf.Abs ( nAfterCalTime % 1800 );
			
				IsCalculateAp = true;
				m_sApTime = string.Empty;
			
				CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nAp = 10 - m_nLackAp;
			}
		}
		else {
			CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nAp = 10;
			CSingleton<CLocalSave>.Inst.kAP.Time = 0;
			IsCalculateAp = false;
		}

		// Every path that reaches here shows the new AP and sends it to the server.
		CSingletonObj<CGameMgr>.Inst.GetMainScene ().Callback_ShowAp ();
		CSingleton<CServerConn>.Inst.m_ServerkAdapter.RequestToServer_SaveAp ();
	}

	/// <summary>
	/// Stamps kAP with the current local time, which InitDateTime later subtracts from the clock,
	/// and saves at once.
	/// </summary>
	public void SetAPStartTime()
	{
		CSingleton<CLocalSave>.Inst.kAP.Year = DateTime.Now.Year;
		CSingleton<CLocalSave>.Inst.kAP.Month = DateTime.Now.Month;
		CSingleton<CLocalSave>.Inst.kAP.Day = DateTime.Now.Day;
		CSingleton<CLocalSave>.Inst.kAP.Hour = DateTime.Now.Hour;
		CSingleton<CLocalSave>.Inst.kAP.Minute = DateTime.Now.Minute;
		CSingleton<CLocalSave>.Inst.kAP.Second = DateTime.Now.Second;

		CSingleton<CLocalSave>.Inst.Save ();
	}
   
	/// <summary>
	/// Starts the countdown after AP falls below 10. It stamps the clock but does not save. A
	/// countdown already running keeps its remaining Time; only one at zero restarts at 1800.
	/// </summary>
	public void AddApTime()
	{
		m_nLackAp = 10 - CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nAp;
		if (m_nLackAp <= 0)
			return;

		IsCalculateAp = true;

		CSingleton<CLocalSave>.Inst.kAP.Year = DateTime.Now.Year;
		CSingleton<CLocalSave>.Inst.kAP.Month = DateTime.Now.Month;
		CSingleton<CLocalSave>.Inst.kAP.Day = DateTime.Now.Day;
		CSingleton<CLocalSave>.Inst.kAP.Hour = DateTime.Now.Hour;
		CSingleton<CLocalSave>.Inst.kAP.Minute = DateTime.Now.Minute;
		CSingleton<CLocalSave>.Inst.kAP.Second = DateTime.Now.Second;
		if (CSingleton<CLocalSave>.Inst.kAP.Time <= 0)
			CSingleton<CLocalSave>.Inst.kAP.Time = 1800;
	}

	public void CalculateTime()
	{
		if (!IsCalculateAp) {
			return;
		}
		// Stops at a full 10 even while IsCalculateAp is still set.
		if (CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nAp >= 10) {
			return;
		}
		m_fDelay += Time.deltaTime;
		if (m_fDelay >= 1) {
			// Ticks once per second of accumulated frame time; leftover time past one second is kept.
			CSingleton<CLocalSave>.Inst.kAP.Time--;
			m_sApTime = _DEF.CalculTime (CSingleton<CLocalSave>.Inst.kAP.Time);
			// Each point regained while more are missing resets Time to 1800; the last point stops
			// the timer. The display and server are updated once per point.
			if (CSingleton<CLocalSave>.Inst.kAP.Time <= 0) {
				m_nLackAp--;
				if (m_nLackAp == 0) {
					CSingleton<CLocalSave>.Inst.kAP.Time = 0;
					IsCalculateAp = false;
				} else {
					CSingleton<CLocalSave>.Inst.kAP.Time = 1800;
				}
				CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nAp++;

				CSingletonObj<CGameMgr>.Inst.GetMainScene ().Callback_ShowAp ();
				CSingleton<CServerConn>.Inst.m_ServerkAdapter.RequestToServer_SaveAp ();
			}
			m_fDelay -= 1;
		}
	}

	/// <summary>
	/// On focus loss, the ad stamps and the kAP stamp are written so the time away can be measured
	/// on return, and the pause dialog opens in the in-game scene. On regaining focus, AP catch-up
	/// and ad state run only when a main scene exists.
	/// </summary>
	void OnApplicationFocus(bool focusStatus)
	{
		if (!focusStatus) {
			CSingleton<CLocalSave>.Inst.kAD1.Year = DateTime.Now.Year;
			CSingleton<CLocalSave>.Inst.kAD1.Month = DateTime.Now.Month;
			CSingleton<CLocalSave>.Inst.kAD1.Day = DateTime.Now.Day;
			CSingleton<CLocalSave>.Inst.kAD1.Hour = DateTime.Now.Hour;
			CSingleton<CLocalSave>.Inst.kAD1.Minute = DateTime.Now.Minute;
			CSingleton<CLocalSave>.Inst.kAD1.Second = DateTime.Now.Second;

			CSingleton<CLocalSave>.Inst.kAD2.Year = DateTime.Now.Year;
			CSingleton<CLocalSave>.Inst.kAD2.Month = DateTime.Now.Month;
			CSingleton<CLocalSave>.Inst.kAD2.Day = DateTime.Now.Day;
			CSingleton<CLocalSave>.Inst.kAD2.Hour = DateTime.Now.Hour;
			CSingleton<CLocalSave>.Inst.kAD2.Minute = DateTime.Now.Minute;
			CSingleton<CLocalSave>.Inst.kAD2.Second = DateTime.Now.Second;

			CSingleton<CLocalSave>.Inst.Save ();
			print ("pause " + m_nLackAp);

			SetAPStartTime ();
			if (Application.loadedLevelName == "4_SnInGame" && CSingletonObj<CGameMgr>.Inst.GetGameScene () != null)
				CSingletonObj<CGameMgr>.Inst.GetGameScene ().HudUI.m_PauseDlg.OpenUI ();
		}
        else { 
			print ("resume");
			if (CSingletonObj<CGameMgr>.Inst.GetMainScene () != null) {               
				InitDateTime ();
				print ("aaa " + CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nAp + ", " + m_nLackAp);
				if (CSingletonObj<CGameMgr>.Inst.GetMainScene ().GetAd1UI () != null)
					CSingletonObj<CGameMgr>.Inst.GetMainScene ().GetAd1UI ().InitAdState ( "Btn6", ref CSingleton<CLocalSave>.Inst.kAD1 );
                if (CSingletonObj<CGameMgr>.Inst.GetMainScene ().GetAd2UI () != null)
					CSingletonObj<CGameMgr>.Inst.GetMainScene ().GetAd2UI ().InitAdState ( "Btn5", ref CSingleton<CLocalSave>.Inst.kAD2 );
            }            
        }
    }

	/// <summary>
	/// Writes the same stamps as on focus loss but opens no dialog; SetAPStartTime does the final
	/// save.
	/// </summary>
	void OnApplicationQuit()
	{
		CSingleton<CLocalSave>.Inst.kAD1.Year = DateTime.Now.Year;
		CSingleton<CLocalSave>.Inst.kAD1.Month = DateTime.Now.Month;
		CSingleton<CLocalSave>.Inst.kAD1.Day = DateTime.Now.Day;
		CSingleton<CLocalSave>.Inst.kAD1.Hour = DateTime.Now.Hour;
		CSingleton<CLocalSave>.Inst.kAD1.Minute = DateTime.Now.Minute;
		CSingleton<CLocalSave>.Inst.kAD1.Second = DateTime.Now.Second;

		CSingleton<CLocalSave>.Inst.kAD2.Year = DateTime.Now.Year;
		CSingleton<CLocalSave>.Inst.kAD2.Month = DateTime.Now.Month;
		CSingleton<CLocalSave>.Inst.kAD2.Day = DateTime.Now.Day;
		CSingleton<CLocalSave>.Inst.kAD2.Hour = DateTime.Now.Hour;
		CSingleton<CLocalSave>.Inst.kAD2.Minute = DateTime.Now.Minute;
		CSingleton<CLocalSave>.Inst.kAD2.Second = DateTime.Now.Second;

		CSingleton<CLocalSave>.Inst.Save ();
		SetAPStartTime ();
	}
}
