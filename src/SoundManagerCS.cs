using UnityEngine;

/// <summary>
/// Plays the game's sounds and keeps sound effects and music on or off in the "FX" and "Music"
/// prefs, which ToggleButton reads. It sits on "SoundManager". No audio is played here: a sound
/// is logged while effects are on.
/// </summary>
public class SoundManagerCS : MonoBehaviour
{
	public enum MenuSounds
	{
		ButtonTap
	}

	public enum EnemySounds
	{
		Blood
	}

	public enum CharacterSounds
	{
		OhYeah,
		Slide
	}

	public static SoundManagerCS Instance;

	public bool SoundEnabled { get; private set; }

	public bool MusicEnabled { get; private set; }

	private void Awake()
	{
		SoundManagerCS.Instance = this;
		this.SoundEnabled = PlayerPrefs.GetInt("FX", 1) == 1;
		this.MusicEnabled = PlayerPrefs.GetInt("Music", 1) == 1;
	}

	public void playSound(MenuSounds sound)
	{
		this.Play(sound.ToString());
	}

	public void playSound(EnemySounds sound)
	{
		this.Play(sound.ToString());
	}

	public void playSound(CharacterSounds sound)
	{
		this.Play(sound.ToString());
	}

	public void toggleSoundEnabled(bool state)
	{
		this.SoundEnabled = state;
		PlayerPrefs.SetInt("FX", state ? 1 : 0);
		PlayerPrefs.Save();
	}

	public void toggleMusicEnabled(bool state)
	{
		this.MusicEnabled = state;
		PlayerPrefs.SetInt("Music", state ? 1 : 0);
		PlayerPrefs.Save();
	}

	private void Play(string sound)
	{
		if (this.SoundEnabled)
		{
			Debug.Log("Sound: " + sound);
		}
	}
}
