/*
 * Drives one round of play through ready, playing, result and forced-tutorial states built on
 * CFSM. Each nested state object registers its enter, update and exit callbacks with the shared
 * machine under its EPLAYSTATE index when Initialize hands it the machine and the scene's
 * GameObject, so Initialize must run before any SetState. The ready state shows a stage tutorial
 * or the start animation and then switches to playing. The result state ends play and opens the
 * success or failure dialog after a delay. The forced tutorial state polls its dialog each update
 * and returns to the main scene once it has finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CGamePlayFSM : CFSM
{
    CReadyState m_kReadyState = new CReadyState();
    CGammingState m_kGammingState = new CGammingState();
    CResultState m_kResultState = new CResultState();
    CForceTutorial m_kForceTuto = new CForceTutorial();
    
    protected float m_fPlayTime;

    public enum EPLAYSTATE
    {
        eREADY = 0,
        eGAMMING,
        eERSULT,
        eFORCE_TUTORIAL,
    }

    public CGamePlayFSM()
    {

    }

    /// <summary>
    /// objParent must be a GameObject carrying a CGameScene, because every state's Init casts it
    /// and looks that component up.
    /// </summary>
    public void Initialize(object objParent)
    {
        base.Initialize();

        m_kReadyState.Init(this, objParent);
        m_kGammingState.Init(this, objParent);
        m_kResultState.Init(this, objParent);
        m_kForceTuto.Init(this, objParent);
    }

    public override void updateState()
    {
        base.updateState();
    }

    public override bool SetState(int iState, bool bForce)
    {
        return base.SetState(iState, bForce);
    }
    /// <summary>
    /// Always a non-forced change.
    /// </summary>
    public bool SetState(int iState)
    {
        return base.SetState(iState, false);
    }

    /// <summary>
    /// Returns 0 when there is no previous state, which is also the eREADY index, so callers cannot
    /// tell the two apart.
    /// </summary>
    public int GetPrevStateIndex()
    {
        if (m_pPrvState != null)
            return m_pPrvState.m_iIndex;

        return 0;
    }

    public bool IsResultState() { return IsState((int)EPLAYSTATE.eERSULT); }

    /// <summary>
    /// Returns null for eFORCE_TUTORIAL and for any index outside the three listed cases.
    /// </summary>
    public CPlayState GetCurPlayState()
    {
        int stateIdx = GetCurStateIndex();

        switch (stateIdx)
        {
            case (int)EPLAYSTATE.eREADY:    return m_kReadyState;
            case (int)EPLAYSTATE.eGAMMING:  return m_kGammingState;
            case (int)EPLAYSTATE.eERSULT:   return m_kResultState;
        }

        return null;
    }

    /// <summary>
    /// Shared base for the play states; it keeps the owning machine, the parent object and the
    /// scene looked up from it.
    /// </summary>
    public class CPlayState : CStateBase
    {
        public const int CDEFAULT_STATE = 0;

        public CGamePlayFSM m_kFsm;
        public object m_objParent;
        public CGameScene m_kGameScene;

        public int m_iNextState;
        
        public CPlayState()
        {

        }

        public virtual void Init(CFSM fsm, object parent)
        {
            m_kFsm = (CGamePlayFSM)fsm;
            m_objParent = parent;
            // The cast throws if the parent is not a GameObject; GetComponent yields null when no
            // CGameScene is attached.
            m_kGameScene = ((GameObject)m_objParent).GetComponent<CGameScene>();
        }

        /// <summary>
        /// Init sets m_kFsm before derived classes call this, so registration only happens after
        /// the base Init has run.
        /// </summary>
        public void MakeState(int iStateIndex, PFNSTATE pEnter, PFNSTATE pUpdate, PFNSTATE pExit)
        {
            if (m_kFsm != null)
                m_kFsm.MakeState(iStateIndex, pEnter, pUpdate, pExit);
        }

        public void SetState(int iState)
        {
            m_kFsm.SetState(iState, false);
        }
    }

    public class CReadyState : CPlayState
    {
        public const float DMISSION_DLG_SHOW_TIME = 2.5f;
        public CReadyState()
        {

        }

        public override void Init(CFSM fsm, object parent)
        {
            base.Init(fsm, parent);

            MakeState((int)EPLAYSTATE.eREADY, onEnter, onUpdate, onExit);
        }

        public override void onEnter()
        {
            Debug.Log("CReadyState.onEnter");
            // Started on the scene's MonoBehaviour, since the state object cannot run coroutines
            // itself.
            m_kGameScene.StartCoroutine(EnumCallback_MissionDlg(0.1f));
        }

        System.Collections.IEnumerator EnumCallback_MissionDlg(float fDelay)
        {
            yield return new WaitForSeconds(fDelay);
            int iCurStage = CSingletonObj<CGameMgr>.Inst.GameInfo.CurStageIdx;
            CAssStage kAssStage = CSingletonObj<CAssMgr>.Inst.GetAssGameStage(iCurStage);

            // Only the stage's first tutorial id is checked.
            if(kAssStage.m_listTutorialId.Count > 0)
            {
                CAssTutorial kAssTutorial = CSingletonObj<CAssMgr>.Inst.GetAssTutorial(kAssStage.m_listTutorialId[0]);
                // Tutorial ids are 1-based while the save array is 0-based: tutorial id 3 uses
                // slot 2.
                int iTutoIdx = kAssTutorial.m_iTutorialId - 1;
                // On first sight the tutorial is marked as seen and its dialog opens, and this
                // coroutine ends with the state still ready. On later plays the start animation
                // runs instead.
                if( CSingleton<CLocalSave>.Inst.Tutorials[iTutoIdx] == 0)
                {
                    CSingleton<CLocalSave>.Inst.Tutorials[iTutoIdx] = 1;
                    m_kGameScene.HudUI.m_kTutorialDlg.OpenUI();
                }
                else {
                    CBaseAniPlayer kAniReady = m_kGameScene.HudUI.m_AniReayStart;
                    kAniReady.Show(true);
                    kAniReady.Play();
                    // Playing begins only after the start animation's full length has passed.
                    float fDelay2 = kAniReady.GetAnimationLength();
                    yield return new WaitForSeconds(fDelay2);
                    SetState((int)EPLAYSTATE.eGAMMING);
                }
            }
            else {
                CBaseAniPlayer kAniReady = m_kGameScene.HudUI.m_AniReayStart;
                kAniReady.Show(true);
                kAniReady.Play();
                float fDelay2 = kAniReady.GetAnimationLength();
                yield return new WaitForSeconds(fDelay2);
                SetState((int)EPLAYSTATE.eGAMMING);
            }
        }

        public override void onUpdate()
        {

        }

        public override void onExit()
        {
            Debug.Log("CReadyState.onExit");
        }

    }

    public class CGammingState : CPlayState
    {
        public CGammingState()
        {

        }

        public override void Init(CFSM fsm, object parent)
        {
            base.Init(fsm, parent);

            MakeState((int)EPLAYSTATE.eGAMMING, onEnter, onUpdate, onExit);
        }

        public override void onEnter()
        {
            Debug.Log("CGammingState.onEnter");
            m_kGameScene.OnEnter_GammingState();
        }

        public override void onUpdate()
        {
        }

        public override void onExit()
        {
            Debug.Log("CGammingState.onExit");
        }
    }

    public class CResultState : CPlayState
    {
        public CResultState()
        {

        }

        public override void Init(CFSM fsm, object parent)
        {
            base.Init(fsm, parent);

            MakeState((int)EPLAYSTATE.eERSULT, onEnter, onUpdate, onExit);
        }

        public override void onEnter()
        {
            Debug.Log("CResultState.onEnter");

            // Play is ended before any result animation or dialog starts.
            m_kGameScene.GamePlayEnd();

            float fGameResultDelay = 0.5f;
            if (CSingletonObj<CGameMgr>.Inst.GameInfo.IsVictoryResult())
            {
                float fPlayTimeLength = m_kGameScene.ResultUI.PlayAnimationSuccess();

                // Waits for the success animation plus 0.2 seconds: a 1.5 second animation opens
                // the dialog after 1.7 seconds. Failure waits a fixed 0.5 seconds instead.
                m_kGameScene.StartCoroutine(EnumCallback_Victory(fPlayTimeLength + 0.2f));
            }
            else
            {
                m_kGameScene.StartCoroutine(EnumCallback_Failed(fGameResultDelay));
            }
        }

        System.Collections.IEnumerator EnumCallback_Victory(float fDelay)
        {
            yield return new WaitForSeconds(fDelay);
            m_kGameScene.ResultUI.OpenGameResultDialog(EGAMERESULT.eSuccess);
        }

        System.Collections.IEnumerator EnumCallback_Failed(float fDelay)
        {
            yield return new WaitForSeconds(fDelay);
            m_kGameScene.ResultUI.OpenGameResultDialog(EGAMERESULT.eFailed);
        }

        public override void onUpdate()
        {

        }

        public override void onExit()
        {
            Debug.Log("CResultState.onExit");
        }
    }

    public class CForceTutorial : CPlayState
    {
        public CForceTutorial()
        {

        }

        public override void Init(CFSM fsm, object parent)
        {
            base.Init(fsm, parent);
            MakeState((int)EPLAYSTATE.eFORCE_TUTORIAL, onEnter, onUpdate, onExit);
        }

        public override void onEnter()
        {
            base.onEnter();
        }

        public override void onUpdate()
        {
            // Checked on every update, before the base update runs.
            Action();
            base.onUpdate();
        }

        private void Action()
        {
            if(m_kGameScene.ForceTutoDlg.IsEnd())
            {
                // Clears the game info's forced-tutorial flag before leaving for the main scene.
                CSingletonObj<CGameMgr>.Inst.GameInfo.IsForceTuto = false;
                CSingletonObj<CGameMgr>.Inst.GetGameScene().GotoMainScene(false);
            }
        }
        public override void onExit()
        {
            base.onExit();
        }
    }
}
