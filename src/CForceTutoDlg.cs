/*
 * Steps the player through forced tutorial pages one at a time. Each correct click hides the pages
 * and shows the m_Gap touch hint. After the hint's clip length, the next page appears with its
 * text. Start registers the dialog with the game scene and shows page 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class CForceTutoDlg : CDialogUI
{
    public Transform m_Gap; // 터치 유도
    public List<Transform> m_Tutorials = new List<Transform>();

    private CGameScene m_kGameScene;
    private float m_fAniDelay;

    public int m_iCount;
	
	void Start ()
    {
        m_kGameScene = CSingletonObj<CGameMgr>.Inst.GetGameScene();
        m_kGameScene.SetForceTuto(this);

        m_fAniDelay = m_Gap.GetComponent<Animation>().clip.length;
        m_iCount = 0;

        SetInfo();
	}

    public void SetInfo()
    {
        // Tutorial asset ids start at one, while m_iCount indexes m_Tutorials from zero.
        int iForceTutoId = m_iCount + 1;

        if (m_Gap.gameObject.activeInHierarchy == true)
            m_Gap.gameObject.SetActive(false);

        if (m_Tutorials[m_iCount].gameObject.activeInHierarchy == false)
            m_Tutorials[m_iCount].gameObject.SetActive(true);

        CAssForceTuto kAssForceTuto = CSingletonObj<CAssMgr>.Inst.GetAssForceTuto(iForceTutoId);
        m_Tutorials[m_iCount].FindChild("Center/Lt").GetComponent<UILabel>().text = _STR.GetString(kAssForceTuto.m_iDescStringId);
    }

    public bool IsEnd()
    { 
        // Pages run for counts 0 through 13, so m_Tutorials needs at least 14 entries, and the
        // dialog ends after the fourteenth click.
        if (m_iCount > 13)
            return true;

        return false;
    }

    public void OnClick_CorrectBox()
    {
        for (int i=0; i<m_Tutorials.Count; ++i)
        {
            m_Tutorials[i].gameObject.SetActive(false);
        }
        m_Gap.gameObject.SetActive(true);
        
        ++m_iCount;
        if (m_iCount <= 13)
        {
            // Invoke calls SetInfo by name after the gap clip's length, so the method must keep
            // that name.
            Invoke("SetInfo", m_fAniDelay);
        }
    }
}
