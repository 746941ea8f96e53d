/*
 * Forwards game events to the Android side. Each static method returns at once while
 * GameSetting.isCan is true. Otherwise, and only on an Android device, it loads a Java class named
 * by Lan.GetXml0052 and reads that class's static object field named by Lan.GetXml0039. It then
 * calls one named Java method on that object with a single integer argument. The class keeps no
 * state, so the methods can be called in any order, and each call builds its own AndroidJavaClass
 * and AndroidJavaObject.
 */
using UnityEngine;

public class MessageToJava
{

    /// <summary>
    /// Asks the Java side for a video; ShowVedioWindow.OnOkClick calls this after resetting its
    /// countdown.
    /// </summary>
    public static void VedioToJava()
    {
        // While isCan is set, the call is skipped entirely, before any logging or Java lookup.
        if (GameSetting.isCan)
        {
            return;
        }
        // Off Android the method does nothing, so editor and desktop runs need no Java
        // counterpart.
        if (Application.platform == RuntimePlatform.Android)
        {
            // Both names come from Lan; together they must resolve to a Java object that has the
            // method called below.
            AndroidJavaClass jc = new AndroidJavaClass(Lan.GetXml0052());
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(Lan.GetXml0039());
            // The method name is passed as a literal and must match the Java method exactly,
            // including case.
            jo.Call("vedioJava", new object[] { 1 });
        }
    }

    /// <summary>
    /// Same route as VedioToJava, but calls vedioAgainJava.
    /// </summary>
    public static void VedioAgainToJava()
    {
        if (GameSetting.isCan)
        {
            return;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass(Lan.GetXml0052());
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(Lan.GetXml0039());
            jo.Call("vedioAgainJava", new object[] { 1 });
        }
    }

    /// <summary>
    /// Reports game over through gameOverjava with the argument 1.
    /// </summary>
    public static void GameOverToJava()
    {
        if (GameSetting.isCan)
        {
            return;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass(Lan.GetXml0052());
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(Lan.GetXml0039());
            jo.Call("gameOverjava", new object[] { 1 });
        }
    }

    /// <summary>
    /// Reports a pause through pauseJava.
    /// </summary>
    public static void PauseToJava()
    {
        if (GameSetting.isCan)
        {
            return;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass(Lan.GetXml0052());
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(Lan.GetXml0039());
            jo.Call("pauseJava", new object[] { 1 });
        }
    }

    /// <summary>
    /// Reports a restart; the Java method it calls is replayJava.
    /// </summary>
    public static void RestartToJava()
    {
        if (GameSetting.isCan)
        {
            return;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass(Lan.GetXml0052());
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(Lan.GetXml0039());
            jo.Call("replayJava", new object[] { 1 });
        }
    }

    /// <summary>
    /// Reports a passed level through gamePassJava.
    /// </summary>
    public static void GamePassToJava()
    {
        if (GameSetting.isCan)
        {
            return;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass(Lan.GetXml0052());
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(Lan.GetXml0039());
            jo.Call("gamePassJava", new object[] { 1 });
        }
    }

    /// <summary>
    /// Calls moreGameJava; MoreGame2ToJava below is a separate entry with its own Java method.
    /// </summary>
    public static void MoreGameToJava()
    {
        if (GameSetting.isCan)
        {
            return;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass(Lan.GetXml0052());
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(Lan.GetXml0039());
            jo.Call("moreGameJava", new object[] { 1 });
        }
    }

    /// <summary>
    /// Logs its name on every platform once isCan is clear, before the Android check.
    /// SelectManager.OnMoreClick calls it.
    /// </summary>
    public static void MoreGame2ToJava()
    {
        if (GameSetting.isCan)
        {
            return;
        }
        Debug.Log("moreGame2Java");
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass msg = new AndroidJavaClass(Lan.GetXml0052());
            AndroidJavaObject jo = msg.GetStatic<AndroidJavaObject>(Lan.GetXml0039());
            jo.Call("moreGame2Java", new object[] { 1 });
        }
    }

    /// <summary>
    /// Passes 0 as its argument, while every other method here passes 1. It logs before the
    /// platform check.
    /// </summary>
    public static void StartToJava()
    {
        if (GameSetting.isCan)
        {
            return;
        }
        Debug.Log("startJava");
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass msg = new AndroidJavaClass(Lan.GetXml0052());
            AndroidJavaObject jo = msg.GetStatic<AndroidJavaObject>(Lan.GetXml0039());
            jo.Call("startJava", new object[] { 0 });
        }
    }

    /// <summary>
    /// Calls exitJava; whether the app actually quits is decided on the Java side.
    /// </summary>
    public static void ExitToJava()
    {
        if (GameSetting.isCan)
        {
            return;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass msg = new AndroidJavaClass(Lan.GetXml0052());
            AndroidJavaObject jo = msg.GetStatic<AndroidJavaObject>(Lan.GetXml0039());
            jo.Call("exitJava", new object[] { 1 });
        }
    }

    /// <summary>
    /// Calls rateJava through the same lookup.
    /// </summary>
    public static void RateToJava()
    {
        if (GameSetting.isCan)
        {
            return;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass msg = new AndroidJavaClass(Lan.GetXml0052());
            AndroidJavaObject jo = msg.GetStatic<AndroidJavaObject>(Lan.GetXml0039());
            jo.Call("rateJava", new object[] { 1 });
        }
    }

    /// <summary>
    /// Calls shareJava through the same lookup.
    /// </summary>
    public static void ShareToJava()
    {
        if (GameSetting.isCan)
        {
            return;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass msg = new AndroidJavaClass(Lan.GetXml0052());
            AndroidJavaObject jo = msg.GetStatic<AndroidJavaObject>(Lan.GetXml0039());
            jo.Call("shareJava", new object[] { 1 });
        }
    }

    /// <summary>
    /// Calls shopJava through the same lookup.
    /// </summary>
    public static void ShopToJava()
    {
        if (GameSetting.isCan)
        {
            return;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass msg = new AndroidJavaClass(Lan.GetXml0052());
            AndroidJavaObject jo = msg.GetStatic<AndroidJavaObject>(Lan.GetXml0039());
            jo.Call("shopJava", new object[] { 1 });
        }
    }
}
