using UnityEngine;
using System.Collections;

public class EnemyScript : MonoBehaviour {

	private bool playerInRange;
	private bool dead;
	private Renderer rend;
	private ThrowTomato throwTomatoScript;
	private Vector3 playerPosition;
	private Coroutine throwCoroutine;
	
	public float life = 1.0f;
	public float tomatoThrowWait = 0.5f; // wait before throwing another tomato
	private float tomatoHit = 0.2f; // scale of life damage per hit

	private void Start () {
		dead = false;
		rend = GetComponent<Renderer>();
		throwTomatoScript = GetComponent<ThrowTomato>();
	}
	
	private void Update () {
	}

	public void TakeHitByTomato() {
		life -= tomatoHit;
		// The hit that brings life down to tomatoHit or below counts as the death, so with 1.0
		// start and 0.2 per hit the fifth hit (life about 0) reports it: after four, float error
		// leaves life just above tomatoHit; dead keeps later hits from reporting again.
		if (life <= tomatoHit && !dead) {
			dead = true;
			TellGameControllerIamDead();
		}
		// Tint grows with damage taken: life 0.6 gives 40% red; below zero the lerp factor is
		// clamped to full red.
		rend.material.color = Color.Lerp(Color.white, Color.red, 1.0f - life);
	}

	// --------------- Trigger
	private void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.CompareTag("Player")) {
			playerInRange = true;
			playerPosition = other.gameObject.transform.position;
			// Stop any running loop before starting another so re-entering never leaves two throw
			// loops at once.
			if (throwCoroutine != null) {
				StopCoroutine(throwCoroutine);
			}
			throwCoroutine = StartCoroutine(ThrowTomatoAtPlayer());
		}
	}

	private void OnTriggerStay2D(Collider2D other) {
		if (other.gameObject.CompareTag("Player") && playerInRange) {
			playerPosition = other.gameObject.transform.position;
		}
	}

	private void OnTriggerExit2D(Collider2D other) {
		if (other.gameObject.CompareTag("Player")) {
			playerInRange = false;
			if (throwCoroutine != null) {
				StopCoroutine(throwCoroutine);
				throwCoroutine = null;
			}
		}
	}

	// throw tomato after some time
	private IEnumerator ThrowTomatoAtPlayer() {
		Debug.Log("Coroutine started");
		// The loop ends on exit or death; playerPosition is taken on entry and refreshed by
		// OnTriggerStay2D.
		while (playerInRange && !dead) {
			throwTomatoScript.ThrowTomatoAtPosition(playerPosition);
			yield return new WaitForSeconds(tomatoThrowWait);
		}
	}

	/// <summary>
	/// Requires exactly one object tagged GameController carrying GameControllerScript.
	/// </summary>
	private void TellGameControllerIamDead() {
		GameObject gameController = GameObject.FindWithTag("GameController");
		GameControllerScript gameControllerScript = gameController.GetComponent<GameControllerScript>();
		gameControllerScript.SoulRelievedMessage();
	}
}
