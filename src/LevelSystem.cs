/*
 * Keeps level unlock state in level_01.xml under persistentDataPath. The first LoadLevels call
 * seeds that file from the Resources asset "Level/level_01". LoadLevels turns each /levels/level
 * element into a Level in document order. SetLevels rewrites one element's unlock attribute and
 * saves. SetLevels loads straight from the path, so the file must already exist from an earlier
 * LoadLevels.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

/// <summary>
/// 关卡系统工具类
/// </summary>
public static class LevelSystem
{
    /// <summary>
    /// 关卡数据名
    /// </summary>
    public static string levelData = "level_01";
    /// <summary>
    /// 加载关卡，返回Level对象集合
    /// </summary>
    public static List<Level> LoadLevels()
    {
        // 加载关卡XML文档
        XmlDocument xml = new XmlDocument();
        // With a null resolver, the parser does not fetch external resources such as DTDs.
        xml.XmlResolver = null;
        // 获取默认路径
        string path = Application.persistentDataPath + "/" + levelData + ".xml";
        if (!IOUntility.isFileExists(path))
        {
            // 不存在创建一个文件，用默认的xml数据创建到默认路径，为了保存
            xml.LoadXml(((TextAsset)Resources.Load("Level/" + levelData)).text);
            // The bundled defaults are written out so later SetLevels calls edit the saved copy.
            IOUntility.CreateFile(path, xml.InnerXml);
        }
        else
        {
            // Later runs read the saved copy, which keeps earlier unlocks.
            xml.Load(path);
        }

        // 获取关卡元素
        XmlElement root = xml.DocumentElement;
        // 筛选出关卡列表
        XmlNodeList xmls = root.SelectNodes("/levels/level");
        List<Level> list = new List<Level>();
        // 循环读取属性属性
        foreach (XmlElement element in xmls)
        {
            Level level = new Level();
            level.id = element.GetAttribute("id");
            level.name = element.GetAttribute("name");
            // Only the exact text "true" unlocks. "True" or a missing attribute leaves the level
            // locked.
            if (element.GetAttribute("unlock") == "true")
            {
                level.unlock = true;
            }
            else
            {
                level.unlock = false;
            }
            // List order follows document order, which is what LevelManager's index matching
            // relies on.
            list.Add(level);//分别把关卡添加到集合中
        }
        return list;
    }
    /// <summary>
    /// 设置关卡
    /// </summary>
    /// <param name="id">当前的关卡id</param>
    /// <param name="unlock">是否解锁</param>
    public static void SetLevels(int id, bool unlock)
    {
        // 加载xml文件
        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;
        string path = Application.persistentDataPath + "/" + levelData + ".xml";
        // Loading throws if the file has not yet been created.
        xml.Load(path);
        // 获取关卡元素
        XmlElement root = xml.DocumentElement;
        // 筛选出level下的节点
        XmlNodeList xmls = root.SelectNodes("/levels/level");
        // 循环遍历细节点
        foreach (XmlElement element in xmls)
        {
            // 当前关卡数据id相当
            if (element.GetAttribute("id") == id.ToString())
            {// 解锁关卡
                // Every element whose id matches is updated. Ids are compared as strings, so an id
                // written "01" does not match 1.
                if (unlock)
                {
                    element.SetAttribute("unlock", "true");
                }
                else
                {//不解锁关卡
                    element.SetAttribute("unlock", "false");
                }
            }
        }
        // 修改保存数据
        xml.Save(path);
    }
}
