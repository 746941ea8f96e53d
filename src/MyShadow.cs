using UnityEngine;

public class MyShadow : MonoBehaviour {

	Transform target;
	Transform mtransform;
	Vector3 startPos;

	// Use this for initialization
	void Start () {
	    mtransform=transform;
		startPos=mtransform.position;
	}
	
	// Update is called once per frame
	void Update () {
		// Follows the target on x only. y and z stay where the shadow started. SetTarget must run
		// before the first Update.
		mtransform.localPosition=new Vector3(target.position.x,startPos.y,startPos.z);
	}

	public void SetTarget(Transform t)
	{
		target=t;
	}
}
