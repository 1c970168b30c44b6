/*
 * An empty component: the constructor, Start and Update do nothing.
 */
using UnityEngine;
public class CreastmasTreeManager:MonoBehaviour{
	public CreastmasTreeManager (){}


	void Start(){
	}
	void Update(){

	}

}
