/*
 * Each physics step turns axis input into force on the body and a four-way AnimDirection for the
 * animator; each Fire1 press throws a tomato through ThrowTomato at the mouse point in world
 * space.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {
	
	// variables
	public float movementSpeed = 5f; // speed
	
	private Rigidbody2D rb2d;
	private Animator anim;
	private ThrowTomato throwTomatoScript;

	private void Start () {	
		rb2d = GetComponent<Rigidbody2D>();
		anim = GetComponent<Animator>();
		throwTomatoScript = GetComponent<ThrowTomato>();
	}
	
	private void Update () {	
		// left click to throw tomato
		if (Input.GetButtonDown("Fire1")) {
			Vector3 target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			throwTomatoScript.ThrowTomatoAtPosition(target);
		}
	}

	private void FixedUpdate () {	
		// get keyboard input
		float moveX = Input.GetAxis("Horizontal");
		float moveY = Input.GetAxis("Vertical");
		
		Vector2 movement = new Vector2(moveX, moveY);
		
		// update movement animation
		UpdateAnimation(movement);

		// update player position
		rb2d.AddForce(movement * movementSpeed);
	}
	
	int UpdateAnimation(Vector2 force) {
		int ad = -1;
		
		// if it moves
		if (force.magnitude >= Mathf.Epsilon) {
			// This is the angle from up in quarter turns, shifted into 0..4: up gives 2, right 3,
			// down 0 and left 1.
			float theta = (Mathf.Atan2(force.x, force.y) / (0.5f*Mathf.PI) + 2) % 4;
			// Rounding near 4 wraps to 0, which is down.
			ad = ((int)Mathf.Round(theta)) % 4;
		}
		anim.SetInteger("AnimDirection", ad);
		
		return ad;
	}

}
