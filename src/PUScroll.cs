using UnityEngine;

/// <summary>
/// Makes a pickup rise steadily and keeps its animation at normal speed in slow motion.
/// </summary>
public class PUScroll : MonoBehaviour
{
    Vector3 scroll;
    Animator anim;

    void Start()
    {
        anim = gameObject.GetComponentInChildren<Animator>();

        scroll = (gameObject.transform.position);
        // Starts at a fixed height of 1.2, whatever the object's own height.
        scroll.y = 1.2f;
    }
	
	void Update ()
    {
        // Dividing by timeScale cancels slow motion; while paused (timeScale 0) the speed is kept.
        if (Time.timeScale > 0f)
            anim.speed = (1f / Time.timeScale);
        // Rises 0.01 per frame, so speed depends on frame rate, not time.
        scroll.y = (scroll.y + 0.01f);
        gameObject.transform.position = scroll;
	}
}
