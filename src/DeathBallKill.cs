/*
 * Kills the player on trigger contact unless the hero power-up is active or the player is already
 * dead.
 */
using UnityEngine;

public class DeathBallKill : MonoBehaviour {

	void OnTriggerEnter( Collider other)
	{

		if (other.tag == "Player" && !PowerUps.hero && !PlayerHealth.dead)
		{
			other.gameObject.GetComponent<PlayerHealth>().Death();
		}

	}
}
