using UnityEngine;

public class Look_At : MonoBehaviour {
	public Transform target;
	public float speed = 3;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// On level 4 the object moves along local back instead of right. LookAt then keeps it
		// facing the target each frame.
		if(PlayerPrefs.GetInt("levelConditions")==4){
			transform.Translate(Vector3.back * speed * Time.deltaTime);
		}else{
			transform.Translate(Vector3.right * speed * Time.deltaTime);
		}
		transform.LookAt(target);
	}
}
