/*
 * Pushes this object's rigidbody forward with a force of 100 on every collision.
 */
using UnityEngine;

public class BallReactions : MonoBehaviour {

		void OnCollisionEnter( Collision other){
		rigidbody.AddForce(Vector3.forward * 100);

	}
}
