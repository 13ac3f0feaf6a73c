/*
 * Scrolls a texture each frame by adding uvScrollVector times frame time to an offset and setting
 * it on the renderer's material.
 */
using UnityEngine;

public class UVAnimator : MonoBehaviour {
	public Vector2 uvScrollVector = new Vector2(0.0f, 0.0f);
	public string MaterialName = "_MainTex";

	private Vector2 _uvOffset = new Vector2(0.0f, 0.0f);
	
	void Update () {
		_uvOffset += (uvScrollVector * Time.deltaTime);
		GetComponent<Renderer>().material.SetTextureOffset (MaterialName, _uvOffset);
		
		// The offset wraps by 10, but only after it has been applied.
		if (_uvOffset.x > 10.0f) {
			_uvOffset.x -= 10.0f;
		}
		else if (_uvOffset.x < -10.0f) {
			_uvOffset.x += 10.0f;
		}
		
		if (_uvOffset.y > 10.0f) {
			_uvOffset.y -= 10.0f;
		}
		else if (_uvOffset.y < -10.0f) {
			_uvOffset.y += 10.0f;
		}
	}
}
