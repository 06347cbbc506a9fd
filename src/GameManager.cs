using UnityEngine;

public class GameManager : MonoBehaviour {

    public static int _heart;
    public static UIManager _UIManager;
    public static CameraController _camera;
    public static BackgroundManager _background;

    /// <summary>
    /// Three hearts a level, so the first death leaves the two at which LevelManager shows its ad.
    /// </summary>
    void Awake () {
        _heart = 3;
        _UIManager = FindObjectOfType<UIManager> ();
        _camera = FindObjectOfType<CameraController> ();
        _background = FindObjectOfType<BackgroundManager> ();
    }
}
