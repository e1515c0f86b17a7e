/*
 * Dialog that pages through the tutorials listed on the current stage. Start makes sure a stage is
 * selected, loads it, and fills two lists indexed by page with each tutorial's description string
 * id and animation name. CreateTutorialInfo rebuilds the visible page: it sets the labels,
 * replaces the Spine prefab instance and loops that page's animation. Next and Back keep the page
 * index within range. The exit button appears once the last page is reached. CloseUI stops the
 * animation and starts the HUD's ready-start animation.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CTutorialDlg : CDialogUI
{
    [SerializeField]
    private Transform m_Parent;
    [SerializeField]
    private Transform m_BtnExit;
    
    [SerializeField]
    private UILabel m_txtNowPage;
    [SerializeField]
    private UILabel m_txtMaxPage;
    [SerializeField]
    private UILabel m_txtInfo;
    
    private Transform m_ImgObj;
    
    CAssStage   m_kAssStage		= null;
    private int m_iPageIdx		= 0;
    
    List<int> m_TutoIds = new List<int>();
    List<string> m_TutoAniNames = new List<string>();
    List<int> m_TutoStringIds = new List<int>();
    
    void Start()
    {
        // A stage index of 0 is treated as unset and becomes stage 1 before the stage lookup.
        if( CSingletonObj<CGameMgr>.Inst.GameInfo.CurStageIdx == 0 )
        {
            CSingletonObj<CGameMgr>.Inst.GameInfo.SetCurStage(1);
        }
        int iStageId = CSingletonObj<CGameMgr>.Inst.GameInfo.CurStageIdx;
        m_kAssStage = CSingletonObj<CAssMgr>.Inst.GetAssGameStage( iStageId );
        
        // Page 0 is built right after this, so the stage needs at least one tutorial id or the
        // list indexing throws.
        for ( int i = 0; i < m_kAssStage.m_listTutorialId.Count; i++ )
        {
            m_TutoIds.Add( m_kAssStage.m_listTutorialId[i] );	
        }
        for( int i = 0; i < m_TutoIds.Count; i ++ )
        {
            // Every id must resolve to a CAssTutorial, because its fields are read without a null
            // check.
            CAssTutorial kTuto = CSingletonObj<CAssMgr>.Inst.GetAssTutorial( m_TutoIds[i] );
            m_TutoStringIds.Add( kTuto.m_iDescStringId );
            m_TutoAniNames.Add( kTuto.m_sAnimationName );
        }
        
        // Stays hidden until OnClick_NextPage reaches the last page.
        m_BtnExit.gameObject.SetActive(false);
        
        CreateTutorialInfo();
    }
    
    private void CreateTutorialInfo()
    {
        SetLabel( m_iPageIdx );
        
        // Destroys the previous page's instance first, so only one tutorial animation object sits
        // under m_Parent.
        if( m_ImgObj != null)
        {
            Destroy( m_ImgObj.gameObject );
            m_ImgObj = null;
        }
        
        Transform prefab = Resources.Load("Spine/Tutorial/PfTutorial", typeof(Transform) ) as Transform;
        #region [CSpineEffect 생성]
        m_ImgObj = _DEF.CreateNguiTPrefab( prefab, m_Parent, new Vector3(0,90,0) );
        m_ImgObj.name = m_iPageIdx.ToString();
        m_ImgObj.localScale = new Vector3(100,100,100); 

        CSpineEffect effect = m_ImgObj.GetComponent<CSpineEffect>();
        effect.Show(true);
        effect.PlayAnimation(m_TutoAniNames[m_iPageIdx], true );
        #endregion
        
    }
    
    public void OnClick_Exit()
    {
        CloseUI();
    }
    
    public void OnClick_NextPage()
    {
        m_iPageIdx++;
        
        int iTutoMax = m_TutoIds.Count;
        
        // Example: with 3 tutorials the last index is 2. Moving to page 1 keeps exit hidden;
        // moving to page 2 shows it, and further clicks stay on 2 while rebuilding that page.
        if( m_iPageIdx >= iTutoMax - 1 )
        {
            m_BtnExit.gameObject.SetActive(true);
            m_iPageIdx = iTutoMax - 1;
        }
        
        CreateTutorialInfo();
    }
    
    public void OnClick_BackPage()
    {
        m_iPageIdx--;
        
        // Kept at 0 or above; going back does not hide the exit button again.
        if( m_iPageIdx < 0)
            m_iPageIdx = 0;
        
        CreateTutorialInfo();
    }
    
    private void SetLabel( int PageNum )
    {
        // Page numbers are shown from one: index 0 displays as page 1 of the tutorial count.
        m_txtNowPage.text	= (PageNum + 1).ToString();
        m_txtMaxPage.text	= m_TutoIds.Count.ToString();
        m_txtInfo.text		= _STR.GetString(m_TutoStringIds[PageNum]);
    }
    
    public override void CloseUI()
    {
        // Needs m_ImgObj, which Start creates through CreateTutorialInfo, to stop its Spine effect
        // before the HUD plays its ready-start animation.
        m_ImgObj.GetComponent<CSpineEffect>().Stop();
        CGameScene kGameScene = CSingletonObj<CGameMgr>.Inst.GetGameScene();
        kGameScene.HudUI.PlayReadyStartAni();
        
        base.CloseUI();
    }
}
