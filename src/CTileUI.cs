/*
 * Draws one board tile with NGUI sprites, based on a CTileNo. SetTileInfo stores the tile and
 * refreshes its number and item sprites. PrintTile then picks which sprite layers to show from the
 * tile's type and state. Both button handlers pass the tile to one registered callback unless the
 * game is paused. The open and close animations run on CBaseAniPlayer and schedule a redraw with
 * Invoke or a coroutine once the animation's length has passed. Call SetItemAtlas before
 * SetTileInfo for a tile with an item, because the item sprite takes the stored atlas.
 */
using UnityEngine;
using System.Collections;

public class CTileUI : MonoBehaviour 
{
    public delegate void CallbackBnClicked( CTileUI kTileUI );
    /// <summary>
    /// Holds a single subscriber: SetBtnClicked_Callback replaces it rather than adding to it.
    /// </summary>
    protected CallbackBnClicked m_funcBtnClicked;
    
    /// <summary>
    /// SetTextTileCount, SetTileNo, PrintTile and SetChangeItemImage dereference this field, so
    /// SetTileInfo must run before any of them.
    /// </summary>
    protected CTileNo m_kTile;
    
    public UISprite m_imgTile;
    public UISprite m_imgBg;
    public UISprite m_imgMine;
    public UISprite m_imgFlag;
    public UISprite m_imgWall;
    public UISprite m_imgNum;
    public UISprite m_imgItemObj;
    
    public CBaseAniPlayer m_AniPlayer;
    
    /// <summary>
    /// Set by SetItemAtlas and applied to the item sprite in SetChangeItemImage; it is null until
    /// then.
    /// </summary>
    UIAtlas m_kItemAtlas;
    
    void Start()
    {
    }
    
    void Update()
    {
    }
    
    
    public CTileNo TileInfo
    {
        get {
            return m_kTile;
        }
    }
    
    public void SetTileInfo( CTileNo kTileNo )
    {
        m_kTile = kTileNo;
        // Both refresh calls read the tile that was just stored, so the assignment must come
        // first.
        SetTextTileCount();
        SetChangeItemImage();
    }
    
    public void ShowImageBg( bool bShow )
    {
        m_imgBg.gameObject.SetActive( bShow );
    }

    public void ShowImageTileBlock( bool bShow )
    {
        m_imgTile.gameObject.SetActive( bShow );
    }
    
    public void ShowImageMine( bool bShow )
    {
        m_imgMine.gameObject.SetActive( bShow );
    }

    public void ShowImageFlag( bool bShow )
    {	
        m_imgFlag.gameObject.SetActive(bShow);
    }

    public void ShowTextNumber( bool bShow )
    {
        m_imgNum.gameObject.SetActive(bShow);
    }

    public void ShowImageWall( bool bShow )
    {
        m_imgWall.gameObject.SetActive( bShow );
    }
    
    public void ShowImageItemObj( bool bShow )
    {
        m_imgItemObj.gameObject.SetActive( bShow );
    }
    
    /// <summary>
    /// Hides every layer except the background, which only ShowImageBg changes.
    /// </summary>
    public void HideAll()
    {
        ShowImageTileBlock( false );
        ShowImageMine( false );	
        ShowImageFlag( false );
        ShowTextNumber( false );
        ShowImageWall( false );	
        ShowImageItemObj( false );	
    }
    
    public void SetTextTileCount()
    {
        // Example: a MineCount of 3 shows the number sprite whose name CGameMgr gives for 3; a
        // count of 0 hides the sprite and clears its name.
        if( m_kTile.MineCount != 0 )
        {
            m_imgNum.gameObject.SetActive( true );
            m_imgNum.spriteName = CSingletonObj<CGameMgr>.Inst.GetTileNumberSpriteName( m_kTile.MineCount );
        }
        else
        {
            m_imgNum.gameObject.SetActive( false );
            m_imgNum.spriteName = string.Empty;
        }
    }
    
