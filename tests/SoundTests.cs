using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Music and effects through CSoundMgr, with the mute settings that COptionUI saves.</summary>
public class SoundTests
{
	[Fact]
	public void MusicFollowsTheSceneAndTheMuteSettingsHoldForMusicAndEffects()
	{
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "sound-" + Guid.NewGuid().ToString("N") + ".txt"));
		if (!CSingletonObj<CAssMgr>.Inst.IsInstalled)
			CSingletonObj<CAssMgr>.Inst.Initialize();
		CSoundMgr sound = CSingleton<CSoundMgr>.Inst;
		CLocalSave save = CSingleton<CLocalSave>.Inst;
		save.Load();
		save.SFX = 0;
		sound.SetBGM((int)CSoundMgr.EBGMID.BGM_03_INGAME);
		AudioSource music = sound.GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.Equal(CSingletonObj<CAssMgr>.Inst.GetAssSound(3).m_name, music.clip.name);

		sound.StopBGM();
		Assert.False(music.isPlaying);
		Assert.Equal(1, save.BGM);
		sound.SetBGM((int)CSoundMgr.EBGMID.SE_TITLE);
		Assert.False(music.isPlaying);
		sound.PlayBGM();
		Assert.True(music.isPlaying);
		Assert.Equal(0, save.BGM);

		sound.SetSFX((int)ESFX.BUTTON_002);
		Assert.True(sound.m_AudioSource[0].isPlaying);
		save.SFX = 1;
		sound.m_AudioSource[0].Stop();
		sound.SetSFX((int)ESFX.BUTTON_002);
		Assert.False(sound.m_AudioSource[0].isPlaying);
		Assert.Null(sound.m_AudioSource[1]);
	}
}
