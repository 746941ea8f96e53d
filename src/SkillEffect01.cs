/*
 * Moves a skill projectile sideways every frame and can also spin it. When it touches an
 * Enemy-tagged collider, it sends that object a message carrying the hero's attack times
 * skillHurt.
 */
using UnityEngine;

public class SkillEffect01 : MonoBehaviour {
	
	public float speed = 4;
    public bool isRotate = false;
	//数字代表要乘英雄攻击力几倍
	public int skillHurt = 2;

	public bool isRight = true;
	public bool isMove = true;

	Transform trans;

	// Use this for initialization
	void Start () {
		trans=transform;
	}
	
	// Update is called once per frame
	void Update () {
        if(isMove)
        {
            if (isRight)
            {
                trans.Translate(Vector3.right * Time.deltaTime * speed);
            }
            else
            {
                trans.Translate(Vector3.left * Time.deltaTime * speed);
            }
        }
        if (isRotate)
        {
            // The spin is 900 degrees per second around z, so a 0.02 s frame adds 18 degrees.
            trans.localEulerAngles += new Vector3(0,0,900)* Time.deltaTime;
        }
        
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.tag==Tags.Enemy)
		{
			// The value sent is exAtk multiplied by skillHurt; for example, 50 × 2 = 100.
			col.gameObject.SendMessage(ba.Ba(),Hero2D.instance.hero2Dvar.exAtk*skillHurt);
		}
	}
}
