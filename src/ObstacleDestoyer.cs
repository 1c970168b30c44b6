/*
 * BlowUp spawns the optional Particle DeltaY units above this object, removes that effect after
 * five seconds, and destroys this object at once.
 */
using System;
using UnityEngine;

public class ObstacleDestoyer : MonoBehaviour
{
	public void BlowUp()
	{
		if (this.Particle)
		{
			UnityEngine.Object particle = UnityEngine.Object.Instantiate(this.Particle, base.transform.position + Vector3.up * this.DeltaY, base.transform.rotation);
			UnityEngine.Object.Destroy(particle, 5f);
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public GameObject Particle;

	public float DeltaY = 1f;
}
