/*
 * Awake stores the instance statically, so other code can reach its stop flag and limit object.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public static GameManager _singleton;
	public bool stop;
	public GameObject shamanLimit;

	void Awake() {
		_singleton = this;
	}

}
