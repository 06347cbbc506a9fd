using UnityEngine;

public class CameraController : MonoBehaviour {

    public bool FollowsPlayer = true;
    /// <summary>
    /// size.x is the width of the view.
    /// </summary>
    public Bounds CameraBounds;
    Transform _player;

    void Start () {
        _player = GameObject.FindGameObjectWithTag ("Player").transform;
    }

    /// <summary>
    /// Keeps the player where LevelManager.SpawnPlayer's jump puts it, left of centre.
    /// </summary>
    void LateUpdate () {
        if (FollowsPlayer)
        {
            JumpCamera (new Vector3 (_player.position.x + CameraBounds.size.x / 2f - 2.4f, transform.position.y, transform.position.z));
        }
    }

    public void JumpCamera (Vector3 position) {
        transform.position = position;
    }
}
