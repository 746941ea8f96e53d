/*
 * Helpers for simple file work: make a folder when missing, write a text file, test whether a file
 * exists, and delete a file. CreateFile builds on CreateFolder, so the parent folder exists before
 * the file is opened.
 */
using System.IO;
using UnityEngine;
/// <summary>
/// 文件创建删除等工具
/// </summary>
public static class IOUntility
{
    /// <summary>
    /// 检查路径文件夹是否存在,不存在则创建
    /// </summary>
    public static void CreateFolder(string path)
    {
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
    }
    /// <summary>
    /// 通过文件路径创建编码格式为UTF-8的文件
    /// </summary>
    public static void CreateFile(string filePath, string content)
    {
        // 检查文件夹是否存在,不存在则创建
        string folderPath = filePath.Substring(0, filePath.LastIndexOf("/"));
        // The folder is everything before the last '/'. For "data/save/level.xml" that is
        // "data/save". A path with no '/' makes LastIndexOf return -1, and Substring then throws.
        CreateFolder(folderPath);

        StreamWriter sw;
        FileInfo fileInfo = new FileInfo(filePath);
        if (!fileInfo.Exists)
        {
            sw = fileInfo.CreateText();
        }
        else
        {
            // An existing file is deleted and recreated, so the old content is fully replaced
            // rather than appended to.
            fileInfo.Delete();
            sw = fileInfo.CreateText();
        }
        sw.Write(content);
        // 关闭流
        sw.Close();
        sw.Dispose();
    }
    /// <summary>
    /// 检查文件是否存在
    /// </summary>
    static public bool isFileExists(string path)
    {
        FileInfo fi = new FileInfo(path);
        // Returns the FileInfo.Exists result unchanged.
        if (fi.Exists)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 删除文件全部内容
    /// </summary>
    /// <param name="fileName"></param>
    public static void DeleteFile(string fileName)
    {
        // A missing file is a no-op rather than an error.
        if (!File.Exists(fileName)) return;
        File.Delete(fileName);
    }
}
