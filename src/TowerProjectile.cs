/*
 * Explodes the projectile once it falls to the height of the GameManager's shamanLimit object,
 * leaving two or three fire effects and detaching its trail.
 */
using UnityEngine;

public class TowerProjectile : MonoBehaviour {

	private Transform tr;
	private float ground;
    [SerializeField]
    private GameObject firePrefab;

	void Start() {
		tr = transform;
		ground = GameManager._singleton.shamanLimit.transform.position.y;
	}

	void LateUpdate() {
		if (tr.position.y <= ground)
			Explode();
	}

	void Explode() {
        // Random.Range with int bounds excludes the maximum, which gives 2 or 3 fires placed one
        // unit apart to the right.
        int itemsToCreate = Random.Range(2, 4);
        for (int i = 0 ; i < itemsToCreate; i++) {
            GameObject g = Instantiate(firePrefab);
            g.transform.position = transform.position - i * Vector3.left + Vector3.up * Random.value * 0.3f;
            g.GetComponent<Animator>().Play("FireAnim", -1, Random.value);
        }

        var t = tr.GetChild(0);
        t.parent = null;
        t.GetComponent<TrailRenderer>().time = 0.25f;
        Destroy(gameObject);
    }

}
