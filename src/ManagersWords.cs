using UnityEngine;
using System.Collections.Generic;

public class ManagersWords : MonoBehaviour {

	/// <summary>
	/// Serializable so each letter's object and character can be set in the Inspector.
	/// </summary>
	[System.Serializable]
	public class Alphabit
	{
		public GameObject GO;
		public char character;
	}

	public string WordGame;

	[SerializeField]
	public List<Alphabit> ListLetters;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
