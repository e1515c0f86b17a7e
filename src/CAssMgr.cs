using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

/// <summary>
/// Post-load step of a record, set with CAssBase.SetCallbackFunc.
/// </summary>
public delegate void AssetFunc();

/// <summary>
/// Holds every data table. Each table is a tab-separated text asset whose first row names the
/// record's fields; list fields are comma separated.
/// </summary>
public class CAssMgr : CSingletonObj<CAssMgr>
{
	public enum EASSET_SHOP_ID
	{
		CONTINUE = 13,		// 이어하기 상품
	}

	/// <summary>
	/// One dictionary per ETYPE, indexed by the enum value. A slot stays null until Initialize
	/// loads that type.
	/// </summary>
	private Dictionary<int, CAssBase>[] m_kAssets = new Dictionary<int, CAssBase>[(int)CAssBase.ETYPE.ETYPE_MAX];
	private bool m_bInstalled = false;

	public bool IsInstalled
	{
		get { return m_bInstalled; }
	}

	public void Initialize()
	{
		Load<CAssWorld>(CAssBase.ETYPE.EWORLD, "Table/World");
		Load<CAssStage>(CAssBase.ETYPE.ESTAGE, "Table/Stage");
		Load<CAssMission>(CAssBase.ETYPE.EMISSION, "Table/Mission");
		Load<CAssEffect>(CAssBase.ETYPE.EEFFECT, "Table/Effect");
		Load<CAssStore>(CAssBase.ETYPE.ESTORE, "Table/Store");
		Load<CAssSound>(CAssBase.ETYPE.ESOUND, "Table/Sound");
		Load<CAssItem>(CAssBase.ETYPE.EITEM, "Table/Item");
		Load<CAssStringUI>(CAssBase.ETYPE.ESTRINGUI, "Table/StringUI");
		Load<CAssPet>(CAssBase.ETYPE.EPET, "Table/Pet");
		Load<CAssStageTileColorPos>(CAssBase.ETYPE.ESTAGETILECOLORPOS, "Table/StageTileColorPos");
		Load<CAssTutorial>(CAssBase.ETYPE.ETUTORIAL, "Table/Tutorial");
		Load<CAssADReward>(CAssBase.ETYPE.EADREWARD, "Table/ADReward");
		Load<CAssForceTuto>(CAssBase.ETYPE.EFORCETUTO, "Table/ForceTuto");
		Load<CAssFallAnimal>(CAssBase.ETYPE.EFALLANIMAL, "Table/FallAnimal");

		// StringUI must be loaded before this loop. Each string id maps to its m_name.
		foreach (CAssBase kString in m_kAssets[(int)CAssBase.ETYPE.ESTRINGUI].Values)
		{
			_DSTR.m_StringTable[kString.m_id] = kString.m_name;
		}

		// Set last, so IsInstalled turns true only after every table has loaded.
		m_bInstalled = true;
	}

	/// <summary>
	/// An empty cell keeps the field's default.
	/// </summary>
	private void Load<T>(CAssBase.ETYPE eType, string sPath) where T : CAssBase, new()
	{
		Dictionary<int, CAssBase> kList = new Dictionary<int, CAssBase>();
		// Stored before parsing, so a row that throws leaves a partly filled table in place.
		m_kAssets[(int)eType] = kList;

		// A missing asset leaves kText null, and the next line throws.
		TextAsset kText = Resources.Load(sPath, typeof(TextAsset)) as TextAsset;
		string[] sLines = kText.text.Split('\n');
		// The header row names the fields. Trailing \r is trimmed so files with CRLF line ends
		// parse too.
		string[] sNames = sLines[0].TrimEnd('\r').Split('\t');

		for (int i = 1; i < sLines.Length; ++i)
		{
			string sLine = sLines[i].TrimEnd('\r');
			// Blank lines are skipped, including the one after a final newline.
			if (sLine == string.Empty)
				continue;

			T kAss = new T();
			string[] sValues = sLine.Split('\t');
			for (int j = 0; j < sValues.Length; ++j)
			{
				if (sValues[j] != string.Empty)
					SetField(kAss, typeof(T).GetField(sNames[j]), sValues[j]);
			}

			// 개별 후처리
			CAssMission kMission = kAss as CAssMission;
			if (kMission != null)
				kAss.SetCallbackFunc(kMission.ResetLists);
			CAssPet kPet = kAss as CAssPet;
			if (kPet != null)
				kAss.SetCallbackFunc(kPet.ResetData);
			if (kAss.m_pCallback != null)
				kAss.m_pCallback();

			// A duplicate id makes Dictionary.Add throw.
			kList.Add(kAss.m_id, kAss);
		}
	}

