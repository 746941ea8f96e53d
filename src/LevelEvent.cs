using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// 关卡事件类
/// </summary>
public class LevelEvent : MonoBehaviour
{
    /// <summary>
    /// 关卡UI
    /// </summary>
    public Level level;


    public void Start()
    {

    }
    /// <summary>
    /// 实例化
    /// </summary>
    public void SetLevelInfo(Level l)
    {
        level = l;
    }
    /// <summary>
    /// 传送场景，变更动画
    /// </summary>
    public void OnClick()
    {

        // LoadScene takes effect on the next frame, so the statics below are set before the
        // loading scene reads them.
        SceneManager.LoadScene(2);
        GameSetting.loadingId = 3;
        // The id must be an integer string, or int.Parse throws.
        GameSetting.levelId = int.Parse(level.id);
        print("当前加载场景" + GameSetting.levelId);
    }
}
