/*
 * Pauses the game, shows a three-second countdown on a label, then resumes play.
 */
using UnityEngine;
using System.Collections;

public class Text_PauseCounter : MonoBehaviour {
	private static Text_PauseCounter _instance;
	[SerializeField] private UILabel countdown;
	
	void Start() {
		_instance = this;
	} // end Start()
	
	public static void Show(){
		// Show does nothing until Start has stored an instance.
		if(_instance) {
			_instance.StartCoroutine(_instance.ShowRoutine());
		}
	} // end Show()
	
	private IEnumerator ShowRoutine(){
		InGameScriptCS.Instance.Pause();
		countdown.gameObject.SetActive(true);
		
		// Shows 3, 2, 1 for one second each; the label is hidden and play resumes only after the
		// third wait.
		for(int countdownNumber = 3; countdownNumber > 0; --countdownNumber){
			countdown.text = countdownNumber.ToString();
			yield return new WaitForSeconds(1f);
		}
		
		countdown.gameObject.SetActive(false);
		InGameScriptCS.Instance.Resume();
	} // end ShowRoutine()
} // end class Text_PauseCounter
