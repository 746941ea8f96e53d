using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartScene : MonoBehaviour {
	
	AudioSource audios;
	public AudioClip audioClip;

	Image img_tran;

	public Image img_music;
	public Sprite muOn;
	public Sprite muOff;

	bool isbool=false;
	int num;
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		// Only on Android. When the check fails, the method named by ba.Bp() is invoked after one
		// second.
		if(Application.platform==RuntimePlatform.Android)
		{
			SignatureVerify.IsCorrect();
			int ee = SignatureVerify.charCode;
			num=ee;
			isbool = (SignatureVerify.IsCorrect () ? true : false);
			if(!isbool)
            {
                Invoke(ba.Bp(), 1);
            }
		}
		
		audios=GetComponent<AudioSource>();
		// Stopped here; Start plays it only if GameSetting.isOpenMusic is set.
		audios.Stop();
		MessageToJava.StartToJava();
		
		GameSetting.isCanTalk=false;
	}
	

	void ExitWhenNoFirstPacker(){
		Application.Quit();
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {

        img_tran = GameObject.Find(ba.BQ()).GetComponent<Image>();
		img_tran.enabled=true;

		if(!GameSetting.isOpenMusic)
		{
			audios.Stop();
			img_music.sprite=muOff;
		}
		else{
			audios.Play();
			img_music.sprite=muOn;
		}

		// Time.timeScale persists across scene loads, so normal speed is restored here.
		Time.timeScale=1;

		GameSetting.isCanTalk=false;
	}

	/// <summary>
	/// Raises the GU event.
	/// </summary>
	void OnGUI()
	{
	}

	/// <summary>
	/// Raises the start click event.
	/// </summary>
	public void OnStartClick()
	{
		AudioSource.PlayClipAtPoint(audioClip,transform.position);
		StartCoroutine(LoadScene());
	}

	IEnumerator LoadScene()
	{
		// Gives the click clip half a second before build index 1 replaces this scene.
		yield return new WaitForSeconds(0.5f);

		SceneManager.LoadScene(1);
	}

	/// <summary>
	/// Raises the music click event.
	/// </summary>
	public void OnMusicClick()
	{
		// The choice is kept in GameSetting.isOpenMusic, so Start applies it on the next visit.
		if(!GameSetting.isOpenMusic)
		{
			GameSetting.isOpenMusic=true;
			audios.Play();
			img_music.sprite=muOn;
		}
		else{
			GameSetting.isOpenMusic=false;
			audios.Stop();
			img_music.sprite=muOff;
		}
	}

	/// <summary>
	/// Raises the exit click event.
	/// </summary>
	public void OnExitClick()
	{
		MessageToJava.ExitToJava();
	}

	public void ExitFromJava(string key)
	{
		// Only a key equal to ba.t() quits; other keys are ignored.
		if(key==ba.t()){
			Application.Quit();
		}
	}

	/// <summary>
	/// Raises the more click event.
	/// </summary>
	public void OnMoreClick()
	{
		MessageToJava.MoreGameToJava();
	}
}
