/*
 * Builds the level-select screen. Start sets the music from GameSetting.isOpenMusic, reads level
 * records from XML into Level objects and hands them in order to the levelEvents buttons. It
 * enables and styles the unlocked ones and pulses the last unlocked level before a locked one. It
 * then lights the chapter flags up to the current group of three.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class SelectManager : MonoBehaviour {

	public AudioSource mBGAudioSource;

	XmlNodeList levelNodes=null;
	List<Level> mLevelInfo=new List<Level>();
	public LevelEvent[] levelEvents;
	public Image[] image;
	public GameObject[] flag;
	public Sprite flag1;
	public Image flagImage;
	public Vector2[] levelPos;
	public RectTransform bg;

	public Sprite lock2,lock3,lock4;
	public Sprite lvdi2,lvdi3,lvdi4;
	// Use this for initialization
	void Start () {
		// Cleared here, so MessageToJava calls made from this screen reach the Java side.
		GameSetting.isCan=false;
		if(GameSetting.isOpenMusic)
		{
			mBGAudioSource.Play();
		}
		else
		{
			mBGAudioSource.Stop();
		}
		levelNodes=XmlManager.GetXml(Lan.GetXml0058(),Lan.GetXml0028());
		foreach(XmlElement levelElement in levelNodes)
		{
			Level mLevel=new Level();
			mLevel.id=levelElement.GetAttribute(Lan.GetXml0077());
			mLevel.name=levelElement.GetAttribute(Lan.GetXml0019());

			// unlock is false only when the attribute matches exactly. Any other value, including
			// a missing attribute (read as empty), sets it true.
			if(levelElement.GetAttribute(Lan.GetXml0086())==Lan.GetXml0059())
			{
				mLevel.unlock=false;
			}
			else
			{
				mLevel.unlock=true;
			}
			mLevelInfo.Add(mLevel);
		}

		int tempId=0;
		for(int i=0;i<levelEvents.Length;i++)
		{
			// The i-th button gets the i-th record, so the XML needs at least as many records as
			// levelEvents, and every id must parse as an integer.
			levelEvents[i].SetLevelInfo(mLevelInfo[i]);
			int j=int.Parse(levelEvents[i].level.id);
			if(levelEvents[i].level.unlock)
			{
				levelEvents[i].GetComponent<Button>().enabled=true;
				// Backgrounds cycle in threes by id: 0, 3, 6 and 9 get lvdi2, 1, 4, 7 and 10 get
				// lvdi3, and any other id gets lvdi4 (for example, id 5 gives lvdi4).
				switch(j)
				{
				case 0:
				case 3:
				case 6:
				case 9:levelEvents[i].GetComponent<Image>().sprite=lvdi2;break;
					
				case 1:
				case 4:
				case 7:
				case 10:levelEvents[i].GetComponent<Image>().sprite=lvdi3;break;
					
				default:levelEvents[i].GetComponent<Image>().sprite=lvdi4;break;
				}
			}
			else
			{
				levelEvents[i].GetComponent<Button>().enabled=false;
			}
		}

		// Later iterations overwrite tempId. For an unlock entry, a following entry with unlock
		// false pulses entry i. A following entry with unlock true sets tempId to the last index.
		for(int i=0;i<levelEvents.Length;i++)
		{
			if(i<levelEvents.Length-1)
			{
				if(levelEvents[i].level.unlock)
				{
					if(!levelEvents[i+1].level.unlock)
					{
						tempId=i;
						Tween t=levelEvents[i].transform.DOScale(1.1f,0.2f);
						t.SetLoops(-1,LoopType.Yoyo);
					}
					else
					{
						tempId=levelEvents.Length-1;
						flagImage.sprite=flag1;
					}
				}
			}
		}

		for(int i=0;i<image.Length;i++)
		{
			// tempId maps to a group of three: 0–2 gives 0, 3–5 gives 1, 6–8 gives 2 and 9 or more
			// gives 3. For example, tempId 7 lights flags 0 to 2 and animates flag 2. The body
			// does not use i, so every pass computes the same result.
			int index=0;
			if(tempId<3)
			{index=0;}	
			else if(tempId>=3 && tempId<6)
			{index=1;}
			else if(tempId>=6 && tempId<9)
			{index=2;}
			else
			{index=3;}

			// image and flag need at least index+1 entries each.
			for(int j=0;j<index+1;j++)
			{
				image[j].enabled=true;
				flag[j].SetActive(true);
				image[j].color=Color.white;
			}
			
			flag[index].transform.Find("Image").GetComponent<DOTweenAnimation>().DOPlayForward();
			Tween t=flag[index].transform.Find("Image").GetComponent<Image>().DOColor(Color.red,0.3f);
			t.SetLoops(-1, LoopType.Yoyo);
		}
	}

	//back button
	public void OnBackClick()
	{
		SceneManager.LoadScene(0);
	}


	public void OnMoreClick()
	{
		MessageToJava.MoreGame2ToJava();
	}
}
