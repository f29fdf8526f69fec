using UnityEngine;
using UnityEngine.SceneManagement;

public class Restart : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.R))
		{
			// Reloading by name resets scene objects, but static Character.Instance keeps its
			// state.
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		}
	}
}
