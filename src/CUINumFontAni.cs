/*
 * Number-font widget that plays an Animation and fits a background sprite to the digits.
 * Play(nNum) forces the number, shows the widget and background, and starts the animation. While
 * it plays, each Update recolors the children; once it stops, Update hides both, so Stop also
 * leads to hiding on the next frame.
 */
using UnityEngine;

// simnple number texture class
public class CUINumFontAni : CUINumFont
{
    public UISprite m_kBgSprite;

    public const float DMARGIN = 30.0f;
    public Animation m_Animation;

    void Awake()
    {
        this.RebuildSpriteList(true);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (m_Animation != null)
        {
            if (m_Animation.isPlaying == false)
            {
                this.Show(false);
                return;
            }
            this.ChangeChildColor();
        }
    }

    public void Play()
    {
        this.Show(true);
        m_Animation.Play();
    }

    public void Play(int nNum)
    {
        this.SetNumber( nNum, true );
        Play();
    }

    public void Stop()
    {
        m_Animation.Stop();
    }
    
    public override void SetNumber(int nNum, bool bForce)
    {
        base.SetNumber(nNum, bForce);
        if (m_kBgSprite != null)
        {
            // The background spans the digits plus DMARGIN on each side.
            m_kBgSprite.width = (int)(this.GetWidth() + DMARGIN * 2);

            if (m_objCurNums.Count > 0)
            {
                UISprite sprit = m_objCurNums[0].GetComponent<UISprite>();
                Vector3 vPos = this.transform.localPosition;
                // Example: width 100 gives a background of 160, and a first digit 20 wide puts x
                // at -80 + 20 = -60.
                vPos.x = -(m_kBgSprite.width / 2) + sprit.width;
                this.transform.localPosition = vPos;
            }

        }


    }
    public override void Show( bool bShow )
    {
        this.gameObject.SetActive(bShow);
        if (m_kBgSprite != null)
            m_kBgSprite.gameObject.SetActive(bShow);
    }


}