    public void SetTileNo( int x, int y, int iNo )
    {
        m_kTile.SetTileNo( x, y, iNo );
    }
    
    /// <summary>
    /// Ignored while CGameMgr reports a paused game; otherwise it passes this tile to the
    /// registered callback, if one is set.
    /// </summary>
    public void OnBnClicked_ClosedTile()
    {
        if( CSingletonObj<CGameMgr>.Inst.IsPauseGame )
            return;
        
        if( m_funcBtnClicked != null )
            m_funcBtnClicked.Invoke( this );
    }
    
    /// <summary>
    /// Behaves the same as OnBnClicked_ClosedTile: a pause check, then the same callback.
    /// </summary>
    public void OnBnClicked_OpendTile()
    {
        if( CSingletonObj<CGameMgr>.Inst.IsPauseGame )
            return;

        if( m_funcBtnClicked != null )
            m_funcBtnClicked.Invoke( this );
    }
    
    /// <summary>
    /// When bShowTest is true, the tile's contents are shown whatever its state. When it is false,
    /// only what the current state allows is shown.
    /// </summary>
    public void PrintTile( bool bShowTest )
    {
        if (bShowTest) 
        {
            HideAll();
            m_AniPlayer.Show(false);
            // This is not an else-if: a mine tile also goes through the non-wall branch below, so
            // it shows its number sprite together with the mine.
            if (m_kTile.TileType == (int)CTileNo.ETILETYPE.eMine )
            {
                ShowImageMine( true );
            }
            if( m_kTile.TileType == (int)CTileNo.ETILETYPE.eWall )
            {
                ShowImageTileBlock( true );
                ShowImageWall( true );
            }
            else
            {	
                ShowTextNumber( true );
            }
            if( m_kTile.HaveItem() )
            {
                ShowImageItemObj( true );
            }
            
        }
        else
        {
            // In normal mode, a wall always draws as block plus wall with the animation player
            // hidden, whatever its state.
            if( m_kTile.TileType == (int)CTileNo.ETILETYPE.eWall )
            {		
                HideAll();
                m_AniPlayer.Show(false);
                ShowImageTileBlock( true );
                ShowImageWall( true );			
            }
            else
            {
                // A closed tile shows only the block, an opened tile shows its number and any
                // item, a flagged tile shows block plus flag, and a sighted tile shows only the
                // mine. Any other state leaves the current sprites as they are.
                if( m_kTile.TileState == (int)CTileNo.ETILESTATE.eClosed ) 
                {
                    HideAll();
                    ShowImageTileBlock( true );
                }
                else if( m_kTile.TileState == (int)CTileNo.ETILESTATE.eOpened ) 
                {
                    HideAll();
                    ShowTextNumber( true );
                    if( m_kTile.HaveItem() )
                    {
                        ShowImageItemObj( true );
                    }
                }
                else if( m_kTile.TileState == (int)CTileNo.ETILESTATE.eFlaged ) 
                {
                    HideAll();
                    ShowImageTileBlock( true );
                    ShowImageFlag( true );
                }
                else if( m_kTile.TileState == (int)CTileNo.ETILESTATE.eSighted ) 
                {
                    HideAll();
                    ShowImageMine( true );
                }
            }
        }
    }
    
    public void SetBtnClicked_Callback( CallbackBnClicked func )
    {
        m_funcBtnClicked = func;
    }	
    
    /// <summary>
    /// Does nothing while an animation is playing. A zero delay keeps the player's existing
    /// m_DelayTime instead of overwriting it.
    /// </summary>
    public void PlayAnimation( float fDelay = 0.0f )
    {
        if( !m_AniPlayer.IsPlaying() )
        {		
            if( fDelay != 0.0f )
                m_AniPlayer.m_DelayTime = fDelay;
            
            m_AniPlayer.Play();
        }
    }
    
