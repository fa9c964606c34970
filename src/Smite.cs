/*
 * Plays a sound for four seconds and spawns a row of five bolts below this object, then removes
 * itself after 0.2 seconds.
 */
using UnityEngine;

public class Smite : MonoBehaviour {

    public GameObject s_prefab, soundPre;

    void Start() {
        GameObject sound = Instantiate(soundPre);
        Destroy(sound, 4);
        for (int i = 0; i < 5; i++) {
            GameObject bolt = Instantiate(s_prefab);
            // i - 2 runs from -2 to 2, so the bolts are one unit apart and centred 3.4 units
            // below.
            bolt.transform.position = transform.position 
                + 3.4f * Vector3.down + (i - 2) * Vector3.right;
        }
        Destroy(gameObject, 0.2f);
    }
}
