/*
 * Resolves a ball's first meaningful trigger contact. Depending on what it touches and whether the
 * ball itself is tagged Base or Tennis, it kills or damages an enemy or the player, then disables
 * this component so later contacts are ignored.
 */
using UnityEngine;

public class BallSquash : MonoBehaviour {

	/// <summary>
	/// Reference to this same component; its enabled state works as the one-shot flag checked on
	/// each contact.
	/// </summary>
	BallSquash ballSquash;

	// Use this for initialization
	void Start () {
		ballSquash = this.gameObject.GetComponent<BallSquash>();
	
	}
	
	void OnTriggerEnter (Collider other){

		// The enabled check is what makes the ball act once, because Unity still delivers trigger
		// messages to a disabled component.
		if (ballSquash.enabled)
		{
			if (other.gameObject.tag == "Floor")
			{
				ballSquash.enabled = false;			
			}

			if (other.gameObject.tag == "Tennis")
			{
				ballSquash.enabled = false;			
			}

			if (other.gameObject.tag == "Base")
			{
				ballSquash.enabled = false;			
			}

			// A Base ball kills an Enemy outright and a Tennis ball deals 50 ball damage. A ball
			// with neither tag stays enabled.
			if (other.gameObject.tag == "Enemy")
			{
				if (gameObject.tag == "Base")
				{
					other.gameObject.GetComponent<EnemyHealth>().Death();
					ballSquash.enabled = false;
				}

				if (gameObject.tag == "Tennis")
				{
					other.gameObject.GetComponent<EnemyHealth>().TakeDamageBall(50);
					ballSquash.enabled = false;
				}
			}

			if (other.gameObject.tag == "Special")
			{
				if (gameObject.tag == "Base")
				{
					other.gameObject.GetComponent<EnemyHealth>().Death();
					ballSquash.enabled = false;
				}
				
				if (gameObject.tag == "Tennis")
				{
					other.gameObject.GetComponent<EnemyHealth>().TakeDamageBall(50);
					ballSquash.enabled = false;
				}
			}


			// Touching a SpeedEnemy uses up the ball without harming the enemy.
			if (other.gameObject.tag == "SpeedEnemy")
			{
				if (gameObject.tag == "Base")
				{
					ballSquash.enabled = false;
				}
				
				if (gameObject.tag == "Tennis")
				{
					ballSquash.enabled = false;
				}
			}


			// The player is hit only outside the hero power-up and while still alive. Otherwise
			// the ball stays enabled and can still hit something else.
			if (other.gameObject.tag == "Player" && !PowerUps.hero && !PlayerHealth.dead)
			{
				if (gameObject.tag == "Base")
				{
					other.gameObject.GetComponent<PlayerHealth>().Death();
					ballSquash.enabled = false;
				}
				
				if (gameObject.tag == "Tennis")
				{
					other.gameObject.GetComponent<PlayerHealth>().TakeDamage(50);
					ballSquash.enabled = false;
				}
			}

		}
	}
}
