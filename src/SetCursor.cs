/*
 * Swaps the system cursor for the texture, with the hotspot at its top-left corner.
 */
using UnityEngine;

public class SetCursor : MonoBehaviour {
	
	public Texture2D texture;

	private void Start () {
		Cursor.SetCursor(texture, Vector2.zero, CursorMode.Auto);
	}
	
	private void Update () {	
	}
}
