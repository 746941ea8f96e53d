/*
 * Shows a progress bar while the scene with index GameSetting.loadingId loads asynchronously with
 * activation held back. Update moves the shown percentage up by one per frame toward the real
 * progress. It treats 0.9 or more as 100, because a held load stops reporting at 0.9. Activation
 * is allowed only once the bar reads 100. A separate coroutine cycles four captions.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// 加载等待场景
/// </summary>
public class Loading : MonoBehaviour
{
    /// <summary>
    /// 进度条
    /// </summary>
    public Image progerss;

    /// <summary>
    /// 读取文字
    /// </summary>
    public Text loadingText;
    /// <summary>
    /// 异步对象
    /// </summary>
    private AsyncOperation async = null;//异步对象
    /// <summary>
    /// 当前加载进度
    /// </summary>
    private uint curprogress = 0;//当前进度记录

    void Start()
    {
        // 当前进度清零
        curprogress = 0;
        // 如果要开启携程, 必须继承与MonoBehaviour, 不能是一般的类
        StartCoroutine(loadScene());

        // 有文字对象时开启文字变化协程
        if (loadingText != null)
        {
            // The caption loop starts only when a Text is assigned.
            StartCoroutine(changeLoadText1());
        }
    }

    /// <summary>
    /// 文字变化协程
    /// </summary>
    IEnumerator changeLoadText1()
    {
        // 第一句
        yield return new WaitForSeconds(0.1f);
        loadingText.text = "Walking on thin ice, a thousand feet under fear.";
        // 第二句
        yield return new WaitForSeconds(0.2f);
        loadingText.text = "His hand supports the pillars of the sky, his foot stepping on the roots.";
        // 第三句
        yield return new WaitForSeconds(0.3f);
        loadingText.text = "Wind back the door, the person is old.";
        // 第四句
        yield return new WaitForSeconds(0.4f);
        loadingText.text = "Standing at the old place.";
        // After the last wait, the coroutine starts a fresh copy of itself, so the four captions
        // repeat about every 1.4 s.
        yield return new WaitForSeconds(0.4f);
        // 每句话之间递归调用
        StartCoroutine(changeLoadText1());
    }

    /// <summary>
    /// 更新加载进度
    /// </summary>
    void Update()
    {
        // Nothing is done until loadScene has stored the operation.
        if (async == null)
        {
            return;
        }
        uint progress = 0;
        // 如果异步对象进度大于0.9，恢复为100
        if (async.progress < 0.9f)
        {
            // For example, a progress of 0.45 becomes 45.
            progress = (uint)(async.progress * 100);
        }
        else
        {
            progress = 100;
        }

        // Since the count rises one step per frame, filling the bar takes at least 100 frames even
        // when loading is instant.
        if (curprogress < progress)
        {
            // 当前进度小于异步场景加载的进度自增
            curprogress++;
        }

        // Dividing by 100.0f keeps the fraction. Integer division would give 0 until the count
        // reached 100.
        progerss.fillAmount = curprogress / 100.0f;
        // 进度条只有完成才会调用，异步完成
        if (curprogress == 100)
        {
            // 可以切换场景
            async.allowSceneActivation = true;
        }
    }

    /// <summary>
    /// 加载场景动画协程
    /// </summary>
    IEnumerator loadScene()
    {
        // 默认为静止
        async = SceneManager.LoadSceneAsync(GameSetting.loadingId);
        // Holding activation keeps this screen visible until Update releases it.
        async.allowSceneActivation = false;
        yield return async;
    }
}
