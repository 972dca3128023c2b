/*
 * Destroys its own GameObject once the assigned Animation stops playing. It checks once per frame
 * from a coroutine started in Start.
 */
using UnityEngine;
using System.Collections;

public class SimpleEffect : MonoBehaviour {
    [SerializeField]
    private Animation targetAnimation;

    void Start() {
       StartCoroutine("WaitAnimationEnd");
    }

    IEnumerator WaitAnimationEnd() {
        while(targetAnimation.isPlaying) {
            // Yielding 0 waits one frame before checking again.
            yield return 0;
        }
        Destroy(gameObject);
    }
}
