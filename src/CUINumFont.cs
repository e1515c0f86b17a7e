/*
 * Shows an integer as a row of child sprites that share the atlas, size, depth and colour of a
 * template UISprite. RebuildSpriteList collects the atlas sprite names that match m_Prefix and
 * sorts them, so that the name at position d stands for digit d. SetNumber turns each decimal
 * digit into one child object, places the children left to right and records the total width for
 * GetWidth. It then hides the template, which afterwards only supplies settings.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI数字.
/// </summary>
public class CUINumFont : MonoBehaviour
{
    /// <summary>
    /// 值.
    /// </summary>
    public int m_Value;

    /// <summary>
    /// 数字间隔.
    /// </summary>
    public int m_NumSpace = 2;

    /// <summary>
    /// 总宽.
    /// </summary>
    protected float m_fTotalWidth;

    /// <summary>
    /// 当前数字列表.
    /// </summary>
    protected List<GameObject> m_objCurNums = new List<GameObject>();

    /// <summary>
    /// 精灵名称.
    /// </summary>
    protected List<string> m_SpriteNames = new List<string>();

    /// <summary>
    /// 精灵.
    /// </summary>
    public UISprite m_Sprite;

    /// <summary>
    /// 前缀.
    /// </summary>
    public string m_Prefix = string.Empty;

    /// <summary>
    /// 初始化.
    /// </summary>
    void Awake()
    {
        // Forced, so that the name list matches the prefix and atlas in effect when the component
        // wakes.
        RebuildSpriteList(true);
    }

	void Start () {
	
	}
	
    /// <summary>
    /// 显示/隐藏.
    /// </summary>
    public virtual void Show(bool bShow)
    {
        this.gameObject.SetActive(bShow);
    }

    /// <summary>
    /// 获取宽.
    /// </summary>
    public float GetWidth()
    {
        return m_fTotalWidth;
    }

    /// <summary>
    /// 清理数据.
    /// </summary>
    protected void ClearAll( )
    {
        m_SpriteNames.Clear();
        RemoveAllNumObject();
    }
    
    /// <summary>
    /// 构建精灵名称列表.
    /// </summary>
    protected void RebuildSpriteList(bool bForce)
    {
		// With no sprite assigned, the UISprite on this same object is used as the template.
		if (m_Sprite == null)
			m_Sprite = GetComponent<UISprite>();
		
		if( m_SpriteNames.Count>0 && !bForce ) 
            return;

        // Both the names and the existing digit children are dropped, because a new list can
        // change which sprite each index points to.
        ClearAll();

        if (m_Sprite != null && m_Sprite.atlas != null)
        {
			List<UISpriteData> lstSprite = m_Sprite.atlas.spriteList;
			for (int i = 0, imax = lstSprite.Count; i < imax; ++i)
			{
				UISpriteData sprite = lstSprite[i];
				// An empty prefix takes every sprite in the atlas.
				if (string.IsNullOrEmpty(m_Prefix) || sprite.name.StartsWith(m_Prefix))
				{
					m_SpriteNames.Add(sprite.name);
				}
			}
			// After sorting, the digit value is the index, so at least ten names must sort into
			// digit order.
			m_SpriteNames.Sort();
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// 改变字体颜色.
    /// </summary>
    public virtual void ChangeChildColor()
    {
        if ( m_Sprite != null)
        {
            // Only children made by SetNumber are in this list, and each of them has a UISprite.
            foreach ( GameObject  goNum in m_objCurNums)
            {
                UISprite sprite = goNum.GetComponent<UISprite>();
                sprite.color = m_Sprite.color;
            }
        }
        
    }

    /// <summary>
    /// 设置数字.
    /// </summary>
    public virtual void SetNumber(int nNum, bool bForce)
    {
        // Without bForce, setting the value already shown does nothing.
        if (m_Value == nNum && !bForce )
            return;

        RemoveAllNumObject();

        if( m_SpriteNames.Count == 0 )
            RebuildSpriteList( bForce );

        m_Value = nNum;
        string strNum = nNum.ToString();
        // 数字位数.
        int nSize = strNum.Length;
        // 生成数字列表.
        List<int> lstNumber = new List<int>();
		for (int i = 0; i < nSize; ++i)
		{
			int nValue = System.Convert.ToInt32(strNum[i].ToString());
            lstNumber.Add(nValue);
		}
        float fTotalWidth =0f ;
        float fCurX = 0f;
        for (int i = 0; i < lstNumber.Count; ++i)
        {
            int nNumValue = lstNumber[i];

            GameObject newNumObj = new GameObject("Number");
            UISprite sprite = newNumObj.AddComponent<UISprite>();
            newNumObj.transform.parent = this.transform;
            newNumObj.transform.localPosition = Vector3.zero;
            newNumObj.layer = this.gameObject.layer;
            sprite.atlas = m_Sprite.atlas;
            sprite.spriteName = m_SpriteNames[nNumValue];
            sprite.depth = m_Sprite.depth + 1;
            sprite.width = m_Sprite.width;
            sprite.height = m_Sprite.height;
            // 设置位置.
            newNumObj.transform.localPosition = new Vector3(fCurX, 0f, 0f);
            newNumObj.transform.localScale = this.transform.localScale;
            m_objCurNums.Add(newNumObj);
            // Each digit advances the cursor by its width plus m_NumSpace.
            fCurX = fCurX + sprite.width + m_NumSpace;
            newNumObj.SetActive(true);

            fTotalWidth = fTotalWidth + sprite.width + m_NumSpace;
        }

        // The template stays hidden once digits are drawn.
        m_Sprite.spriteName = string.Empty;
        m_Sprite.enabled = false;

        // The gap after the last digit is removed. For "123" with width 20 and space 2, the total
        // is 3×22−2=64.
        m_fTotalWidth = fTotalWidth- m_NumSpace;
    }

    /// <summary>
    /// 清理数字.
    /// </summary>
    private void RemoveAllNumObject()
    {
        for (int i = 0; i < m_objCurNums.Count; ++i)
        {
            GameObject objNum = m_objCurNums[i];
            // Destroy takes effect at the end of the frame, but the list is emptied at once.
            Destroy(objNum);
        }
        m_objCurNums.Clear();
    }
}
