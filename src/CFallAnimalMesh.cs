/*
 * Shows one falling animal as a sprite on the map and plays its idle or death animation. Reset
 * binds it to an SFallAnimal, whose tile coordinates the TilePos properties read and write
 * directly, and places it on the map. UpdatePosition has to run again whenever those coordinates
 * change. The death animation hides the object once the clip's length has passed.
 */
using UnityEngine;
using System.Collections;

public class CFallAnimalMesh : CBaseUI 
{
    public const string DANI_IDLE = "AnimalIdle";
    public const string DANI_DEAD = "AnimalDead";

    [HideInInspector]
    public SFallAnimal m_kAnmalInfo;
    [HideInInspector]
    public int m_idx = -1;

    private UISprite m_sprAnimal;
    private CBaseAniPlayer m_AniPlayer;


    public int TilePosX
    {
        get { return m_kAnmalInfo.m_xTilePos; }
        set { m_kAnmalInfo.m_xTilePos = value; }
    }
    public int TilePosY
    {
        get { return m_kAnmalInfo.m_yTilePos; }
        set { m_kAnmalInfo.m_yTilePos = value; }
    }


    void Awake()
    {
        m_AniPlayer = transform.GetComponent<CBaseAniPlayer>();
    }

    // Use this for initialization
    void Start () 
    {
	
	}

    // Update is called once per frame
    void Update () 
    {
	
	}


    public void Reset(SFallAnimal kAnimalInfo)
    {
        m_idx = kAnimalInfo.m_idx;
        this.m_kAnmalInfo = kAnimalInfo;
        // The sprite name comes from the fall-animal asset. GetAssFallAnimal only returns one when
        // the bound info has an asset id above zero.
        CAssFallAnimal assAnimal = m_kAnmalInfo.GetAssFallAnimal();

        m_sprAnimal = transform.GetComponent<UISprite>();
        m_sprAnimal.spriteName = assAnimal.m_name;

        UpdatePosition(); //  move to tile;
    }

    public void UpdatePosition()
    {
        // Position comes from the parent's CMapUI tile size and offset, so the object must sit
        // directly under the map, and rows grow downward. Example: offset (-200, 300) with 50x50
        // tiles puts tile (2, 3) at (-100, 150), and row -1 at y 350, one tile above row 0.
        CMapUI kMapUI = transform.parent.GetComponent<CMapUI>();
        float fWidth = kMapUI.TileWidth;
        float fHeight = kMapUI.TileHeight;
        Vector3 vecOffsetPos = kMapUI.TileOffsetPos;
        
        float xPos = vecOffsetPos.x + m_kAnmalInfo.m_xTilePos * fWidth;
        float yPos = vecOffsetPos.y - (m_kAnmalInfo.m_yTilePos) * fHeight;
        transform.localPosition = new Vector3(xPos, yPos, 0f);
    }

    public void PlayDeadAni()
    {
        try
        {
            m_AniPlayer.Play(CFallAnimalMesh.DANI_DEAD);
            float aniLength = m_AniPlayer.GetAnimationLength();
            // The coroutine is started by name, so the method must stay named EnumFunc_DeadAni.
            // The extra 0.1 seconds lets the clip finish before the object is hidden.
            StartCoroutine("EnumFunc_DeadAni", (aniLength + 0.1f));
        }
        catch (System.Exception e)
        {
            Debug.Log(e);
        }
    }

    IEnumerator EnumFunc_DeadAni(float fDelay)
    {
        yield return new WaitForSeconds(fDelay);
        Show(false);
    }

    public void PlayIdleAni()
    {
        m_AniPlayer.Play(CFallAnimalMesh.DANI_IDLE);
    }

}
