// Plain stand-ins for the device and the outside services the scripts call (not the real plug-ins): the
// Android bridge, sign-in and leaderboards, the ad networks, billing and the camera blur. Each call prints
// what it does. Nobody is ever signed in, and billing answers unpaid: no purchase is granted.
using System;
using UnityEngine;

namespace Vuforia { }
namespace UnityEngine.SceneManagement { }
namespace UnityEngine.Experimental.Director { }

namespace UnityEngine
{
    /// <summary>Device stand-in: Call&lt;string&gt; answers with a text naming the call; other calls give new objects.</summary>
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args) => Answer<object>(methodName, args);
        public T Call<T>(string methodName, params object[] args) => Answer<T>(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => Answer<T>(methodName, args);
        public T GetStatic<T>(string fieldName) => Answer<T>(fieldName, new object[0]);

        T Answer<T>(string member, object[] args)
        {
            string call = className + "." + member + "(" + string.Join(", ", args) + ")";
            Debug.Log("Android: " + call);
            if (typeof(T) == typeof(string)) return (T)(object)call;
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(member) : default;
        }

        public override string ToString() => className;
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public interface ISocialPlatform { }

    public class LocalUser
    {
        public bool authenticated;
        public Texture2D image;
        public string userName;

        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("Social: sign-in refused (stand-in)");
            callback(false);
        }
    }

    /// <summary>Sign-in stand-in: never signed in, so every callback gets false.</summary>
    public static class Social
    {
        public static ISocialPlatform Active;
        public static readonly LocalUser localUser = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Social.ReportScore " + score + " " + board + ": not signed in");
            callback(false);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("Social.ReportProgress " + achievementID + " " + progress + ": not signed in");
            callback(false);
        }

        public static void ShowAchievementsUI() => Debug.Log("Social.ShowAchievementsUI: not signed in");
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static readonly PlayGamesPlatform instance = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = instance;
            return instance;
        }

        public void SignOut() => Debug.Log("PlayGamesPlatform.SignOut");
        public void ShowLeaderboardUI(string leaderboardId) => Debug.Log("PlayGamesPlatform.ShowLeaderboardUI " + leaderboardId + ": not signed in");
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    /// <summary>Ad stand-in: ready and a shown ad ends with <see cref="result"/> (Finished), unless a test sets them.</summary>
    public static class Advertisement
    {
        public static ShowResult result = ShowResult.Finished;
        public static bool ready = true;
        public static void Initialize(string gameId, bool testMode) { }
        public static bool IsReady() => ready;

        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("Ad shown (" + zoneId + "): " + result);
            options.resultCallback?.Invoke(result);
        }
    }
}

namespace Prime31
{
    public class MonoBehaviourGUI : MonoBehaviour { }

    /// <summary>Google Play billing stand-in: nothing is ever paid.</summary>
    public static class GoogleIAB
    {
        public static void init(string publicKey) => Debug.Log("GoogleIAB.init");
        public static void purchaseProduct(string sku) => Debug.Log("GoogleIAB.purchaseProduct " + sku + ": not paid");
    }

    /// <summary>App Store billing stand-in: nothing is ever paid or restored.</summary>
    public static class StoreKitBinding
    {
        public static bool canMakePayments() => false;
        public static void requestProductData(string[] productIdentifiers) => Debug.Log("StoreKitBinding.requestProductData " + string.Join(",", productIdentifiers));
        public static void purchaseProduct(string productIdentifier, int quantity) => Debug.Log("StoreKitBinding.purchaseProduct " + productIdentifier + ": not paid");
        public static void restoreCompletedTransactions() => Debug.Log("StoreKitBinding.restoreCompletedTransactions: nothing paid to restore");
    }
}

namespace UnityStandardAssets.ImageEffects
{
    /// <summary>Camera blur stand-in: enabled is the blur.</summary>
    public class Blur : MonoBehaviour { }
}

/// <summary>Ad banner and interstitial stand-in.</summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public bool bannerShown;

    public void UserStart()
    {
        bannerShown = true;
        Debug.Log("Admob: banner shown");
    }

    public void BannerViewDestoy()
    {
        bannerShown = false;
        Debug.Log("Admob: banner removed");
    }

    public void CallInter() => Debug.Log("Admob: interstitial shown");
}
