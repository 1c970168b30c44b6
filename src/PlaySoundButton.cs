/*
 * Plays the menu tap sound whenever this object receives OnClick.
 */
using UnityEngine;

public class PlaySoundButton : MonoBehaviour {
	
	void OnClick() {
		SoundManagerCS.Instance.playSound(SoundManagerCS.MenuSounds.ButtonTap);
	}
}
