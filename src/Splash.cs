/*
 * Waits five seconds after the scene starts, then loads the scene at build index 1.
 */
using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour {
	// Use this for initialization
	void Start () 
    {
        StartCoroutine(OpenScene());
	}

    IEnumerator OpenScene()
    {
        yield return new WaitForSeconds(5);
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }
}
