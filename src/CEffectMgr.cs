/*
 * Loads one effect prefab per effect asset into a map keyed by asset id, then builds effect
 * instances from it on request. Initialize must run before CreateEffect or PlayEffect, because
 * both look prefabs up in m_listPrefab. Every created CSpineEffect is kept in m_listEffect.
 * GetEffect and RemoveEffect address effects by their position in that list.
 */
using UnityEngine;
using System.Collections.Generic;


public class CEffectMgr : MonoBehaviour
{
    public const int DEFFECTID_WALLREMOVE = 18;
      
    public string m_PrefabPath = "Spine/Effect/";
    [HideInInspector]
    public Dictionary<int, GameObject> m_listPrefab = new Dictionary<int,GameObject>();
    public List<CSpineEffect> m_listEffect = new List<CSpineEffect>();

   
    void Start()
    {
       
    }

    public void Initialize()
    { 
        m_listPrefab.Clear();

        // The prefab key is the asset's own m_id, not the dictionary key. Dictionary.Add throws if
        // two effect assets share an m_id.
        Dictionary<int, CAssBase> effInfo = CAssMgr.Inst.GetAssetInfoList((int)CAssBase.ETYPE.EEFFECT);
        foreach (KeyValuePair<int, CAssBase> kv in effInfo)
        {
            CAssEffect asset = (CAssEffect)kv.Value;

            string strPath = m_PrefabPath + asset.m_name;
            GameObject kpPrefab = Resources.Load(strPath, typeof(GameObject)) as GameObject;

            // A missing resource is logged and skipped, so that effect id has no prefab
            // afterwards.
            if (kpPrefab == null)
            {
                Debug.Log("Prefab Load Fail...   name = " + strPath);
                continue;
            }

            m_listPrefab.Add(asset.m_id, kpPrefab);
        }
    }
    public CSpineEffect CreateEffect(int iEffectID, Transform trParent)
    {
        GameObject kPrefab = GetEffectPrefab(iEffectID);
        GameObject cloneObject = Instantiate(kPrefab);       
        _DEF.SetAttachToParent(cloneObject, trParent.gameObject, kPrefab.transform);
        CSpineEffect kSpEff = cloneObject.GetComponent<CSpineEffect>();
        // The effect is initialized with its id and then appended. Its index in m_listEffect is
        // therefore the list count before this call.
        kSpEff.Initialize(iEffectID);

        m_listEffect.Add(kSpEff);
        return kSpEff;
    }

    public CSpineEffect PlayEffect(int iEffectID, Transform trParent, bool bLoop = false)
    {
        CSpineEffect kSpEff = CreateEffect(iEffectID, trParent);
        kSpEff.PlayAnimation();
        return kSpEff;
    }

    private GameObject GetEffectPrefab(int iEffectID)
    {
        if (m_listPrefab.ContainsKey(iEffectID) == true)
        {
            return m_listPrefab[iEffectID];
        }
        return null;
    }

    public CSpineEffect GetEffect(int idx)
    {
        if (idx >= 0 && idx < m_listEffect.Count)
        {
            return m_listEffect[idx];
        }
        return null;
    }

    public void RemoveEffect(int idx)
    {
        CSpineEffect kEffect = GetEffect(idx);
        if (kEffect == null)
        {
            Debug.Log("Not found effect list idx = " + idx);
            return;
        }

        Destroy(kEffect.gameObject);
        // Removal shifts every later effect down by one index, so an index a caller kept from
        // earlier can point at a different effect afterwards. Unity's Destroy takes effect at the
        // end of the frame.
        m_listEffect.Remove(kEffect);
    }


}
