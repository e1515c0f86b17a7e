/*
 * Fills the NPC panel sprites from the current stage and the saved pet selection, and lets callers
 * set the master and target captions.
 */
using UnityEngine;

public class CHudNpcUI : CBaseUI 
{
    [SerializeField]
    private
    UISprite m_Master;

    [SerializeField]
    private
    UISprite m_Target;

    [SerializeField]
    private
    UISprite m_Pet;

    [SerializeField]
    private
    UILabel m_MasterText;

    [SerializeField]
    private
    UILabel m_TargetText;

    // Use this for initialization
    void Start () {

    }

    public void Initialize ()
    {
        CGameInfo      kGame     = CSingletonObj<CGameMgr>.Inst.GameInfo;
        CSaveInfo      saveInfo  = CSingletonObj<CGameMgr>.Inst.SaveInfo;
        CAssStage      kStage    = CSingletonObj<CAssMgr>.Inst.GetAssGameStage(kGame.CurStageIdx);
        // With no stage asset for the current index, both sprites keep whatever they showed
        // before.
        if (kStage == null)
            return;
        m_Target.spriteName     = kStage.m_sStateMeshName;
        int iPetId              = saveInfo.m_iSelectedPetId;
        // A pet id of 0 is taken as no pet selected, as is an id with no pet asset; in either case
        // the pet sprite is left unchanged.
        if (iPetId != 0) {
            CAssPet     kAssPet     = CSingletonObj<CAssMgr>.Inst.GetAssPet(iPetId);
            if (kAssPet != null) {
                m_Pet.spriteName    = kAssPet.m_sMeshName;
            }
        }
    }

    public void SetMasterText(string sText)
    {
        m_MasterText.text   = sText;
    }

    public void SetTargetText (string sText)
    {
        m_TargetText.text   = sText;
    }
}
