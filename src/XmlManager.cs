using System.Xml;
using UnityEngine;

/// <summary>
/// Reads and writes the game's XML tables, kept as LevelSystem keeps the level table: in
/// persistentDataPath/file.xml, copied on first use from the TextAsset Resources/file.
/// </summary>
public static class XmlManager
{
    static XmlDocument Load(string file, out string path)
    {
        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;
        path = Application.persistentDataPath + "/" + file + ".xml";
        if (!IOUntility.isFileExists(path))
        {
            xml.LoadXml(((TextAsset)Resources.Load(file)).text);
            IOUntility.CreateFile(path, xml.InnerXml);
        }
        else
        {
            xml.Load(path);
        }
        return xml;
    }

    public static XmlNodeList GetXml(string file, string node)
    {
        string path;
        return Load(file, out path).GetElementsByTagName(node);
    }

    public static void SetXml(string file, string node, string attr, string value)
    {
        Set(file, node, null, attr, value);
    }

    /// <summary>
    /// Only on the element whose id attribute (ba.aE()) equals id.
    /// </summary>
    public static void SetXml(string file, string node, int id, string attr, string value)
    {
        Set(file, node, id.ToString(), attr, value);
    }

    static void Set(string file, string node, string id, string attr, string value)
    {
        string path;
        XmlDocument xml = Load(file, out path);
        foreach (XmlElement element in xml.GetElementsByTagName(node))
        {
            if (id == null || element.GetAttribute(ba.aE()) == id)
                element.SetAttribute(attr, value);
        }
        xml.Save(path);
    }
}
