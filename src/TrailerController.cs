/*
 * Deactivates every entry of Tracks, then activates random ones: one in Start, and one or two in
 * OnEnable because the two picks may match.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrailerController : MonoBehaviour {

    public List<GameObject> Tracks;

	// Use this for initialization
	void Start () {
	    foreach(GameObject track in Tracks)
        {
            track.SetActive(false);
        }

        // Unity calls OnEnable before Start on first activation, so Start's reset leaves exactly
        // one track active at first. An empty Tracks list throws when indexed.
        int Total = Tracks.Count;
        int index = Random.Range(0, Total);
        Tracks[index].SetActive(true);
	}

    void OnEnable()
    {
        foreach (GameObject track in Tracks)
        {
            track.SetActive(false);
        }

        int Total = Tracks.Count;
        int index = Random.Range(0, Total);
        int index2 = Random.Range(0, Total);
        Tracks[index].SetActive(true);
        Tracks[index2].SetActive(true);
    }

	
}
