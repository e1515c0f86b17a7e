// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite), its atlas (UIAtlas, UISpriteData)
// and the project's sprite animation component UISpriteAniEx: they keep what they are told; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
	public float fillAmount = 1f;
}

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();
}

public class UISpriteData
{
	public string name = "Sprite";
}

public class UISpriteAniEx : MonoBehaviour
{
	public void Play() { }
}
