// Stand-in for the Windows Phone 7 platform: an app's isolated storage settings, one per app, kept
// in a file (IsolatedStore/<assembly>.json beside the program) and saved when the app closes, as
// the phone does. The values are the strings that the apps store.
using System.Collections.Generic;
using System.Text.Json;
using System.Windows;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        private static IsolatedStorageSettings applicationSettings;
        private readonly string file;
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        private IsolatedStorageSettings(string file)
        {
            this.file = file;

            if (File.Exists(file))
                values = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file));
        }

        public static IsolatedStorageSettings ApplicationSettings
        {
            get
            {
                if (applicationSettings == null)
                    applicationSettings = new IsolatedStorageSettings(Path.Combine(AppContext.BaseDirectory, "IsolatedStore",
                        Application.Current.GetType().Assembly.GetName().Name + ".json"));

                return applicationSettings;
            }
        }

        public object this[string key]
        {
            get { return values[key]; }
            set { values[key] = (string)value; }
        }

        public bool Contains(string key)
        {
            return values.ContainsKey(key);
        }

        internal static void SaveOnClose()
        {
            if (applicationSettings == null)
                return;

            Directory.CreateDirectory(Path.GetDirectoryName(applicationSettings.file));
            File.WriteAllText(applicationSettings.file, JsonSerializer.Serialize(applicationSettings.values));
        }
    }
}
