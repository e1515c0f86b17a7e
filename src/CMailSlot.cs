/*
 * Holds gold, cash and common slot prefabs and a parent transform. Set creates m_nListMax slots
 * under the parent at the local origin and stores them in m_MailLists.
 */
using UnityEngine;
using System.Collections.Generic;

public class CMailSlot : CDialogUI {
	[SerializeField]
	private GameObject m_PfGoldSlot;

	[SerializeField]
	private GameObject m_PfCashSlot;

	[SerializeField]
	private GameObject m_PfCommonSlot;

	public Transform m_Parent;	
	private int m_nListMax = 0;

	private List<GameObject> m_MailLists = new List<GameObject>();

    void Awake()
    {
    }	

	private void Set()
	{
		int nCount = 0;

		for (int i = 0; i < m_nListMax; i++) {
			GameObject goSlot = null;
			// nCount selects the prefab: 0 for gold, 1 for cash, 2 for common.
			if( nCount == 0 ) {
				goSlot = _DEF.CreateNGUIPrefab( m_PfGoldSlot, m_Parent.gameObject, new Vector3( 0.0f, 0.0f, 0.0f ) );
			} else if( nCount == 1 ) {
				goSlot = _DEF.CreateNGUIPrefab( m_PfCashSlot, m_Parent.gameObject, new Vector3( 0.0f, 0.0f, 0.0f ) );
			} else if( nCount == 2 ) {
				goSlot = _DEF.CreateNGUIPrefab( m_PfCommonSlot, m_Parent.gameObject, new Vector3( 0.0f, 0.0f, 0.0f ) );
			}
			m_MailLists.Add( goSlot );
		}
	}

	public void OnClickCheck()
	{
		
	}
}
