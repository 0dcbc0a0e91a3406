// Stand-in for the phone: AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy,
// AndroidJavaRunnable and AndroidJavaException. Calls answer defaults, or a new object for an
// object result. AndroidPhone holds what a test can see or drive: the intents started, the
// apps that are not installed, the shown date picker, and the music folder. As on Android 7 and
// later, an intent carrying a file:// URI is refused; the app's file provider gives content URIs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message)
        {
        }
    }

    // What an android.content.Intent was given before startActivity.
    public class AndroidIntent
    {
        public string Action;
        public string Type;
        public string Package;
        public int Flags;
        public readonly Dictionary<string, string> Extras = new Dictionary<string, string>();
    }

    public static class AndroidPhone
    {
        // The package name of the app, as the activity's getPackageName answers it.
        public const string PackageName = "com.example.game";

        // Intent.FLAG_GRANT_READ_URI_PERMISSION.
        public const int FlagGrantReadUriPermission = 1;

        // Every intent startActivity was called with, in order.
        public static readonly List<AndroidIntent> StartedIntents = new List<AndroidIntent>();

        // Packages that are not installed: startActivity of an intent set to one of them throws,
        // as Android's ActivityNotFoundException does.
        public static readonly HashSet<string> MissingPackages = new HashSet<string>();

        // The DatePickerDialog last shown and not yet picked, else null.
        public static AndroidJavaObject ShownDatePicker { get; internal set; }

        // Picks a date (month 1-12) in the shown dialog: calls its listener's onDateSet with
        // Android's 0-based month. False when no dialog is shown.
        public static bool PickDate(int year, int month, int day)
        {
            AndroidJavaObject dialog = ShownDatePicker;
            if (dialog == null)
            {
                return false;
            }
            ShownDatePicker = null;
            AndroidJavaProxy listener = null;
            foreach (object arg in dialog.arguments)
            {
                if (arg is AndroidJavaProxy)
                {
                    listener = (AndroidJavaProxy)arg;
                }
            }
            if (listener == null)
            {
                return false;
            }
            listener.Invoke("onDateSet", new object[] { dialog, year, month - 1, day });
            return true;
        }

        // The setting MUSIC_FOLDER: the folder whose audio files the phone's music list holds.
        public static string MusicFolder
        {
            get { return Environment.GetEnvironmentVariable("MUSIC_FOLDER"); }
        }

        // The answer of enet.utils.musicplayer.MusicHelper.getAllSongsInfo:
        // {"songs":[{"title","artist","data"}]}, data being the file's full path.
        internal static string SongsJson()
        {
            JsonArray songs = new JsonArray();
            string folder = MusicFolder;
            if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
            {
                List<string> files = new List<string>();
                foreach (string file in Directory.GetFiles(folder))
                {
                    string extension = Path.GetExtension(file).ToLowerInvariant();
                    if (extension == ".mp3" || extension == ".ogg" || extension == ".wav" || extension == ".m4a")
                    {
                        files.Add(Path.GetFullPath(file));
                    }
                }
                files.Sort(StringComparer.Ordinal);
                foreach (string file in files)
                {
                    JsonObject song = new JsonObject();
                    song["title"] = Path.GetFileNameWithoutExtension(file);
                    song["artist"] = "<unknown>";
                    song["data"] = file;
                    songs.Add(song);
                }
            }
            JsonObject root = new JsonObject();
            root["songs"] = songs;
            return root.ToJsonString();
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        private static AndroidJavaObject activity;

        private readonly string javaClass;
        internal readonly object[] arguments;
        internal AndroidIntent intent;
        private string textValue;

        /// <summary>
        /// Any class name is taken and no Java object is made here; Unity's constructor creates the
        /// Java object and throws AndroidJavaException when the class or a matching constructor is
        /// missing.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            javaClass = className;
            arguments = args ?? new object[0];
            if (className == "android.content.Intent")
            {
                intent = new AndroidIntent();
            }
        }

        public void Call(string methodName, params object[] args)
        {
            Dispatch(methodName, args ?? new object[0], typeof(void));
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)Dispatch(methodName, args ?? new object[0], typeof(T));
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)DispatchStatic(methodName, args ?? new object[0], typeof(T));
        }

        // A string field answers its own name (e.g. "ACTION_SEND").
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject) && javaClass == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                if (activity == null)
                {
                    activity = new AndroidJavaObject("android.app.Activity");
                }
                return (T)(object)activity;
            }
            if (typeof(T) == typeof(int) && fieldName == "FLAG_GRANT_READ_URI_PERMISSION")
            {
                return (T)(object)AndroidPhone.FlagGrantReadUriPermission;
            }
            // Unity instead returns the Java field's value, such as the action string itself,
            // rather than the field's name.
            if (typeof(T) == typeof(string))
            {
                return (T)(object)fieldName;
            }
            return (T)DefaultResult(typeof(T));
        }

        private object Dispatch(string methodName, object[] args, Type resultType)
        {
            if (intent != null)
            {
                switch (methodName)
                {
                    case "setAction":
                        intent.Action = Text(args, 0);
                        return this;
                    case "setType":
                        intent.Type = Text(args, 0);
                        return this;
                    case "setPackage":
                        intent.Package = Text(args, 0);
                        return this;
                    case "putExtra":
                        intent.Extras[Text(args, 0) ?? string.Empty] = Text(args, 1);
                        return this;
                    case "addFlags":
                        intent.Flags |= Convert.ToInt32(args[0]);
                        return this;
                }
            }
            // The runnable runs at once on the calling thread, before runOnUiThread returns; on
            // Android it is posted to the UI thread and runs later unless the caller is already on
            // that thread.
            if (methodName == "runOnUiThread" && args.Length > 0 && args[0] is AndroidJavaRunnable)
            {
                ((AndroidJavaRunnable)args[0])();
                return null;
            }
            if (methodName == "startActivity" && args.Length > 0 && args[0] is AndroidJavaObject)
            {
                AndroidIntent started = ((AndroidJavaObject)args[0]).intent ?? new AndroidIntent();
                foreach (string extra in started.Extras.Values)
                {
                    if (extra != null && extra.StartsWith("file://", StringComparison.Ordinal))
                    {
                        throw new AndroidJavaException("android.os.FileUriExposedException: " + extra + " exposed beyond app through ClipData.Item.getUri()");
                    }
                }
                if (started.Package != null && AndroidPhone.MissingPackages.Contains(started.Package))
                {
                    throw new AndroidJavaException("android.content.ActivityNotFoundException: No Activity found to handle Intent { pkg=" + started.Package + " }");
                }
                AndroidPhone.StartedIntents.Add(started);
                return null;
            }
            if (javaClass == "android.app.Activity" && methodName == "getPackageName")
            {
                return AndroidPhone.PackageName;
            }
            if (javaClass == "android.app.DatePickerDialog" && methodName == "show")
            {
                AndroidPhone.ShownDatePicker = this;
                return null;
            }
            if (javaClass == "enet.utils.musicplayer.MusicHelper" && methodName == "getAllSongsInfo")
            {
                return AndroidPhone.SongsJson();
            }
            // A method this stub does not handle runs nothing and answers a default (null, zero,
            // false or a new plain object); Unity throws AndroidJavaException when the Java method
            // does not exist, and for an object result a Java null gives a null AndroidJavaObject,
            // not a new one.
            return DefaultResult(resultType);
        }

        private object DispatchStatic(string methodName, object[] args, Type resultType)
        {
            if (javaClass == "android.net.Uri" && methodName == "parse")
            {
                AndroidJavaObject uri = new AndroidJavaObject("android.net.Uri");
                uri.textValue = Text(args, 0);
                return uri;
            }
            // FileProvider.getUriForFile(context, authority, file): content://AUTHORITY/files/NAME.
            if (javaClass == "androidx.core.content.FileProvider" && methodName == "getUriForFile")
            {
                AndroidJavaObject uri = new AndroidJavaObject("android.net.Uri");
                uri.textValue = "content://" + Text(args, 1) + "/files/" + Path.GetFileName(Text(((AndroidJavaObject)args[2]).arguments, 0));
                return uri;
            }
            // Static calls other than these two fall back the same way, with no check that the
            // method exists.
            return DefaultResult(resultType);
        }

        private static string Text(object[] args, int index)
        {
            if (index >= args.Length || args[index] == null)
            {
                return null;
            }
            return Convert.ToString(args[index], System.Globalization.CultureInfo.InvariantCulture);
        }

        private static object DefaultResult(Type resultType)
        {
            if (resultType == typeof(void))
            {
                return null;
            }
            if (resultType == typeof(AndroidJavaObject))
            {
                return new AndroidJavaObject("java.lang.Object");
            }
            if (resultType.IsValueType)
            {
                return Activator.CreateInstance(resultType);
            }
            return null;
        }

        public override string ToString()
        {
            return textValue ?? javaClass;
        }

        /// <summary>
        /// Empty in this stub; Unity's Dispose releases the reference it holds to the Java object.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            this.javaInterface = javaInterface;
        }

        // As in Unity: calls this object's method of that name (any access) with the arguments.
        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            object[] actual = args ?? new object[0];
            for (Type t = GetType(); t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == methodName && m.GetParameters().Length == actual.Length)
                    {
                        try
                        {
                            return m.Invoke(this, actual) as AndroidJavaObject;
                        }
                        catch (TargetInvocationException e)
                        {
                            ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
                        }
                    }
                }
            }
            throw new AndroidJavaException("No such proxy method: " + javaInterface + "." + methodName);
        }
    }
}
