using UnityEngine;

public class CameraFollow : MonoBehaviour {

	/// <summary>
	/// Must be assigned before Start, which reads its position.
	/// </summary>
	public Transform target;            // The position that that camera will be following.
	public float smoothing = 5f;        // The speed with which the camera will be following.
	
	Vector3 offset;                     // The initial offset from the target.
	
	/// <summary>
	/// The offset is fixed from the scene layout, so the camera keeps the same framing relative to
	/// the target.
	/// </summary>
	void Start ()
	{
		// Calculate the initial offset.
		offset = transform.position - target.position;
	}
	
	/// <summary>
	/// Lerping by smoothing times delta time closes about 5 times the frame time of the gap per
	/// step, e.g. 0.1 at 0.02 s.
	/// </summary>
	void FixedUpdate ()
	{
		// Create a postion the camera is aiming for based on the offset from the target.
		Vector3 targetCamPos = target.position + offset;
		
		// Smoothly interpolate between the camera's current position and it's target position.
		transform.position = Vector3.Lerp (transform.position, targetCamPos, smoothing * Time.deltaTime);
	}
}
