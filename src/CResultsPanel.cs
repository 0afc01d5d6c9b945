/*
 * Writes a finished exercise's name, distance, time and accuracy into text fields, and returns to
 * the all-games scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CResultsPanel : MonoBehaviour {

    public CSceneLoader _sceneLoader;
    public Text _distance;
    public Text _time;
    public Text _accuracy;

    public Text _exerciceName;

    public void SetExerciceName(string name) {
          _exerciceName.text = name.Trim();
    }
    public void SetDistance(float distance) {
		// "0.##" keeps up to two decimals and drops trailing zeros, so 3.5 gives "3.5 mm" and 2
		// gives "2 mm".
		_distance.text = distance.ToString("0.##") + " mm";
	}
    public void SetTime(float time)
    {
        _time.text = time.ToString("0.##") + "''";
    }

    public void SetAccuracy(float accuracy)
    {
        _accuracy.text = accuracy.ToString("0.##") + " points";
    }
    
    public void BackToAllGames() {
        SceneManager.UnloadScene(SceneManager.GetActiveScene().name);
        _sceneLoader.LoadScene("AllGamesPanel");
    }
}
