/*
 * Lets an enemy hurt the player while the player is inside its trigger. Entering and leaving the
 * trigger toggle playerInRange, and Update calls Attack once timeBetweenAttacks has passed while
 * both sides are alive. Each attack resets the timer and deals a random amount from dmgMin up to
 * but not including dmgMax, and deals nothing during the hero power-up.
 */
using UnityEngine;

public class EnemyAttack : MonoBehaviour {
	
	public int dmgMin;
	public int dmgMax;
	
	private int attackDamage;
	private Animator anim;
	private GameObject player;
	private PlayerHealth playerHealth;
	private EnemyHealth enemyHealth;
	private bool playerInRange;
	private float timer;

	void Awake ()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		playerHealth = player.GetComponent <PlayerHealth>();
		enemyHealth = GetComponent<EnemyHealth>();
		anim = GetComponent <Animator> ();
	}
	
	
	void OnTriggerEnter (Collider other)
	{

		if(other.gameObject == player)
		{
			playerInRange = true;
		}
	}
	
	void OnTriggerExit (Collider other)
	{
		if(other.gameObject == player)
		{
			playerInRange = false;
		}
	}
	
	public float timeBetweenAttacks = 0.5f;    


	void Update ()
	{

		// The timer keeps counting while the player is out of range, so the first hit after the
		// player enters can land at once.
		timer += Time.deltaTime;
		
		if(timer >= timeBetweenAttacks && playerInRange && enemyHealth.currentHealth > 0 && enemyHealth.isDead == false && playerHealth.isDead == false)
		{
			Attack ();
		}

		// Fires the PlayerDead trigger every frame once the player has died.
		if ( playerHealth.currentHealth <= 0 || playerHealth.isDead )
		{
			anim.SetTrigger("PlayerDead");
		}

	}


	void Attack ()
	{

		timer = 0f;

		if(playerHealth.currentHealth > 0 && !PowerUps.hero)
		{

			attackDamage = Random.Range(dmgMin,dmgMax);
			playerHealth.TakeDamage (attackDamage);

		}

	}
}
