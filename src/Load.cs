/*
 * Waits three seconds after start, then loads the scene at build index 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Load : MonoBehaviour {
    void Start () {
        StartCoroutine(LoadNextScene());
    }

    IEnumerator LoadNextScene() {
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene(1);
    }
}
