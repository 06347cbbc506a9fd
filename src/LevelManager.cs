/*
 * Handles player death and respawn: KillPlayerCo takes a heart, kills the player and stops camera
 * following, then after two seconds respawns at currentCheckPoint or starts game over. Awake must
 * run first, since it finds the player and sets Instance, which SpawnPlayer reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelManager : MonoBehaviour {

	CharacterBehavior _player;
    public Vector3 currentCheckPoint;
    public static LevelManager Instance { get; private set; }

	public virtual void Awake () {
		// Throws if no object is tagged "Player".
		_player = GameObject.FindGameObjectWithTag ("Player").GetComponent<CharacterBehavior> ();
        Instance = this;
        Application.targetFrameRate = 60;
        Time.timeScale = 1f;
	}

	void Start () {
		
	}

	void Update () {

	}

	public void KillPlayer()
	{
		StartCoroutine (KillPlayerCo ());
	}

	protected virtual IEnumerator KillPlayerCo ()
	{
		GameManager._heart--;
		GameManager._UIManager.SetHeart (GameManager._heart);
		_player.Kill ();
		GameManager._camera.FollowsPlayer = false;
		yield return new WaitForSeconds (2f);
        // Checked after the wait; dropping to exactly two hearts shows ads and still respawns
        // below.
        if (GameManager._heart == 2)
        {
            AdsControl.Instance.showAds();
        }
        if (GameManager._heart > 0)
        {
            SpawnPlayer();
        }
        else
        {
            StartCoroutine(GameManager._UIManager.GameOver());
        }
		
	}

	public void SpawnPlayer()
	{
        Debug.Log("ratio " );

        GameManager._camera.FollowsPlayer = true;
        AudioManager.Instance.mainMusic.mute = false;
        // Camera x is checkpoint x plus half the bounds width minus 2.4, e.g. 10 + 12/2 - 2.4 =
        // 13.6; y and z stay unchanged.
        GameManager._camera.JumpCamera (new Vector3 (Instance.currentCheckPoint.x + GameManager._camera.CameraBounds.size.x / 2f-2.4f, GameManager._camera.gameObject.transform.position.y, GameManager._camera.gameObject.transform.position.z));
        _player.RespawnAt (Instance.currentCheckPoint);
		_player.RevertToNormal ();
		GameManager._background.RevertBackground ();
	}

}