	private void SetField(CAssBase kAss, FieldInfo kField, string sValue)
	{
		if (kField.FieldType == typeof(int))
		{
			// int cells use the current culture, while float cells use the invariant one, so "1.5"
			// always reads as one and a half.
			kField.SetValue(kAss, Convert.ToInt32(sValue));
		}
		else if (kField.FieldType == typeof(float))
		{
			kField.SetValue(kAss, (float)Convert.ToDouble(sValue, CultureInfo.InvariantCulture));
		}
		else if (kField.FieldType == typeof(List<int>))
		{
			List<int> kOut = (List<int>)kField.GetValue(kAss);
			_DSTR.GetIntList(sValue, ref kOut);
		}
		else
		{
			// Any other field type gets the raw string; SetValue throws if the field cannot hold a
			// string.
			kField.SetValue(kAss, sValue);
		}
	}

	private CAssBase GetAsset(CAssBase.ETYPE eType, int id)
	{
		CAssBase kAss = null;
		// An unknown id gives null. The typed getters below also give null when the record is of
		// another type.
		m_kAssets[(int)eType].TryGetValue(id, out kAss);
		return kAss;
	}

	public int GetAssetInfoSize(CAssBase.ETYPE eType)
	{
		// Before that type is loaded its slot is null, and this throws.
		return m_kAssets[(int)eType].Count;
	}

	public Dictionary<int, CAssBase> GetAssetInfoList(int iType)
	{
		// Returns the stored dictionary itself, not a copy.
		return m_kAssets[iType];
	}

	public CAssWorld GetAssGameWorld(int id)			{ return GetAsset(CAssBase.ETYPE.EWORLD, id) as CAssWorld; }
	public CAssStage GetAssGameStage(int id)			{ return GetAsset(CAssBase.ETYPE.ESTAGE, id) as CAssStage; }
	public CAssMission GetAssMission(int id)			{ return GetAsset(CAssBase.ETYPE.EMISSION, id) as CAssMission; }
	public CAssEffect GetAssEffect(int id)				{ return GetAsset(CAssBase.ETYPE.EEFFECT, id) as CAssEffect; }
	public CAssStore GetAssStore(int id)				{ return GetAsset(CAssBase.ETYPE.ESTORE, id) as CAssStore; }
	public CAssSound GetAssSound(int id)				{ return GetAsset(CAssBase.ETYPE.ESOUND, id) as CAssSound; }
	public CAssItem GetAssItem(int id)					{ return GetAsset(CAssBase.ETYPE.EITEM, id) as CAssItem; }
	public CAssPet GetAssPet(int id)					{ return GetAsset(CAssBase.ETYPE.EPET, id) as CAssPet; }
	public CAssStageTileColorPos GetAssStageTileColorPos(int id)	{ return GetAsset(CAssBase.ETYPE.ESTAGETILECOLORPOS, id) as CAssStageTileColorPos; }
	public CAssTutorial GetAssTutorial(int id)			{ return GetAsset(CAssBase.ETYPE.ETUTORIAL, id) as CAssTutorial; }
	public CAssADReward GetAssADReward(int id)			{ return GetAsset(CAssBase.ETYPE.EADREWARD, id) as CAssADReward; }
	public CAssForceTuto GetAssForceTuto(int id)		{ return GetAsset(CAssBase.ETYPE.EFORCETUTO, id) as CAssForceTuto; }
	public CAssFallAnimal GetAssFallAnimal(int id)		{ return GetAsset(CAssBase.ETYPE.EFALLANIMAL, id) as CAssFallAnimal; }
}
