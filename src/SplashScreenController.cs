/*
 * Waits delay seconds after Start, then loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class SplashScreenController : MonoBehaviour {
	
	public float delay = 4f;

	private void Start () {
		StartCoroutine(NextScene());
	}
	
	IEnumerator NextScene() {
		yield return new WaitForSeconds(delay);
		SceneManager.LoadScene(1);
	}
}
