// Stand-in for the phone SDK's IsolatedStorageSettings: the app's settings live in settings.json in the phone's folder,
// read when the app starts and written back when it closes.
using System.Text.Json;
using StandIn;

namespace System.IO.IsolatedStorage
{
    public class IsolatedStorageSettings : Dictionary<string, object>
    {
        static string FileName => Path.Combine(Device.Dir, "settings.json");

        public static IsolatedStorageSettings ApplicationSettings { get; private set; }

        public bool Contains(string key) => ContainsKey(key);

        public void Save() => File.WriteAllText(FileName, JsonSerializer.Serialize<Dictionary<string, object>>(this));

        internal static void Load()
        {
            ApplicationSettings = new IsolatedStorageSettings();
            if (!File.Exists(FileName)) return;
            foreach (var (key, value) in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FileName)))
                ApplicationSettings[key] = value.ValueKind switch { JsonValueKind.True => true, JsonValueKind.False => false, _ => value.ToString() };
        }
    }
}
