/*
 * Eases the camera toward a target transform every frame; setMount changes the target.
 */
using UnityEngine;

public class MenuCamControl : MonoBehaviour
{
	public Transform currentMount;
	public float speedFactor = 0.1f;

	void Update()
	{
		// A fixed factor closes 10% of the remaining gap each frame, so a 10-unit gap becomes 9,
		// then 8.1. Because of this, the speed depends on the frame rate.
		transform.position = Vector3.Lerp (transform.position, currentMount.position, speedFactor);
		transform.rotation = Quaternion.Slerp (transform.rotation, currentMount.rotation, speedFactor);
	}

	public void setMount(Transform newMount)
	{
		currentMount = newMount;
	}
}
