/*
 * Builds one levelPrefab copy per saved level under the object named "Panel". It shows or hides
 * the copy's "Lock" child by unlock state, hands the Level to its LevelEvent and names it
 * LevelItem plus the index.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 关卡UI
/// </summary>
public class Main : MonoBehaviour
{
    List<Level> list;
    /// <summary>
    /// 关卡预置UI
    /// </summary>
    public GameObject levelPrefab;

    void Start()
    {
        list = LevelSystem.LoadLevels();
        for (var i = 0; i < list.Count; i++)
        {
            // 克隆预设体
            GameObject go = Instantiate<GameObject>(levelPrefab);
            DataBind(go, list[i]);

            // The panel is looked up by name on every pass, so a scene object named "Panel" must
            // exist.
            Transform panel = GameObject.Find("Panel").transform;
            go.transform.SetParent(panel);
            // SetParent keeps world scale by default, so the local scale is reset to 1 afterwards.
            go.transform.localScale = new Vector3(1, 1, 1);
            go.GetComponent<LevelEvent>().level = list[i];
            go.name = "LevelItem" + i;
        }
    }
    void DataBind(GameObject go, Level level)
    {
        // 如果是已解锁关卡就隐藏锁，否则显示锁
        if (level.unlock)
        {
            // The prefab must have a child named "Lock".
            go.transform.Find("Lock").gameObject.SetActive(false);
        }
        else
        {
            go.transform.Find("Lock").gameObject.SetActive(true);
        }
        
        
    }
}
