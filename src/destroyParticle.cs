/*
 * Destroys its own GameObject once timer seconds pass after Start runs.
 */
using UnityEngine;

public class destroyParticle : MonoBehaviour {

    public float timer = 0.55f;

    System.Collections.IEnumerator Start() {
        yield return new WaitForSeconds(timer);
        Destroy(this.gameObject);
    }
}
