/*
 * Waits five seconds after the splash scene starts, then loads the scene at build index 1.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour {

    #region Methods

    #region MonoBehaviour

    private void Start()
    {
        StartCoroutine(OpenScene());
    }

    #endregion

    #region Behaviour

    private System.Collections.IEnumerator OpenScene()
    {
        yield return new WaitForSeconds(5);
        // Index 1 is the scene's position in the build settings, not a name.
        SceneManager.LoadScene(1);
    }

    #endregion

    #endregion
}
