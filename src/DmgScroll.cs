using UnityEngine;

/// <summary>
/// Moves a damage number upward each frame from a fixed height.
/// </summary>
public class DmgScroll : MonoBehaviour {

	private Vector3 scroll;
	private Animator anim;

	void Start () {

		anim = this.gameObject.GetComponentInChildren<Animator>();
		scroll = this.gameObject.transform.position;
		// Height starts at 1.8 regardless of where the object spawned.
		scroll.y = 1.8f;
	
	}
	
	void Update () {
		// Dividing by timeScale keeps the animation at normal pace when game time is slowed; while
		// paused (timeScale 0) the speed is kept.
		if (Time.timeScale > 0f)
			anim.speed = 1f / Time.timeScale;
	
		scroll.y += 0.05f;
		this.gameObject.transform.position = scroll;
	
	}
}
