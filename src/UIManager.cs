using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {

    public Text heartText;
    public GameObject gameOverPanel;

    public void SetHeart (int heart) {
        heartText.text = heart.ToString ();
    }

    /// <summary>
    /// Pauses the game; LevelManager.Awake sets the time scale back on the next load.
    /// </summary>
    public IEnumerator GameOver () {
        gameOverPanel.SetActive (true);
        Time.timeScale = 0f;
        yield break;
    }
}
