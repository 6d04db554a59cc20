/*
 * Registers itself as the static instance on Awake; playSFX starts true.
 */
using UnityEngine;

public class Music : MonoBehaviour {
    public static Music instance;
    public static bool playSFX = true;

    void Awake () {
        instance = this;
    }
}
