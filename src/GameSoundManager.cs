/*
 * Static front for game audio that forwards to SoundManager and loads button clips through
 * FileUtils. handlerSpineEvent splits dot-separated Spine event names such as "sound.play.coin" or
 * "music.reduce" and turns them into SFX play or stop calls and music-volume changes. The
 * quick-buy clip is cached after its first successful load, while the plain button clip is loaded
 * again on every call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using Spine;

public sealed class GameSoundManager
{

    /// <summary>
    /// Stays null until a load succeeds, so a failed load is retried on the next call.
    /// </summary>
    private static AudioClip QuickBuyButtonAudioClip;

    public static void startConfigAll()
    {
        SingletonData<SoundManager>.Instance.configAll();
    }

    public static AudioClip loadButtonSFX()
    {
        string name = "ButtonClick";


        AudioClip clip = SingletonData<FileUtils>.Instance.LoadFromFile<AudioClip>(SingletonData<SoundManager>.Instance.getFileName(name));

        return clip;
    }
    public static AudioClip loadQuickBuyButtonSFX()
    {
        if(QuickBuyButtonAudioClip != null)
        {
            return QuickBuyButtonAudioClip;
        }

        string name = "QuickBuyButtonClick";

        QuickBuyButtonAudioClip = SingletonData<FileUtils>.Instance.LoadFromFile<AudioClip>(SingletonData<SoundManager>.Instance.getFileName(name));

        return QuickBuyButtonAudioClip;
    }

    /// <summary>
    /// "sound.play.coin" becomes playSFX("coin") and "sound.stop.coin" becomes stopSFX("coin");
    /// "music.reduce" and "music.recover" change the music volume, and other first words are
    /// ignored.
    /// </summary>
    public static void handlerSpineEvent(string eventName)
	{
		string[] commandList = eventName.Split('.');
		List<string> commandParm = new List<string>();
		foreach(var parm in commandList)
		{
			commandParm.Add(parm);
		}
		
		if(commandParm.Count > 0)
		{
			string firstCommand = ListConvert.stringValue(commandParm, 0);
			if(firstCommand != null)
			{
				string secooengCommand = ListConvert.stringValue(commandParm, 1);
				string thirdCommand = ListConvert.stringValue(commandParm, 2);
				
				if(firstCommand == "sound")
				{
					if(secooengCommand != null)
					{
						if(secooengCommand == "play")
						{
							playSFX(thirdCommand);
						}
						else if(secooengCommand == "stop")
						{
							stopSFX(thirdCommand);
						}
					}
				}
				else if(firstCommand == "music")
				{
					if(secooengCommand == "reduce")
					{
						reduceMusicVolume();
					}
					else if(secooengCommand == "recover")
					{
						recoverMusicVolume();
					}
				}
				
			}
		}
	}
	
	public static void playMusic(string audioId, float volume = 1, float delay = 0)
	{
		SoundManager.playMusic(audioId, volume, delay);
	}
	
	public static void playSFX(string sfxName, float volume = 1)
	{
        SoundManager.playSFX(sfxName, volume);
	}

	public static void stopSFX(string sfxName)
	{
        SoundManager.stopSFX(sfxName);
	}
	
	/// <summary>
	/// Uses 70% of the saved setting rather than the current volume, so 1.0 becomes 0.7 and
	/// repeated calls do not compound.
	/// </summary>
	public static void reduceMusicVolume()
	{
		float volume = SoundManager.getMusicVolumeSetting();
		setMusicVolume(volume * 0.7f);
	}
	
	/// <summary>
	/// Restores the music volume to the saved setting.
	/// </summary>
	public static void recoverMusicVolume()
	{
		float volume = SoundManager.getMusicVolumeSetting();
		setMusicVolume(volume);
	}
	
	public static void setMusicVolume(float volume)
	{
		SoundManager.setMusicVolume(volume);
	}


    public static void stopMusic()
    {
        SoundManager.stopMusic();
    }

    public static void pauseMusic()
    {
        SoundManager.pauseMusic();
    }

    public static void resumeMusic()
    {
        SoundManager.resumeMusic();
    }
}
