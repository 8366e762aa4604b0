using UnityEngine;

public class Tomato : MonoBehaviour {

	private AudioSource audioSource;
	private Renderer rend;

	private void Awake () {
		audioSource = GetComponent<AudioSource>();
		rend = GetComponent<Renderer>();
	}

	private void OnTriggerEnter2D(Collider2D other) {
		// A tomato thrown by an enemy overlaps its thrower only if its spawn point lies inside
		// that enemy's collider.
		if (other.gameObject.CompareTag("Enemy")) {
			GameObject enemy = other.gameObject;
			enemy.GetComponent<EnemyScript>().TakeHitByTomato();
			// remove tomato
			SmashMe();
		} else if (other.gameObject.CompareTag("Background")) {
			// remove tomato that lands on nothing
			Destroy(this.gameObject);
		} else if (other.gameObject.CompareTag("Player")) {
			// remove tomato that hit the player (no damage)
			SmashMe();
		} 
	}

	/// <summary>
	/// Hidden instead of destroyed at once so the sound can finish; the collider stays active
	/// meanwhile.
	/// </summary>
	private void SmashMe() {
		// disable sprite
		rend.enabled = false;
		// play sound
		audioSource.Play();
		// destory after some seconds to let it play
		Destroy(this.gameObject, 0.5f);
	}
}