    /// <summary>
    /// Schedules Callback_TileClose for the delay plus the animation length measured now; the close
    /// animation itself starts inside that callback. Invoke finds the method by its string name, so
    /// a rename must also change the string.
    /// </summary>
    public void PlayAnimationTileClose( float fDelay = 0.0f )
    {
        if( !m_AniPlayer.IsPlaying() )
        {
            float fAniLen = m_AniPlayer.GetAnimationLength();			
            Invoke("Callback_TileClose", fDelay + fAniLen );
        }
    }
    
    /// <summary>
    /// Unlike the close path, there is no playing check here; the check runs inside the coroutine
    /// after the delay. The coroutine is started by its string name.
    /// </summary>
    public void PlayAnimationTileOpen( float fDelay )
    {
        StartCoroutine("EnumCallback_TileOpen", fDelay);
    }
    
    /// <summary>
    /// Shows only the block before playing the animation, so the tile looks closed while the
    /// animation runs.
    /// </summary>
    public void Callback_TileClose()
    {
        HideAll();    
        ShowImageTileBlock( true );
        
        m_AniPlayer.Play();
    }
    
    IEnumerator EnumCallback_TileOpen( float fDelay )
    {
        yield return new WaitForSeconds( fDelay );
        
        // If an animation is still playing when the delay ends, neither the open animation nor the
        // redraw happens.
        if( !m_AniPlayer.IsPlaying() )
        {
            m_AniPlayer.Play();

            float fAniLen = m_AniPlayer.GetAnimationLength();			
            // Example: a 0.5 s delay and a 0.8 s animation lead to a redraw about 1.3 s after
            // PlayAnimationTileOpen.
            Invoke("Callback_TileOpen", fAniLen );
        }    
    }
    
    public void Callback_TileOpen()
    {
        // This first HideAll also clears the sprites for a state that PrintTile leaves untouched.
        HideAll();
        PrintTile(false);
    }
    
    public void SetChangeItemImage()
    {
        // Item id 0 means no item. Any other id is looked up in CAssMgr and drawn with the stored
        // atlas, using the item's mesh name as the sprite name.
        if(m_kTile.ItemId == 0)
            ShowImageItemObj(false);
        else
        {
            ShowImageItemObj(true);
            CAssItem assItem = CSingletonObj<CAssMgr>.Inst.GetAssItem(m_kTile.ItemId);
            m_imgItemObj.atlas = m_kItemAtlas;
            m_imgItemObj.spriteName = assItem.m_sMeshName;
        }
    }
    
    public void SetItemAtlas(UIAtlas atlas)
    {
        m_kItemAtlas = atlas;
    }
    
    /// <summary>
    /// Example: with name "m", the mine sprite becomes "m_1". For three returned sprites, index 1
    /// becomes "m_1" and index 2 becomes "m_2", while index 0 is skipped.
    /// </summary>
    public void SetMineImage(string name)
    {
        m_imgMine.spriteName = name + "_1";
        
        UISprite[] sprites = m_imgMine.transform.GetComponentsInChildren<UISprite>();
        
        for(int i = 1 ; i < sprites.Length ; i++)
            sprites[i].spriteName = name + "_" + i.ToString();
    }
    
    /// <summary>
    /// Plays "Flag" when planting a flag. Otherwise it plays "Flag2" and hides the flag object once
    /// that clip's length has passed. Does nothing if the flag sprite has no CBaseAniPlayer.
    /// </summary>
    public void PlayFlagAnimation(bool bStick)
    {
        CBaseAniPlayer player = m_imgFlag.GetComponent<CBaseAniPlayer>();
        
        if(player != null)
        {
            string aniName = bStick ? "Flag" : "Flag2";
            player.Play(aniName);
            if(!bStick)
            {
                float length = player.GetAnimationLength(aniName);
                StartCoroutine("EnumFunc_FlagAnimation", length);
            }
        }
    }
    
    IEnumerator EnumFunc_FlagAnimation(float fDelay)
    {
        yield return new WaitForSeconds(fDelay); 
        
        m_imgFlag.gameObject.SetActive(false);
        
    }
}
