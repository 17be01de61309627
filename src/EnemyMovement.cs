/*
 * Steers the enemy's NavMeshAgent toward the player every frame while both are alive, and switches
 * the agent off once either has died. A SpeedEnemy-tagged enemy plays its animations at double
 * speed.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour {
	
	private Transform player;
	private PlayerHealth playerHealth;
	private EnemyHealth enemyHealth;
	private NavMeshAgent nav;
	private Animator anim;

	
	void Awake ()
	{
		player = GameObject.FindGameObjectWithTag("Player").transform;
		playerHealth = player.GetComponent <PlayerHealth> ();
		enemyHealth = GetComponent<EnemyHealth>();
		nav = GetComponent <NavMeshAgent> ();
		anim = GetComponent <Animator> ();
	}


	void Start () {
	
	}
	
	void Update ()
	{
		if ( this.gameObject.tag == "SpeedEnemy")
		{
			anim.speed = 2;
		}

		if(enemyHealth.currentHealth > 0 && playerHealth.currentHealth > 0 && !playerHealth.isDead && !enemyHealth.isDead)
		{
			nav.SetDestination (player.position);
		}
		else
		{
			// Disabling the agent stops any path it was following.
			nav.enabled = false;
		}
	}
	
}
