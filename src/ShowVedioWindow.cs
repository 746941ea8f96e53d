/*
 * Runs the revive-by-video dialog. OnOkClick hides the choice buttons, resets the countdown to 5
 * and asks Java for a video. OnCount ticks once a second until a load is reported or the count
 * runs out, and the FromJava methods show success or retry buttons. While GameSetting.isCan is
 * true nothing reaches Java, so the window may fake the load and a random reply itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShowVedioWindow : MonoBehaviour {

	private int CountTime=5;
	public static ShowVedioWindow instance;
	public bool vedioWasLoad=false;
	/// <summary>
	/// Blocks a second OK press; only a dismissed reply clears it, so after a success the button
	/// stays inert.
	/// </summary>
	private bool isClick=false;
	public Text countTimeText;
	public Text tipText;
	/// <summary>
	/// Entries 0 to 5 are used, so at least six are needed.
	/// </summary>
	public GameObject[] buttons;
	public GameObject loadAnim;

	public string xml0="Watching Video Ads can revive";
	public string xml1="Loading Video……";
	public string xml2="Sorry , Video Ads Loading Failed . Go to Menu!";
	public string xml3="Video Ad completed.You Can Revive Now!";
	public string xml4="Video Ads Dismissed, You Can't Revive,Try Again?";


	void Awake()
	{
		instance=this;
	}


	// Use this for initialization
	void Start () {
		tipText.text=xml0;
	}


	/// <summary>
	/// Ticks once a second while no video has loaded. Starting from 5, it shows 4, 3 and 2. At 1 it
	/// stops, shows the failure tip and buttons[3]. Once the video loads, ticking stops.
	/// </summary>
	void OnCount()
	{
		if(!vedioWasLoad)
		{
			CountTime--;
			if(CountTime>1)
			{
				Invoke("OnCount",1f);
				if(CountTime==2 && GameSetting.isCan && Random.Range(0,2)==1)
				{
					// Marking the video loaded makes the already scheduled next tick do nothing,
					// which ends the countdown.
					LoadVedioSeccessFromJava(Lan.GetXml0026());
					// Ten seconds later OnMoniJava picks a success or dismissed reply at random.
					Invoke("OnMoniJava",10f);
				}
			}
			else if(CountTime==1)
			{
				tipText.text=xml2;
				buttons[3].SetActive(true);
				countTimeText.enabled=false;
			}		
			
			countTimeText.text=CountTime.ToString();
		}
	}

	public void OnMoniJava()
	{
		if(Random.Range(0,2)==1)
		{
			ReliveFromJava(Lan.GetXml0026());
		}
		else
		{
			ReliveFromJava(Lan.GetXml0034());
		}
	}
	
	public void LoadVedioSeccessFromJava(string key)
	{
		vedioWasLoad=true;
	}

	
	public void ReliveFromJava(string key)
	{
		// key is compared with the same Lan strings OnMoniJava passes in.
		if(key==Lan.GetXml0026()){
			buttons[2].SetActive(true);
			tipText.text=xml3;
			countTimeText.enabled=false;

		}else if(key==Lan.GetXml0034())
		{
			buttons[4].SetActive(true);
			buttons[5].SetActive(true);
			countTimeText.enabled=false;
			tipText.text=xml4;
			isClick=false;
		}
	}

	public void OnOkClick()
	{
		if(!isClick)
		{
			CountTime=5;
			countTimeText.enabled=true;
			buttons[0].SetActive(false);
			buttons[1].SetActive(false);
			buttons[4].SetActive(false);
			buttons[5].SetActive(false);
			isClick=true;
			vedioWasLoad=false;
			OnCount();
			tipText.text=xml1;
			MessageToJava.VedioToJava();
		}
	}
	
	public void OnNoClick()
	{
		SceneManager.LoadScene(0);
	}
}
