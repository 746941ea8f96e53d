/*
 * Fills the shop at Start with one item per id in showSkillId, parents it to content, resets its
 * scale to 1 and sets it up through ShopItem2D.
 */
using UnityEngine;

public class ShopWindow2D : MonoBehaviour {

	public static ShopWindow2D instance;

	public int[] showSkillId;
	public Transform content;
	public GameObject item;

	void Awake()
	{
		instance=this;
	}



	void Start () {
		UpdateShop();
	}

	public void UpdateShop()
	{
		for(int i=0;i<showSkillId.Length;i++)
		{
			GameObject go=Instantiate(item);
			go.transform.SetParent(content);
			go.GetComponent<ShopItem2D>().SetISkilltemInfo(showSkillId[i]);
			go.transform.localScale=new Vector3(1f,1f,1f);
		}		
	}
}
