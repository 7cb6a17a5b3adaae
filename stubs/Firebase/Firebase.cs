// Replacement for the Firebase SDK (Firebase, Firebase.RemoteConfig, Firebase.Analytics): Remote
// Config serves the published values from a local JSON file that a setting names; Analytics
// records and prints each event. Members the game calls only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableDisabled, UnavailableInvalid, UnavailableMissing, UnavailablePermission, UnavailableUpdaterequired, UnavailableUpdating, UnavailableOther }

    public static class FirebaseApp
    {
        /// <summary>Everything the replacement needs is in the program, so the check always finds it available.</summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() => Task.FromResult(DependencyStatus.Available);
    }
}

namespace Firebase.RemoteConfig
{
    public enum LastFetchStatus { Success, Failure, Pending }
    public enum FetchFailureReason { Invalid, Throttled, Error }

    public class ConfigSettings { public bool IsDeveloperMode { get; set; } }

    public class ConfigInfo
    {
        public LastFetchStatus LastFetchStatus { get; internal set; } = LastFetchStatus.Pending;
        public FetchFailureReason LastFetchFailureReason { get; internal set; } = FetchFailureReason.Invalid;
        public DateTime FetchTime { get; internal set; }
        public DateTime ThrottledEndTime { get; internal set; }
    }

    public struct ConfigValue
    {
        readonly string m_value;
        internal ConfigValue(string value) { m_value = value ?? ""; }
        public string StringValue => m_value ?? "";
        public double DoubleValue => double.TryParse(m_value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double d) ? d : 0;
    }

    public static class FirebaseRemoteConfig
    {
        /// <summary>The JSON file of published parameter values (the host's --remote-config).</summary>
        public static string PublishedValuesFile;
        static readonly Dictionary<string, string> s_defaults = new Dictionary<string, string>();
        static Dictionary<string, string> s_fetched, s_active = new Dictionary<string, string>();
        public static ConfigInfo Info { get; } = new ConfigInfo();
        /// <summary>Developer mode lifts the service's fetch throttling; this replacement never throttles.</summary>
        public static ConfigSettings Settings { get; set; } = new ConfigSettings();

        public static void SetDefaults(IDictionary<string, object> defaults)
        {
            s_defaults.Clear();
            foreach (KeyValuePair<string, object> p in defaults) s_defaults[p.Key] = Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>The active value, else the default, else zero/empty.</summary>
        public static ConfigValue GetValue(string key) =>
            new ConfigValue(s_active.TryGetValue(key, out string v) ? v : s_defaults.TryGetValue(key, out string d) ? d : "");

        /// <summary>Reads the published file; a missing file fails the fetch with FetchFailureReason.Error.</summary>
        public static Task FetchAsync(TimeSpan cacheExpiration)
        {
            try
            {
                if (string.IsNullOrEmpty(PublishedValuesFile) || !File.Exists(PublishedValuesFile))
                    throw new FileNotFoundException("no published Remote Config values", PublishedValuesFile);
                var values = new Dictionary<string, string>();
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(PublishedValuesFile)))
                    foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                        values[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
                s_fetched = values;
                Info.LastFetchStatus = LastFetchStatus.Success;
                Info.FetchTime = DateTime.UtcNow;
                return Task.CompletedTask;
            }
            catch (Exception e)
            {
                Info.LastFetchStatus = LastFetchStatus.Failure;
                Info.LastFetchFailureReason = FetchFailureReason.Error;
                return Task.FromException(e);
            }
        }

        /// <summary>Makes the fetched values the active ones.</summary>
        public static bool ActivateFetched()
        {
            if (s_fetched == null) return false;
            s_active = s_fetched;
            s_fetched = null;
            return true;
        }
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        /// <summary>Every event logged in this run, in order.</summary>
        public static readonly List<string> LoggedEvents = new List<string>();

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            string line = name + " " + parameterName + "=" + parameterValue;
            LoggedEvents.Add(line);
            UnityEngine.Engine.Out.WriteLine("[analytics] " + line);
        }
    }
}
