/*
 * Styles the level-select buttons from the saved level list as soon as the object wakes. Buttons
 * are matched to levels by index, so levelBtn needs at least as many entries as the list has
 * levels. Each button gets a sprite and an enabled state, and one may get a pulsing tint.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 关卡管理
/// </summary>
public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// 关卡列表
    /// </summary>
    List<Level> list;

    /// <summary>
    /// 关卡UI数组
    /// </summary>
    public Button[] levelBtn;

    /// <summary>
    /// 可关卡sprite
    /// </summary>
    public Sprite unlock_sprite;
    /// <summary>
    /// 不可关卡sprite
    /// </summary>
    public Sprite block_sprite;

    /// <summary>
    /// 可关卡BOSSsprite
    /// </summary>
    public Sprite[] unblock_sprites;

    /// <summary>
    /// 不可关卡BOSSsprite
    /// </summary>
    public Sprite[] block_sprites;

    /// <summary>
    /// Awake runs before Start, so the buttons are styled before the first frame.
    /// </summary>
    private void Awake()
    {
        DataBind();
    }
    /// <summary>
    /// 数据绑定
    /// </summary>
    void DataBind()
    {
        // 自动读取关卡表
        list = LevelSystem.LoadLevels();//全部关卡的集合
        // 循环读取的关卡集合
        for (var i = 0; i < list.Count; i++)
        {
            // 关卡添加事件
            levelBtn[i].GetComponent<LevelEvent>().level = list[i];
            // For unlocked levels, indexes 2, 5, 8 and 11 take entries 0 to 3 of unblock_sprites,
            // and every other index uses unlock_sprite.
            if (list[i].unlock)//如果是可关卡
            {
                if (i == 2)
                    levelBtn[i].GetComponent<Image>().sprite = unblock_sprites[0];
                else if (i == 5)
                    levelBtn[i].GetComponent<Image>().sprite = unblock_sprites[1];
                else if (i == 8)
                    levelBtn[i].GetComponent<Image>().sprite = unblock_sprites[2];
                else if (i == 11)
                    levelBtn[i].GetComponent<Image>().sprite = unblock_sprites[3];
                else
                    levelBtn[i].GetComponent<Image>().sprite = unlock_sprite;
                // 解锁图片修改为可点击
                levelBtn[i].enabled = true;
                // The bounds check guards list[i + 1]. An unlocked level followed by a locked one
                // tweens to gray and back every 0.5 s forever. For unlock states true, true,
                // false, only index 1 pulses. The last level never pulses.
                if (i < list.Count - 1 && list[i + 1].unlock == false)
                {
                    levelBtn[i].GetComponent<Image>().DOColor(Color.gray, 0.5f).SetLoops(-1, LoopType.Yoyo);
                }

            }
            else//如果是不可关卡
            {
                // Locked levels mirror this with block_sprites and block_sprite. Disabling the
                // Button component stops it reacting to clicks.
                if (i == 2)
                    levelBtn[i].GetComponent<Image>().sprite = block_sprites[0];
                else if (i == 5)
                    levelBtn[i].GetComponent<Image>().sprite = block_sprites[1];
                else if (i == 8)
                    levelBtn[i].GetComponent<Image>().sprite = block_sprites[2];
                else if (i == 11)
                    levelBtn[i].GetComponent<Image>().sprite = block_sprites[3];
                else
                    levelBtn[i].GetComponent<Image>().sprite = block_sprite;
                // 锁定图片修改为不可点击
                levelBtn[i].enabled = false;
            }

        }
    }
}
