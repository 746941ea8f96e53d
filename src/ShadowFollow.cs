using UnityEngine;

public class ShadowFollow : MonoBehaviour {

	public Transform target;
	Transform mtransform;
	// Use this for initialization
	void Start () {
	    mtransform=transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Places the shadow 0.1 to the right of the target, at the target's local height, but no
		// higher than -0.5.
		mtransform.localPosition=new Vector3(target.localPosition.x+0.1f,target.localPosition.y,0f);
		Vector3 pos=mtransform.position;
		if(pos.y>-0.5f)
		{
			mtransform.localPosition=new Vector2(mtransform.position.x,-0.5f);
		}
	}
}
