// Stand-in for the engine's plain types and services: vectors, application, screen, time, input,
// PlayerPrefs kept in a file, Resources read from the output folder, audio, fonts, random, log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public override string ToString()
        {
            // Rounds each part to a whole number, whereas Unity prints decimals.
            return string.Format("({0:0}, {1:0}, {2:0})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity = new Quaternion();
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        // The game is an Android build, so purchases go to the billing SDKs.
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string loadedLevelName { get { return Engine.s_strLoadedLevel; } }

        public static void LoadLevel(string strName)
        {
            Engine.s_strPendingLevel = strName;
        }

        public static void OpenURL(string strUrl)
        {
            // Only logs the address, where Unity opens it in the device's browser.
            Debug.Log("OpenURL " + strUrl);
        }

        public static void Quit()
        {
            // Only raises Engine.IsQuit for the host to see, where Unity ends the application.
            Engine.IsQuit = true;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed portrait size, where Unity reports the real display.
        /// </summary>
        public static int width = 720;
        public static int height = 1280;
        public static int sleepTimeout;
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at a thirtieth of a second, where Unity measures each frame.
        /// </summary>
        public static float deltaTime = 1 / 30f;
    }

    public enum KeyCode { Escape, A, D, S }

    public enum TouchPhase { Began }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        public static int touchCount { get { return Engine.s_listTouch.Count; } }

        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.s_setKeyDown.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return Engine.s_setKeyUp.Contains(key);
        }

        public static Touch GetTouch(int nIndex)
        {
            return Engine.s_listTouch[nIndex];
        }
    }

    // Kept in one JSON file; Load points it at a path and reads what is there.
    public static class PlayerPrefs
    {
        private static string s_strPath;
        private static Dictionary<string, string> s_dicValue = new Dictionary<string, string>();

        public static void Load(string strPath)
        {
            s_strPath = strPath;
            s_dicValue = File.Exists(strPath)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(strPath))
                : new Dictionary<string, string>();
        }

        public static bool HasKey(string strKey)
        {
            return s_dicValue.ContainsKey(strKey);
        }

        public static string GetString(string strKey)
        {
            string strValue;
            return s_dicValue.TryGetValue(strKey, out strValue) ? strValue : "";
        }

        public static void SetString(string strKey, string strValue)
        {
            s_dicValue[strKey] = strValue;
            // Rewrites the file on every set once Load has given a path, where Unity keeps changes
            // in memory until PlayerPrefs.Save or quit.
            if (s_strPath != null)
                File.WriteAllText(s_strPath, JsonConvert.SerializeObject(s_dicValue));
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        // Reads src/Resources as copied beside the program; the extension is not part of the path.
        public static Object Load(string strPath)
        {
            string strDir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(strPath));
            string strFile = Directory.Exists(strDir)
                ? Directory.GetFiles(strDir, Path.GetFileName(strPath) + ".*").FirstOrDefault()
                : null;
            if (strFile == null)
                return null;
            return new TextAsset { name = strPath, text = File.ReadAllText(strFile) };
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    // Plays nothing: it only keeps time, so a clip counts as playing for its length.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float pitch = 1;
        private bool m_bPlaying;
        private float m_fStart;

        public bool isPlaying
        {
            get { return m_bPlaying && clip != null && Engine.s_fTime - m_fStart < clip.length; }
        }

        public void Play()
        {
            m_bPlaying = true;
            m_fStart = Engine.s_fTime;
        }

        public void Stop()
        {
            m_bPlaying = false;
        }

        public void Pause()
        {
            m_bPlaying = false;
        }
    }

    public class Font : Object
    {
    }

    public enum FontStyle { Normal }

    public struct LayerMask
    {
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 0, so every run draws the same numbers, unlike Unity, which seeds itself
        /// differently each run.
        /// </summary>
        private static System.Random s_rand = new System.Random(0);

        public static int Range(int nMin, int nMax)
        {
            return s_rand.Next(nMin, nMax);
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float m_fSeconds;

        public WaitForSeconds(float fSeconds)
        {
            m_fSeconds = fSeconds;
        }
    }

    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Engine.Errors.Add(message.ToString());
            Console.Error.WriteLine(message);
        }
    }

    public class AndroidJavaObject
    {
    }
}
