/*
 * Drives a boss's close attack and two skills frame by frame. Each OnAtk or OnSkill call plays a
 * sprite sequence through mAnimator and acts on the current sprite index. One-shot flags make each
 * effect fire once per use, and the last sprite ends the action.
 */
using UnityEngine;

public class PanZiAI2D : Boss {

	/// <summary>
	/// Set once a skill is chosen, so every frame of one use runs the same skill; FinishSkill
	/// clears it.
	/// </summary>
	private bool random=false;

	public enum SkillState
	{
		Skill1,Skill2
	};

	public SkillState skillIndex=SkillState.Skill1;

	public override void OnAtk()
	{
		base.OnAtk();
		mAnimator.Play(animaSprites.atkSprites, 10f);
		// The sound plays at sprite index 1, and playAudio stops later calls on that same sprite
		// from repeating it.
		if(mAnimator.spriteIndex==1)
		{
			if(!playAudio)
			{
				GameManager2D.PlaySound(atkAudio);
				playAudio=true;
			}
		}
		else if(mAnimator.spriteIndex==animaSprites.atkSprites.Length-1)
		{
			FinishCloseAtk();
		}
	}
	
	public override void OnSkill()
	{
		base.OnSkill();
		if(!random)
		{
			// Random.Range(0,2) returns 0 or 1, so each skill has an even chance.
			skillIndex=(Random.Range(0,2)==1)?SkillState.Skill1:SkillState.Skill2;
			random=true;
		}
		switch(skillIndex)
		{
		case SkillState.Skill1:Skill1();break;
		case SkillState.Skill2:Skill2();break;
		}
	}

	void Skill1()
	{
		Debug.Log(Lan.GetXml0087());
		mAnimator.Play(animaSprites.skill1Sprites, 10f);
		if(mAnimator.spriteIndex==1)
		{
		}
		else if(mAnimator.spriteIndex==3)
		{
			if(!move)
			{
				// The effect is rotated by attackDir and moves at twice movespeed; move keeps it
				// to one spawn per use.
				GameObject skill=Instantiate(skillPrefabs[0],attackPos.position,Quaternion.Euler(0f,0f,180f-attackDir));
				skill.GetComponent<BossEffect>().speed=movespeed*2f;
				MainCamera.instance.Shake();
				move=true;
			}
		}
		else if(mAnimator.spriteIndex==animaSprites.skill1Sprites.Length-1)
		{
			FinishSkill();
		}
	}

	void Skill2()
	{
		Debug.Log(Lan.GetXml0097());
		// Velocity is read before this frame's work and written back at the end. Only the last
		// sprite zeroes its x part, and every other frame writes it back unchanged.
		Vector3 v3=rb2d.velocity;
		mAnimator.Play(animaSprites.skill2Sprites,10f);
		if(mAnimator.spriteIndex==1)
		{
		}
		else if(mAnimator.spriteIndex==2)
		{
		}
		else if(mAnimator.spriteIndex==3)
		{
			if(!move)
			{
				GameObject skill=Instantiate(skillPrefabs[1],attackPos.position+new Vector3(0f,-1f,0f),Quaternion.Euler(180f-attackDir,0f,180f-attackDir));
				skill.GetComponent<BossEffect>().speed=movespeed*2f;
				print(v3.x);
				move=true;
			}
		}
		else if(mAnimator.spriteIndex==animaSprites.skill2Sprites.Length-1)
		{
			FinishSkill();
			v3.x=0f;
		}
		rb2d.velocity=v3;
	}

	/// <summary>
	/// Returns the boss to Idle and clears every one-shot guard, so the next skill or attack starts
	/// fresh.
	/// </summary>
	private void FinishSkill()
	{
		bossState=BossState.Idle;
		random=false;
		move=false;
		playAudio=false;
		attackOver=false;
	}
}
