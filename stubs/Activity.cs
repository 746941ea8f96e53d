// Stand-in for the game's Android activity: the Java object that MessageToJava and SignatureVerify reach through
// AndroidJavaClass. It logs each call that the game makes to it (the method's name and its arguments) through the
// host's log, and answers the package queries with a package name and one signature of its own; neither is the
// accepted one, so the game's checks refuse it. The queries go by the names the game calls them by: Lan's, and
// here each of Lan's methods returns its own name.
using System;
using System.Linq;
using System.Text;
using UnityEngine;

namespace UnityHost
{
    public class AndroidActivity : JavaObject
    {
        public const string PackageName = "unityhost.standin";
        const int GET_SIGNATURES = 0x40; // PackageManager.GET_SIGNATURES

        /// <summary>The bytes of each signature of its package (one of its own).</summary>
        public byte[][] Signatures = { Encoding.ASCII.GetBytes("CN=UnityHost stand-in activity") };

        public AndroidActivity()
        {
            foreach (var name in new[] { "vedioJava", "vedioAgainJava", "gameOverjava", "pauseJava", "replayJava", "gamePassJava",
                         "moreGameJava", "moreGame2Java", "startJava", "exitJava", "rateJava", "shareJava", "shopJava" })
                Methods[name] = a => Called(name, a, null);
            var pm = new JavaObject();
            pm.Fields["GetXml0071"] = GET_SIGNATURES;
            pm.Methods["GetXml0051"] = a => Called("GetXml0051", a, PackageInfo((string)a[0], (int)a[1])); // getPackageInfo
            Methods["GetXml0063"] = a => Called("GetXml0063", a, pm); // getPackageManager
            Methods["GetXml0073"] = a => Called("GetXml0073", a, PackageName); // getPackageName
        }

        static object Called(string name, object[] args, object result)
        {
            Host.Log?.Invoke(string.Join(" ", args.Prepend(name)));
            return result;
        }

        JavaObject PackageInfo(string package, int flags)
        {
            if (package != PackageName) throw new AndroidJavaException("android.content.pm.PackageManager$NameNotFoundException: " + package);
            var info = new JavaObject();
            info.Fields["GetXml0033"] = (flags & GET_SIGNATURES) == 0 ? null : Signatures.Select(Signature).ToArray();
            return info;
        }

        // A Signature whose hashCode is Java's: Arrays.hashCode of its bytes (signed).
        static JavaObject Signature(byte[] bytes)
        {
            var sig = new JavaObject();
            sig.Methods["GetXml0012"] = a => bytes.Aggregate(1, (h, b) => unchecked(31 * h + (sbyte)b));
            return sig;
        }
    }
}
