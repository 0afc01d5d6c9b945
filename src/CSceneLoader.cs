using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes by name.
/// </summary>
public class CSceneLoader : MonoBehaviour
{
    public void LoadScene(string _sceneName)
    {
        SceneManager.LoadScene(_sceneName);
    }//LoadScene()
}
