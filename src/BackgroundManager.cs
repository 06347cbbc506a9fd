/*
 * Saves the renderer's sprite at Start and puts it back on RevertBackground, undoing any later
 * swap.
 */
using UnityEngine;

public class BackgroundManager : MonoBehaviour {

    Sprite _startSprite;

    void Start () {
        _startSprite = GetComponent<SpriteRenderer> ().sprite;
    }

    public void RevertBackground () {
        GetComponent<SpriteRenderer> ().sprite = _startSprite;
    }
}
