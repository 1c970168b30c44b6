/*
 * Drives a button that switches either sound effects or music on and off, chosen by activeSound,
 * keeping two sprites and the sound manager in step. Start reads the saved setting from
 * PlayerPrefs, where a missing key counts as on, and applies it; each click flips the active flag
 * and applies the new state.
 */
using UnityEngine;

public class ToggleButton : MonoBehaviour {
	public GameObject enabledSprite;
	public GameObject disabledSprite;
	public bool activeSound = true;
	bool active = true;

	void Start ()
	{
		bool soundEnabled = PlayerPrefs.GetInt("FX", 1) == 1;
		bool musicEnabled = PlayerPrefs.GetInt("Music", 1) == 1;
		// active mirrors whichever setting this button controls, so the first click flips away
		// from the saved state.
		active = activeSound ? soundEnabled : musicEnabled;

		if (activeSound) {
			if (soundEnabled) {
				enabledSprite.SetActive(true);
				disabledSprite.SetActive (false);
				SoundManagerCS.Instance.toggleSoundEnabled (true);
			} else {
				enabledSprite.SetActive(false);
				disabledSprite.SetActive (true);
				SoundManagerCS.Instance.toggleSoundEnabled (false);
			}
		} else {
			if (musicEnabled) {
				enabledSprite.SetActive(true);
				disabledSprite.SetActive (false);
				SoundManagerCS.Instance.toggleMusicEnabled (true);
			} else {
				enabledSprite.SetActive(false);
				disabledSprite.SetActive (true);
				SoundManagerCS.Instance.toggleMusicEnabled (false);
			}
		}
	}

	void OnClick ()
	{
		// Each branch shows exactly one sprite: enabledSprite when active is true, disabledSprite
		// otherwise.
		if (activeSound) {
			active = !active;
			if (!active) {
			enabledSprite.SetActive(active);
			disabledSprite.SetActive (!active);
			SoundManagerCS.Instance.toggleSoundEnabled (false);
			} else {
			enabledSprite.SetActive(active);
			disabledSprite.SetActive (!active);
			SoundManagerCS.Instance.toggleSoundEnabled (true);
			}
		}
		else {
			active = !active;
			if (!active) {
				enabledSprite.SetActive(active);
				disabledSprite.SetActive (!active);
				SoundManagerCS.Instance.toggleMusicEnabled (false);
			} else {
				enabledSprite.SetActive(active);
				disabledSprite.SetActive (!active);
				SoundManagerCS.Instance.toggleMusicEnabled (true);
			}
		}
	}
}
