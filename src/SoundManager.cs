using UnityEngine;

// The game's music and sound effects, switched on and off in the settings (kept in PlayerPrefs).
// There is no audio device: what would be heard is kept here, the music playing and the last sound effect.
public class SoundManager : SingletonData<SoundManager>
{
	public static string music { get; private set; }
	public static float musicVolume { get; private set; }
	public static bool musicPaused { get; private set; }
	public static string lastSFX { get; private set; }

	public void configAll()
	{
		configMusic();
		configSFX();
	}

	public string getFileName(string soundId)
	{
		return "Sound/" + soundId + ".mp3";
	}

	public static bool getMusicSwitchSetting()
	{
		return PlayerPrefs.GetInt("MusicSwitch", 1) == 1;
	}

	public static void setMusicSwitchSetting(bool on)
	{
		PlayerPrefs.SetInt("MusicSwitch", on ? 1 : 0);
		PlayerPrefsUtils.Save();
	}

	public static bool getSFXSwitchSetting()
	{
		return PlayerPrefs.GetInt("SFXSwitch", 1) == 1;
	}

	public static void setSFXSwitchSetting(bool on)
	{
		PlayerPrefs.SetInt("SFXSwitch", on ? 1 : 0);
		PlayerPrefsUtils.Save();
	}

	public static float getMusicVolumeSetting()
	{
		return PlayerPrefs.GetInt("MusicVolume", 100) / 100f;
	}

	public static void configMusic()
	{
		if (!getMusicSwitchSetting())
		{
			stopMusic();
		}
	}

	public static void configSFX()
	{
		if (!getSFXSwitchSetting())
		{
			lastSFX = null;
		}
	}

	public static void replayMusicAfterSetting(string musicId)
	{
		playMusic(musicId, 1, 0);
	}

	// The delay is for the audio clip to come in; here there is none to wait for.
	public static void playMusic(string musicId, float volume, float delay)
	{
		if (!getMusicSwitchSetting())
		{
			return;
		}
		music = musicId;
		musicPaused = false;
		setMusicVolume(volume * getMusicVolumeSetting());
	}

	public static void stopMusic()
	{
		music = null;
		musicPaused = false;
	}

	public static void pauseMusic()
	{
		musicPaused = music != null;
	}

	public static void resumeMusic()
	{
		musicPaused = false;
	}

	public static void setMusicVolume(float volume)
	{
		musicVolume = volume;
	}

	public static void playSFX(string sfxId, float volume)
	{
		if (getSFXSwitchSetting())
		{
			lastSFX = sfxId;
		}
	}

	public static void stopSFX(string sfxId)
	{
		if (lastSFX == sfxId)
		{
			lastSFX = null;
		}
	}
}
