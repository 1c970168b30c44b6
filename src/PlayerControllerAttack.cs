using UnityEngine;

public partial class PlayerController
{
	/// <summary>
	/// Opens or extends the attack window, tells the receivers the attack is on and shows the
	/// particle: the mirror of what Update does when the window closes.
	/// </summary>
	public void Attack()
	{
		this.InAttack = true;
		GameObject[] attackReceiver = this.AttackReceiver;
		for (int i = 0; i < attackReceiver.Length; i++)
		{
			attackReceiver[i].SendMessage("SetAtack", true, SendMessageOptions.DontRequireReceiver);
		}
		this.AttackParticle.SetActive(true);
	}
}
