using UnityEngine;

public class AudioManager : MonoBehaviour {

    public static AudioManager Instance { get; private set; }
    public AudioSource mainMusic;

    void Awake () {
        Instance = this;
    }

    /// <summary>
    /// Sets the global volume, so unmuting mainMusic brings no sound back while sound is off.
    /// </summary>
    public void OnSound () {
        AudioListener.volume = 1f;
    }

    public void OffSound () {
        AudioListener.volume = 0f;
    }
}
