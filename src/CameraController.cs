using UnityEngine;

/// <summary>
/// Scrolls only on x; y and z stay where the camera was placed.
/// </summary>
public class CameraController : MonoBehaviour
{
	

	private Vector2 velocity;

	//Camera follow settings
	public float smoothTimeX;
 
	//To store obj
	GameObject Player;
	float distance;

    // Start is called before the first frame update
    void Start()
    {
		//storing the obj with the name "PlayerController"
		Player = GameObject.Find("PlayerController");

		//distance between the camera and the player
		distance = transform.position.x - Player.transform.position.x;

    }

    void FixedUpdate()
    {
		// Aims for 70% of the starting offset, so the camera settles closer to the player than
		// where it started.
		float posX = Mathf.SmoothDamp(transform.position.x, Player.transform.position.x + distance*0.7f, ref velocity.x, smoothTimeX);

		//Set camera new position
		transform.position = new Vector3(posX, transform.position.y, transform.position.z);
    }
}
