/*
 * Adds 0.1 to the NavMeshAgent's speed every 10 seconds, so a speed of 3 reaches 3.5 after 50
 * seconds.
 */
using UnityEngine;

public class EnemySpeed : MonoBehaviour {

	private float moveTime;
	private NavMeshAgent navMesh;
	private float timer;


	void Awake () {
	
		navMesh = GetComponent<NavMeshAgent>();
		timer = 10;

	
	}


	void Update ()
	{
		moveTime += Time.deltaTime;

		if (moveTime > timer)
		{
			navMesh.speed = navMesh.speed + .1f;
			moveTime = 0;
		}

	}
}
