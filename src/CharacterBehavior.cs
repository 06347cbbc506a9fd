using UnityEngine;

public class CharacterBehavior : MonoBehaviour {

    /// <summary>
    /// Mutes the music until LevelManager.SpawnPlayer unmutes it.
    /// </summary>
    public void Kill () {
        AudioManager.Instance.mainMusic.mute = true;
        gameObject.SetActive (false);
    }

    public void RespawnAt (Vector3 position) {
        transform.position = position;
        gameObject.SetActive (true);
    }

    /// <summary>
    /// Back to normal size from a power-up's.
    /// </summary>
    public void RevertToNormal () {
        transform.localScale = Vector3.one;
    }
}
