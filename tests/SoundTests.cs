/*
 * Drives the sound manager through setting scene music, stopping, switching tracks and restarting
 * it, then plays two effects, checking whether the looping music source plays and what the saved
 * music and effect flags hold after each step.
 */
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
		// Each run gets its own uniquely named settings file under the temp directory.
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "sound-" + Guid.NewGuid().ToString("N") + ".txt"));
		if (!CSingletonObj<CAssMgr>.Inst.IsInstalled)
			CSingletonObj<CAssMgr>.Inst.Initialize();
		CSoundMgr sound = CSingleton<CSoundMgr>.Inst;
		CLocalSave save = CSingleton<CLocalSave>.Inst;
		save.Load();
		save.SFX = 0;
		sound.SetBGM((int)CSoundMgr.EBGMID.BGM_03_INGAME);
		// The music source is the one that loops.
		AudioSource music = Array.Find(sound.gameObject.GetComponents<AudioSource>(), source => source.loop);
		Assert.True(music.isPlaying);
		Assert.Equal(CSingletonObj<CAssMgr>.Inst.GetAssSound(3).m_name, music.clip.name);

		sound.StopBGM();
		Assert.False(music.isPlaying);
		// Stopping saves the music flag as 1, and playing again sets it back to 0.
		Assert.Equal(1, save.BGM);
		sound.SetBGM((int)CSoundMgr.EBGMID.SE_TITLE);
		Assert.False(music.isPlaying);
		sound.PlayBGM();
		Assert.True(music.isPlaying);
		Assert.Equal(0, save.BGM);

		int playing = Playing(sound);
		sound.SetSFX((int)ESFX.BUTTON_002);
		Assert.Equal(playing + 1, Playing(sound));
		save.SFX = 1;
		sound.SetSFX((int)ESFX.BUTTON_002);
		// With the effect flag at 1, the count stays the same, so no new effect starts.
		Assert.Equal(playing + 1, Playing(sound));
	}

	static int Playing(CSoundMgr sound)
	{
		// Null slots in the source array are skipped.
		return Array.FindAll(sound.m_AudioSource, source => source != null && source.isPlaying).Length;
	}
}
