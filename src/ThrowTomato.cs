using UnityEngine;

public class ThrowTomato : MonoBehaviour {

	public GameObject tomatoObject;
	public float tomatoLaunchSpeed = 4.0f;
	private float X_GAP = 0.2f; // offset for the tomatoes to be launched from the front

	private void Start () {
	}

	public void ThrowTomatoAtPosition(Vector3 position) {
		// calc throw direction first
		float directionXComponent = position.x - transform.position.x;
		float directionYComponent = position.y - transform.position.y;
		Vector2 throwDirection = new Vector2(directionXComponent, directionYComponent); 

		// next calc tomato position by moving frontwards
		Vector2 tomatoPosition = transform.position;
		// A target straight above or below (x difference 0) offsets to the left.
		if (directionXComponent > 0) {
			tomatoPosition.x += X_GAP; // tomato to the right side
		} else {
			tomatoPosition.x -= X_GAP; // tomato to the left side
		}

		// instantiate and shoot tomato from tomatoPosition towards throwDirection
		GameObject tomato = Instantiate (tomatoObject, tomatoPosition, Quaternion.identity);
		Rigidbody2D tomatoRb2d = tomato.GetComponent<Rigidbody2D>();
		// Normalised so speed is tomatoLaunchSpeed whatever the distance; a target at the
		// thrower's own position gives a zero vector and the tomato does not move.
		tomatoRb2d.velocity = throwDirection.normalized * tomatoLaunchSpeed;
		// Lifetime cap so missed tomatoes never pile up.
		Destroy(tomato, 2f); // destory after 2 seconds
	}
}
