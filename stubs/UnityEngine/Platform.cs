// Stand-in for Unity's platform services (UnityEngine: Time, PlayerPrefs, Application, QualitySettings, Debug,
// Social), not Unity itself. PlayerPrefs are kept in a JSON file: the path in RAFTING3D_PREFS, else
// <local application data>/Rafting3d/PlayerPrefs.json. Social is a plain sign-in stand-in that prints what it is asked.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>
        /// Every read gives the fixed engine step times timeScale, so it never varies with real
        /// frame time. Unity reports the time since the last frame, or the fixed timestep inside
        /// FixedUpdate, scaled by timeScale.
        /// </summary>
        public static float deltaTime { get { return Engine.FixedStep * timeScale; } }

        internal static double elapsed;

        /// <summary>Scaled seconds since the world started.</summary>
        public static float time { get { return (float)elapsed; } }
    }

    public static class PlayerPrefs
    {
        private static string file;
        private static Dictionary<string, object> values;

        internal static void Use(string path)
        {
            file = path;
            values = null;
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values != null)
                    return values;
                file = file ?? Environment.GetEnvironmentVariable("RAFTING3D_PREFS")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Rafting3d", "PlayerPrefs.json");
                values = new Dictionary<string, object>();
                if (File.Exists(file))
                    foreach (var p in JsonDocument.Parse(File.ReadAllText(file)).RootElement.EnumerateObject())
                        values[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? (object)p.Value.GetInt32() : p.Value.GetString();
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Each SetInt, SetString and DeleteKey rewrites the whole JSON file straight away.
            // Unity keeps changes in memory and writes them to disk on Save or when the
            // application quits.
            Save();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object value;
            return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllText(file, JsonSerializer.Serialize(Values));
        }
    }

    public static class Application
    {
        public static int targetFrameRate;

        public static NetworkReachability internetReachability
        {
            // Any available network is reported as a local area network, and nothing is ever
            // reported as reachable through a carrier data network, unlike Unity on mobile
            // devices.
            get { return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage language;
                if (CultureInfo.CurrentUICulture.Equals(CultureInfo.InvariantCulture))
                    return SystemLanguage.Unknown; // no culture set, or no culture data (invariant globalization)
                var name = CultureInfo.GetCultureInfo(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName).EnglishName;
                return Enum.TryParse(name, out language) ? language : SystemLanguage.Unknown;
            }
        }

        public static void OpenURL(string url)
        {
            Engine.Print("[open url] " + url);
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Print(Convert.ToString(message));
        }

        public static void LogError(object message)
        {
            Engine.Print("Error: " + message);
        }
    }

    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();

        public static void ShowAchievementsUI()
        {
            Engine.Print("[Social] achievements screen for " + localUser.userName);
        }

        public static void ShowLeaderboardUI()
        {
            Engine.Print("[Social] leaderboard screen for " + localUser.userName);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Engine.Print("[Social] report score " + score + " to " + board);
            callback(localUser.authenticated);
        }
    }

    public sealed class LocalUser
    {
        public bool authenticated { get; internal set; }

        public string userName { get { return authenticated ? Environment.UserName : "nobody"; } }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Engine.Print("[Social] signed in as " + userName);
            callback(true);
        }
    }
}
