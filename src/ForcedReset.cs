/*
 * Each frame, pressing the "ResetObject" cross-platform button reloads, by name, the first of the
 * currently loaded scenes; a GUITexture must be on the same object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;


[RequireComponent(typeof(GUITexture))]
public class ForcedReset : MonoBehaviour
{
    void Update() 
    {
        if (CrossPlatformInputManager.GetButtonDown("ResetObject")) 
        {
            SceneManager.LoadScene(SceneManager.GetSceneAt(0).name);
        }
    }
}
