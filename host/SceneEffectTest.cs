using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// EffectTest: 어느 씬 스크립트도 찾지 않는 컴포넌트들 (load EffectTest 로 연다)
	static void RegisterEffectTest()
	{
		Engine.RegisterScene("EffectTest", () =>
		{
			GameObject root = Obj("UI Root");

			// NEffectTest: Unity 애니(m_AniEffect, 자리표시), Spine 애니, 숫자 라벨 애니와 그 버튼들
			NEffectTest kTest = Add<NEffectTest>("EffectTest", root);
			SkeletonAnimation kSkel = Add<SkeletonAnimation>("SpineEffect", kTest.gameObject);
			kSkel.skeletonDataAsset.animations.Add(new Spine.Animation("animation", 2f));
			kTest.m_kSpineEffect = kSkel.gameObject.AddComponent<CSpineEffect>();
			kTest.m_LabelAni = Obj("LabelAni", kTest.gameObject).AddComponent<UILabel>().gameObject.AddComponent<CUILabelNumberAni>();
			foreach (string s in new[] { "Play", "Stop", "PlayUnityAni", "StopUnityAni", "PlaySpineAni", "StopSpineAni", "PopupTestStart" })
				Button("Btn" + s, kTest.gameObject, kTest, "OnBnClicked_" + s);

			// 숫자 폰트: 아틀라스의 num_0..num_9 스프라이트를 자리수로 쓴다
			UIAtlas kAtlas = Add<UIAtlas>("NumAtlas", root);
			for (int i = 0; i < 10; i++)
				kAtlas.spriteList.Add(new UISpriteData { name = "num_" + i });
			UISprite sprFont = Add<UISprite>("NumFont", root);
			sprFont.atlas = kAtlas;
			CUINumFont kFont = sprFont.gameObject.AddComponent<CUINumFont>();
			kFont.m_Sprite = sprFont;
			kFont.m_Prefix = "num_";
			UISprite sprFontAni = Add<UISprite>("NumFontAni", root);
			sprFontAni.atlas = kAtlas;
			CUINumFontAni kFontAni = sprFontAni.gameObject.AddComponent<CUINumFontAni>();
			kFontAni.m_Sprite = sprFontAni;
			kFontAni.m_Prefix = "num_";
			// 애니가 돌고 있는 동안만 보인다: 반복 클립이 자동 재생된다
			kFontAni.m_Animation = Add<Animation>("Ani", kFontAni.gameObject);
			kFontAni.m_Animation.wrapMode = WrapMode.Loop;
			kFontAni.m_Animation.Play();

			Add<ScBackControl>("BackControl", root);
			Add<UIViewport>("ViewportCamera", root);
			Add<CShakeBg>("ShakeBg", root);
		});
	}
}
