/*
 * Opens Android's share sheet through Java interop calls on the current Unity activity. shareText
 * sends a send intent carrying a plain-text subject and body. ShareImage loads a texture from
 * Resources, writes it as a timestamped PNG under persistentDataPath, and attaches it through a
 * file-provider content URI along with the same subject and body. Both need an Android player,
 * because they resolve the Android and UnityPlayer classes at run time.
 */
using UnityEngine;
using System.IO;

public class ShareButtonController : MonoBehaviour
{
    private static string subject = "Play and win free mobile credits";
    private static string body = "https://play.google.com/store/apps/details?id=com.example.sampleapp";
	public static void shareText() {
		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
		// setAction, setType and putExtra return the intent itself, so each call is typed as
		// returning an AndroidJavaObject and the result is discarded.
		intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject> ("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), body);
		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
		// The intent is started from the current activity, so the share sheet opens over the game.
		currentActivity.Call ("startActivity", intentObject);
	}
    public static void ShareImage(string nameImage)
    {
        // The Resources asset must be a Texture2D that script can read, or the cast or EncodeToPNG
        // fails.
        Texture2D img = (Texture2D)Resources.Load(nameImage);
        byte[] pngShareImage = img.EncodeToPNG();
        // The file name is the local time to the second, so two shares within the same second
        // write to the same file.
        string path = Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
        Debug.Log(path);
        File.WriteAllBytes(path, pngShareImage);

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
        // A content URI of the app's file provider (Plugins/Android), with the right to read it:
        // Android 7 and later refuse a file:// URI in an intent.
        AndroidJavaObject uriObject = new AndroidJavaClass("androidx.core.content.FileProvider").CallStatic<AndroidJavaObject>("getUriForFile",
            currentActivity, currentActivity.Call<string>("getPackageName") + ".fileprovider", new AndroidJavaObject("java.io.File", path));
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        intentObject.Call<AndroidJavaObject>("addFlags", intentClass.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION"));
        // The type is set after the extras and the stream, just before the intent is started.
        intentObject.Call<AndroidJavaObject>("setType", "image/png");
        currentActivity.Call("startActivity", intentObject);
    }
}
