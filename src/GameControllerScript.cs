using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameControllerScript : MonoBehaviour {

	// variables
	public Text textSouls;
	public Text gameOverText;
	public Text storyText;
	public Text pressStartText;
	private int relievedSouls;
	private int totalEnemiesOnScene;	
	private string textSoulsPrefix = "Souls: "; // messages
	/// <summary>
	/// True while the intro story is shown; only the first Jump press ends it.
	/// </summary>
	private bool showingStory = true;

	private void Start () {
		relievedSouls = 0;		
		showingStory = true;

		// story text for game beginning
		storyText.enabled = true;
		pressStartText.enabled = true;
		// disable player control initially
		GameObject player = GameObject.FindWithTag("Player");
		player.GetComponent<PlayerControl>().enabled = false;
		// disable game over screen
		gameOverText.enabled = false;
		
		// update enemies count
		totalEnemiesOnScene = GameObject.FindGameObjectsWithTag("Enemy").Length;
	}
	
	private void Update () {
		if (Input.GetButtonDown("Jump") && showingStory) {
			showingStory = false;
			// disable text and enable player
			storyText.enabled = false;
			pressStartText.enabled = false;
			GameObject player = GameObject.FindWithTag("Player");
			player.GetComponent<PlayerControl>().enabled = true;
		}

		// check if game is done
		if (relievedSouls == totalEnemiesOnScene) {
			// disable player & enable game over screen
			GameObject player = GameObject.FindWithTag("Player");
			player.GetComponent<PlayerControl>().enabled = false;
			gameOverText.enabled = true;
		}
	}

	public void SoulRelievedMessage() {
		// Each enemy calls this at most once, guarded by its dead flag.
		relievedSouls += 1;
		textSouls.text = textSoulsPrefix + relievedSouls;
	}
	
}
