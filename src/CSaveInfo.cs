/*
 * Holds the player's data on the client as public fields plus small nested records for stages,
 * mail and ranks. Stage records stay sorted by stage number because SetCurStageScore inserts new
 * ones in order, while every lookup is a linear scan. The current-stage methods read CGameMgr's
 * GameInfo for the stage and world. CheckWorld clamps the shown world, and InitWorldInfo counts
 * hearts for it.
 */
using System;
using System.Collections.Generic;

// 서버에서 받은 플레이어 데이터 (재화, AP, 스테이지 기록, 펫, 아이템, 선물, 랭킹)
public class CSaveInfo
{
	public class SStage
	{
		public int iStage;
		public int nScore;
		public int nHeart;
		/// <summary>
		/// Not set by the constructor; SetCurStageScore fills it in for new records.
		/// </summary>
		public int nWorldId;

		public SStage(int stage, int score, int heart)
		{
			iStage = stage;
			nScore = score;
			nHeart = heart;
		}
	}

	public class SPost
	{
		public int iType;
		public int iKey;
		public int nValue;
		public DateTime dtRecvDate;

		public SPost(int type, int key, int value, DateTime date)
		{
			iType = type;
			iKey = key;
			nValue = value;
			dtRecvDate = date;
		}
	}

	public class SRank
	{
		public string sRank;
		public string sScore;
		public string sName;

		public SRank(string rank, string score, string name)
		{
			sRank = rank;
			sScore = score;
			sName = name;
		}
	}

	public string m_sUserId = string.Empty;
	public string m_sNickName = string.Empty;
	public int m_nAp;
	public int m_nCash;
	public int m_nGameMoney;
	public int m_nTotScore;
	public int m_nOwnHeart;			// 보여지는 월드에서 얻은 토큰(하트) 수
	public int m_iLastStage;
	public int m_iLastWorld;
	public int m_iNowWorld;
	public int m_iSelectedPetId;
	public bool m_bPurchase;

	public List<int> m_listPet = new List<int>();
	public List<CItem> m_listItem = new List<CItem>();
	public List<SPost> m_listPost = new List<SPost>();
	public List<SStage> m_listStageInfo = new List<SStage>();	// 스테이지 번호 순
	public List<SRank> m_listRank = new List<SRank>();
	/// <summary>
	/// Holds empty strings until a ranking reply fills it.
	/// </summary>
	public SRank m_MyRank = new SRank(string.Empty, string.Empty, string.Empty);

	private string m_sSessionKey = string.Empty;

	public string SessionKey
	{
		get { return m_sSessionKey; }
	}

	public int LastStage
	{
		get { return m_iLastStage; }
	}

	/// <summary>
	/// Only the two world numbers are set; every other field keeps its value.
	/// </summary>
	public void Initialize()
	{
		m_iLastWorld = 1;
		m_iNowWorld = 1;
	}

	public void SetSessionKey(string sKey)
	{
		m_sSessionKey = sKey;
	}

	public void SetLastStage(int iStage)
	{
		m_iLastStage = iStage;
	}

	public void SetSelectedPetId(int iPetId)
	{
		m_iSelectedPetId = iPetId;
	}

	public void SetItem(int iItemId, int nCount)
	{
		for (int i = 0; i < m_listItem.Count; ++i)
		{
			if (m_listItem[i].m_iID == iItemId)
			{
				m_listItem[i].m_nCount = nCount;
				return;
			}
		}
		// An id not found is appended, so SetItem never makes a second entry for the same id.
		m_listItem.Add(new CItem(iItemId, nCount));
	}

	// 보유하지 않은 아이템(골드로 바로 산 것)은 개수 0 으로 돌려준다.
	public CItem GetItem(int iItemId)
	{
		for (int i = 0; i < m_listItem.Count; ++i)
		{
			if (m_listItem[i].m_iID == iItemId)
				return m_listItem[i];
		}
		// The returned object is not added to the list, so a change to its count is not kept.
		return new CItem(iItemId, 0);
	}

	// 플레이한 적 없는 스테이지는 null
	public SStage GetStage(int iStage)
	{
		for (int i = 0; i < m_listStageInfo.Count; ++i)
		{
			if (m_listStageInfo[i].iStage == iStage)
				return m_listStageInfo[i];
		}
		return null;
	}

	// 현재 스테이지의 최고 점수, 최고 하트를 남긴다. 처음 깬 스테이지는 월드와 함께 번호 순으로 넣는다.
	public void SetCurStageScore(int nScore, int nHeart)
	{
		CGameInfo kGameInfo = CSingletonObj<CGameMgr>.Inst.GameInfo;
		SStage kStage = GetStage(kGameInfo.CurStageIdx);
		if (kStage == null)
		{
			kStage = new SStage(kGameInfo.CurStageIdx, nScore, nHeart);
			kStage.nWorldId = kGameInfo.CurWorldIdx;

			int iPos = 0;
			// With stages 1, 2, 5 and a new stage 3, the scan stops at index 2 and the list
			// becomes 1, 2, 3, 5.
			while (iPos < m_listStageInfo.Count && m_listStageInfo[iPos].iStage < kStage.iStage)
				iPos++;
			m_listStageInfo.Insert(iPos, kStage);
			return;
		}

		// Each best is kept on its own: 500 points with 2 hearts, then 700 with 1, leaves 700 and
		// 2.
		if (nScore > kStage.nScore)
			kStage.nScore = nScore;
		if (nHeart > kStage.nHeart)
			kStage.nHeart = nHeart;
	}

	public int GetCurStageScore()
	{
		SStage kStage = GetStage(CSingletonObj<CGameMgr>.Inst.GameInfo.CurStageIdx);
		return kStage != null ? kStage.nScore : 0;
	}

	public int GetCurStageHartNum()
	{
		SStage kStage = GetStage(CSingletonObj<CGameMgr>.Inst.GameInfo.CurStageIdx);
		return kStage != null ? kStage.nHeart : 0;
	}

	// 보여줄 월드를 1 ~ 도달한 월드 사이로 맞춘다. 다음 월드가 이미 열려 있으면 true.
	public bool CheckWorld()
	{
		// With last world 3, a shown world of 5 becomes 3 and the method returns false; a shown
		// world of 2 stays and it returns true.
		if (m_iNowWorld > m_iLastWorld)
			m_iNowWorld = m_iLastWorld;
		if (m_iNowWorld < 1)
			m_iNowWorld = 1;

		return m_iNowWorld < m_iLastWorld;
	}

	// 보여지는 월드의 스테이지에서 얻은 하트를 토큰으로 센다.
	public void InitWorldInfo()
	{
		m_nOwnHeart = 0;
		for (int i = 0; i < m_listStageInfo.Count; ++i)
		{
			if (m_listStageInfo[i].nWorldId == m_iNowWorld)
				m_nOwnHeart += m_listStageInfo[i].nHeart;
		}
	}
}
