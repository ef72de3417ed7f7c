/*
 * Stores itself in a static field and steers its NavMeshAgent toward target's current position
 * every frame.
 */
using UnityEngine;

public class ChaseTarget : MonoBehaviour {

	public GameObject target;
	public static ChaseTarget chasetargetScript;

	bool once;

	void Start () {
		chasetargetScript = this;
		once = false;
	}

	void Update () {
		GetComponent<UnityEngine.AI.NavMeshAgent> ().SetDestination (target.transform.position);
	}
}
