/*
 * Shows floating text at a world position. The static methods load a Text prefab from Resources
 * and parent it under a GameObject found by name. They convert the position to screen space with
 * the main camera, then start a DOTween effect chosen by TweenType, which also schedules the
 * text's destruction. Hero text uses its own prefab and a colour that defaults to red.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Tips {
		[HideInInspector]
		public RectTransform rect;
		public Transform canvas;

	 /// <summary>
     /// Draws the text.
     /// </summary>
     /// <param name="str">String.</param>
     /// <param name="pos">Position.</param>
     /// <param name="type">Type.</param>
     public static void DrawText(string str, Vector2 pos, TweenType type)
     {
         Text textTemp = UnityEngine.Object.Instantiate(Resources.Load<Text>(ba.aK()));
         textTemp.transform.SetParent(GameObject.Find(ba.ak()).transform);
         ToTween(textTemp.rectTransform, type);
         // Camera.main must exist, or this conversion throws.
         Vector2 v2 = Camera.main.WorldToScreenPoint(pos);
         textTemp.text = str;
         textTemp.rectTransform.position = v2;
     }
	
		public static void DrawTextForHero(string str, Vector2 pos, TweenType type,Color _color)
		{
			Text textTemp = UnityEngine.Object.Instantiate(Resources.Load<Text>(ba.aL()));
			textTemp.transform.SetParent(GameObject.Find(ba.ak()).transform);
			ToTween(textTemp.rectTransform, type);
			Vector2 v2 = Camera.main.WorldToScreenPoint(pos);
			textTemp.text = str;
			textTemp.rectTransform.position = v2;
			textTemp.color=_color;
		}
	
     /// <summary>
     /// This overload defaults the colour to red.
     /// </summary>
     public static void DrawTextForHero(string str, Vector2 pos, TweenType type)
     {
			DrawTextForHero(str,pos,type,Color.red);
     }
	
     private static void ToTween(RectTransform rect, TweenType type)
     {
         switch (type)
         {
             case TweenType.A:
                 // Case A scales the text from zero to 1.1 over 0.3 s and destroys it after 0.8 s.
                 rect.transform.localScale = Vector2.zero;
                 rect.DOScale(1.1f, 0.3f);
                 UnityEngine.Object.Destroy(rect.gameObject, 0.8f);
                 break;
             case TweenType.a:
				 // Case a moves local Y toward Screen.height − 50 (1030 on a 1080 px screen) over
				 // 1.5 s and fades over 1 s. The destroy at 0.8 s cuts both short. With no Text
				 // component, an Image must be present for the fade.
				 rect.DOLocalMoveY(Screen.height - 50, 1.5f);
				 if(rect.GetComponent<Text>()!=null)
				 rect.GetComponent<Text>().DOFade(0, 1f);
				 else
					 rect.GetComponent<Image>().DOFade(0, 1f);
				 
                 UnityEngine.Object.Destroy(rect.gameObject, 0.8f);
                 break;
             case TweenType.B:
                 // Case B makes one jump of power 0.5 to local (0,1,0) over 0.8 s with linear
                 // easing, and it is destroyed at the same moment. A type matching no case gets no
                 // tween and no scheduled destroy.
                 var temp = rect.DOLocalJump(new Vector3(0, 1, 0), 0.5f, 1, 0.8f);
                 UnityEngine.Object.Destroy(rect.gameObject, 0.8f);
                 temp.SetEase(Ease.Linear);
                 break;
         }
     }
}
