/*
 * Plays a random clip from every AudioClip under Resources/Audio on each pointer press. The sound
 * goes through a shared AudioSource on an object named BGMusic, which Start creates under the
 * Music object if it is not found.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayButtonSound : MonoBehaviour,
				IEventSystemHandler, IPointerDownHandler, IPointerExitHandler, IPointerUpHandler
{
	AudioClip[] sounds;
	
	AudioSource mBgMusic;
	Transform mBGAudioSource;

	// Use this for initialization
	void Start () {
		sounds=Resources.LoadAll<AudioClip>("Audio/");
		if(GameObject.Find("BGMusic")==null)
		{//scene bg music
			mBGAudioSource=new GameObject("BGMusic").transform;
			mBGAudioSource.SetParent(GameObject.Find("Music").transform);
			mBGAudioSource.gameObject.AddComponent<AudioSource>();
		}
		mBgMusic=GameObject.Find("BGMusic").GetComponent<AudioSource>();
	}

	//鼠标点击响应
	public void OnPointerDown(PointerEventData eventData)
	{
		if (GameSetting.isPlayeSounds)
		{
			// Random.Range with int bounds excludes the upper bound, so the index stays in range
			// as long as sounds is not empty.
			mBgMusic.PlayOneShot(sounds[Random.Range(0,sounds.Length)]);
		}
	}
	public void OnPointerUp(PointerEventData eventData)
	{
	}
	public void OnPointerExit(PointerEventData eventData)
	{
	}
}
