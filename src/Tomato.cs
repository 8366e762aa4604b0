using UnityEngine;

public class Tomato : MonoBehaviour {

	private AudioSource audioSource;
	private Renderer rend;

	private void Awake () {
		audioSource = GetComponent<AudioSource>();
		rend = GetComponent<Renderer>();
	}

	private void OnTriggerEnter2D(Collider2D other) {
		// Only an enemy's body counts, not its range trigger that a thrown tomato spawns inside.
		if (other.gameObject.CompareTag("Enemy") && !other.isTrigger) {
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
	/// Hidden instead of destroyed at once so the sound can finish; the collider is off
	/// meanwhile.
	/// </summary>
	private void SmashMe() {
		GetComponent<Collider2D>().enabled = false;
		// disable sprite
		rend.enabled = false;
		// play sound
		audioSource.Play();
		// destory after some seconds to let it play
		Destroy(this.gameObject, 0.5f);
	}
}
