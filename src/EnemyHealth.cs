/*
 * Tracks an enemy's health. TakeDamage and TakeDamageBall subtract health, play the hurt sound and
 * call Death at zero; TakeDamage also spawns a floating damage or critical number and hit
 * particles. The Regen coroutine started in Start restores health after a pause. Update raises
 * both maximum and current health by 20 every 30 seconds and sinks the body after StartSinking.
 * StartSinking adds to the score, lowers EnemyManager.spawnMax and destroys the object two seconds
 * later.
 */
using UnityEngine;
using System.Collections;

public class EnemyHealth : MonoBehaviour {
	
	public int startingHealth = 100;
	public int currentHealth;
	public float sinkSpeed = 2.5f;
	public int scoreValue = 10;
	public AudioClip deathClip;
	public GameObject critParent;
	public GameObject critText;
	public GameObject dmgParent;
	public GameObject dmgTxt;
	public bool isDead;
	public GameObject regenEffect;

	private ParticleSystem regenPart;
	private Vector3 dmgSpawnPosition;
	private GameObject player;
	private PlayerHealth playerHealth;
	private Animator anim;
	private AudioSource enemyAudio;
	private ParticleSystem hitParticles;
	private CapsuleCollider capsuleCollider;
	private bool isSinking;
	/// <summary>
	/// Interval in seconds for the +20 health growth, set to 30 in Awake; incHealth counts up
	/// toward it.
	/// </summary>
	private float timer;
	private float incHealth;
	/// <summary>
	/// These flags pass state from TakeDamage to Regen. A hit sets damage and stops regen, and
	/// Regen clears damage and allows regen again after two seconds.
	/// </summary>
	private bool damage;
	private bool regen;

	void Awake()
	{
		
		anim = GetComponent <Animator> ();
		regenPart = regenEffect.GetComponent<ParticleSystem> ();
		enemyAudio = GetComponent <AudioSource> ();
	
		hitParticles = GetComponentInChildren <ParticleSystem> ();
		capsuleCollider = GetComponent <CapsuleCollider> ();
		player = GameObject.FindWithTag ("Player");
		playerHealth = player.GetComponent <PlayerHealth>();

		currentHealth = startingHealth;
		timer = 30;

		if (SoundRefs.muted == "true")
		{
			enemyAudio.volume = 0;		
		}
		
		if (SoundRefs.masterVolume <= 0)
		{
			enemyAudio.volume = 0;		
		}
		
		if (SoundRefs.soundVolume <= 0)
		{
			enemyAudio.volume = 0;		
		}
		
		if ( SoundRefs.muted == "false" && SoundRefs.masterVolume > 0 && SoundRefs.soundVolume > 0 )
		{
			enemyAudio.volume = SoundRefs.masterVolume + SoundRefs.soundVolume;
		}
	}


	void Start()
	{
		regen = true;
		damage = false;
		StartCoroutine (Regen ());
	}



	void Update ()
	{
		incHealth += Time.deltaTime;

		if (SoundRefs.muted == "true")
		{
			enemyAudio.volume = 0;		
		}
		
		if (SoundRefs.masterVolume <= 0)
		{
			enemyAudio.volume = 0;		
		}
		
		if (SoundRefs.soundVolume <= 0)
		{
			enemyAudio.volume = 0;		
		}
		
		if ( SoundRefs.muted == "false" && SoundRefs.masterVolume > 0 && SoundRefs.soundVolume > 0 )
		{
			enemyAudio.volume = SoundRefs.masterVolume + SoundRefs.soundVolume;
		}

		if(isSinking)
		{
			transform.Translate (-Vector3.up * sinkSpeed * Time.deltaTime);
		}

		// Example: after 30 seconds, 100/100 becomes 120/120 and 60/100 becomes 80/120, so damage
		// already taken is kept.
		if ( incHealth > timer)
		{
			startingHealth = startingHealth + 20;
			currentHealth = currentHealth + 20;
			incHealth = 0;
		}

	}

	public void TakeDamage (int amount, Vector3 hitPoint)
	{

		if(isDead)
		{
			return;
		}

		enemyAudio.Play ();
		damage = true;
		regen = false;

		currentHealth -= amount;

		dmgSpawnPosition = this.gameObject.transform.position;
		dmgSpawnPosition.y = 1.5f;

		// Clearing the shared crit flag limits it to this one hit. The amount is written to the
		// text object before its parent is spawned 1.5 units up at the enemy's position.
		if ( PlayerShooting.crit )
		{
			PlayerShooting.crit = false;
			critText.GetComponent<TextMesh>().text = amount.ToString();
			Instantiate (critParent, dmgSpawnPosition, Quaternion.identity);
		}

		else
		{
			dmgTxt.GetComponent<TextMesh>().text = amount.ToString();
			Instantiate (dmgParent, dmgSpawnPosition, Quaternion.identity);
		}

		hitParticles.transform.position = hitPoint;
		hitParticles.Play();

		if(currentHealth <= 0)
		{
			Death ();
			// Only a kill through TakeDamage on a Special-tagged enemy calls
			// playerHealth.SpecialAdd; TakeDamageBall does not.
			if ( tag == "Special")
				playerHealth.SpecialAdd();
		}
	}

	public void TakeDamageBall (int amount)
	{
		
		if(isDead)
		{
			return;
		}
		
		enemyAudio.Play ();
		currentHealth -= amount;
		
		if(currentHealth <= 0)
		{
			Death ();
		}
	}


	IEnumerator Regen()
	{

		while ( true)
		{

			// Waits two seconds after a hit, then allows regeneration again. Hits during this wait
			// do not extend it, because both flags are reset at the end regardless.
			if (damage && isDead == false)
			{	
				for (int i = 0; i < 2; i++ )
				{
					yield return new WaitForSeconds(1);
				}
				regen = true;
				damage = false;
			}

			if (currentHealth < startingHealth && regen == true && !isDead )
			{
				// Each run idles six seconds (i 0 to 5), then adds 1 health per second until
				// startingHealth is reached. For example, 90/100 is full 16 seconds after the run
				// starts. Once regen turns false, the remaining iterations finish without waiting.
				for (int i = 0; i < 100 ; i++ )
				{
					if ( i <= 5 && regen == true && !isDead)
					{
						yield return new WaitForSeconds(1);
					}
					if ( i > 5 && regen == true && !isDead)
					{
						yield return new WaitForSeconds(1);
						currentHealth = currentHealth + 1;
						regenPart.Play();
					}
					if (currentHealth >= startingHealth && regen == true && !isDead)
					{
						currentHealth = startingHealth;
						regen = false;
						break;
					}
				}
			}
			// Yields one frame per pass, so the endless loop never spins without waiting.
			yield return null;
		}
	}



	/// <summary>
	/// Marks the enemy dead, makes its collider a trigger and plays the Dead animation and death
	/// clip. The object stays in the scene until StartSinking runs.
	/// </summary>
	public void Death ()
	{
		isDead = true;
		capsuleCollider.isTrigger = true;
		anim.SetTrigger ("Dead");
		enemyAudio.clip = deathClip;
		enemyAudio.Play ();
	}

	public void StartSinking ()
	{
		// The agent and physics are switched off so that the Translate in Update can lower the
		// body unopposed.
		GetComponent <NavMeshAgent> ().enabled = false;
		GetComponent <Rigidbody> ().isKinematic = true;
		isSinking = true;
		ScoreManager.score += scoreValue;
		EnemyManager.spawnMax -= 1;
		Destroy (gameObject, 2f);
	}
}
