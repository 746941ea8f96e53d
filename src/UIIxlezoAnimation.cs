/*
 * Plays a sprite-frame animation on an Image from FixedUpdate at aSpeed frames per second. In loop
 * mode it destroys itself after animationPlayCount passes. With isDestroy set, it destroys its
 * parent once the last frame shows. Stop pauses frame changes and Start resumes them. Start is
 * also Unity's start callback, so playing begins unpaused.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIIxlezoAnimation : MonoBehaviour {

	public Image aImage;

	float timer;

	public int currIndex;

	public Sprite[] IxleZoAnimations;

	//动画循环一次销毁
	public int animationPlayCount=1;
	public float aSpeed=10;
	public bool isPlayLoop=false;

	//预制体播放完是否销毁
	public bool isDestroy=false;


	void FixedUpdate()
	{
		int lastIndex=currIndex;
		Play(IxleZoAnimations,aSpeed);
		if(isPlayLoop)
		{
			// A play is counted once, on the step that reaches the last frame.
			if(currIndex==IxleZoAnimations.Length-1 && lastIndex!=currIndex)
			{
				animationPlayCount--;
				// A count of 1 destroys the object on its first arrival at the last frame.
				if(animationPlayCount==0)
				{
					Destroy(gameObject);
				}
			}
		}
		if(isDestroy)
		{
			// This needs a parent, which is destroyed on any step that sits on the last frame.
			if(currIndex==IxleZoAnimations.Length-1)
			{
				Destroy(gameObject.transform.parent.gameObject);
			}
		}
	}

	public void Play(Sprite[] sprites,float speed)
	{
		if(isStop)
		{
			return;
		}
		IxleZoAnimations=sprites;
		timer+=Time.deltaTime;
		// With aSpeed 10 a frame advances once the timer passes 0.1 s. The leftover time carries
		// over, and at most one frame advances per call.
		if(timer>1/speed)
		{
			timer-=1/speed;
			currIndex+=1;
		}
		if(currIndex>=sprites.Length)
		{
			currIndex=0;
		}
		aImage.sprite=sprites[currIndex];
		
	}

	public bool isStop=false;

	public void Stop()
	{
		isStop=true;
	}
	public void Start()
	{
		isStop=false;
	}
}
