/*
 * Switches between three panels. The chosen one is scaled to (1,1,1) and the other two to zero, so
 * the hidden ones stay active but invisible. During a first play, each switch also passes its own
 * step number to Course2D.OnCompele.
 */
using UnityEngine;
/// <summary>
/// 背包
/// </summary>
public class Knapsack : MonoBehaviour
{
    /// <summary>
    /// 装备UI对象
    /// </summary>
    public GameObject skillPanel;
    /// <summary>
    /// 商店UI对象
    /// </summary>
    public GameObject shopPanel;
    /// <summary>
    /// 属性UI对象
    /// </summary>
    public GameObject attrPanel;

    /// <summary>
    /// 装备对象缩放为原来的大小，其它两个为0
    /// </summary>
    public void OnTurnSkillWindow()
    {
        skillPanel.transform.localScale = new Vector3(1, 1, 1);
        shopPanel.transform.localScale = Vector3.zero;
        attrPanel.transform.localScale = Vector3.zero;
        // Only when isFirstPlay is set does the skill panel report step 6.
        if (GameManager2D.instance.isFirstPlay)
        {
            Course2D.instance.OnCompele(6);
        }
    }
    /// <summary>
    /// 商店对象缩放为原来的大小，其它两个为0
    /// </summary>
    public void OnTurnShopWindow()
    {
        shopPanel.transform.localScale = new Vector3(1, 1, 1);
        skillPanel.transform.localScale = Vector3.zero;
        attrPanel.transform.localScale = Vector3.zero;
        // The shop panel reports step 4.
        if (GameManager2D.instance.isFirstPlay)
        {
            Course2D.instance.OnCompele(4);
        }

    }
    /// <summary>
    /// 属性对象缩放为原来的大小，其它两个为0
    /// </summary>
    public void OnTurnAttrWindow()
    {
        attrPanel.transform.localScale = new Vector3(1, 1, 1);
        skillPanel.transform.localScale = Vector3.zero;
        shopPanel.transform.localScale = Vector3.zero;
        // The attribute panel reports step 8.
        if (GameManager2D.instance.isFirstPlay)
        {
            Course2D.instance.OnCompele(8);
        }
    }
}
