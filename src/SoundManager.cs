/*
 * Publishes the most recently started instance as the static Instance and holds a game-over clip.
 */
using UnityEngine;



public class SoundManager : MonoBehaviour {

    public static SoundManager Instance;
    public AudioClip ClipGameOver;

	// Use this for initialization
	void Start () {
        Instance = this;
	}

    private void GameOver()
    {
        
    }
}
