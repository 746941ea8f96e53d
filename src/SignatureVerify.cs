/*
 * Checks the running Android app against fixed values. IsCorrect reads the first package
 * signature's hash code through Java names taken from Lan, stores it in charCode and returns true
 * only if it equals one of two constants. IsCorrectByPackerName returns true only when the package
 * name equals a Lan string. Neither method checks the platform first.
 */
using UnityEngine;

public class SignatureVerify
{
	public string signatureMd5="";
	internal static int charCode;
	
	//获取apk签名，转化成十进制整数存储在charCode
	public static bool IsCorrect()
    {
        AndroidJavaClass jc = new AndroidJavaClass(Lan.GetXml0052());
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(Lan.GetXml0039());
        
        AndroidJavaObject PM = jo.Call<AndroidJavaObject>(Lan.GetXml0063());
        string packageName = jo.Call<string>(Lan.GetXml0073());
        int GET_SIGNATURES = PM.GetStatic<int>(Lan.GetXml0071());
        AndroidJavaObject packageInfo = PM.Call<AndroidJavaObject>(Lan.GetXml0051(), packageName, GET_SIGNATURES);
        
        
        AndroidJavaObject[] signArray = packageInfo.Get<AndroidJavaObject[]>(Lan.GetXml0033());
        // A null or empty signature array counts as a failed check.
        if (signArray != null && signArray.Length > 0)
        {
            int hashCode = signArray[0].Call<int>(Lan.GetXml0012());
            // charCode holds the hash that was read even when the check fails.
            charCode = hashCode;
            if (hashCode == -84470431 ||hashCode==380797989)
            {
                return true;            
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }
	
	
	//通过包名检测是否被重打包
	public static bool IsCorrectByPackerName()
    {
		AndroidJavaClass jc = new AndroidJavaClass(Lan.GetXml0052());
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(Lan.GetXml0039());
		
		AndroidJavaObject currentActivity = jo.Call<AndroidJavaObject>(Lan.GetXml0063());
    	string packageName = jo.Call<string>(Lan.GetXml0073());

        // Plain string equality, so any difference in case or spelling returns false.
        if (packageName == Lan.GetXml0005())
        {
            return true;
        }
        else
        {
            return false;        
        }
    }
}
