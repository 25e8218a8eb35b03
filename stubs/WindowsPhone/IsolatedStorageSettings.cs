// Stand-in for the phone's IsolatedStorageSettings: a dictionary of strings kept in a file of the
// app's isolated storage, read on each access and written on each change, so that it survives a
// restart. See shared/DESIGN.md.
using System.Collections.Generic;
using System.Text.Json;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        private const string FileName = "ApplicationSettings.json";

        public static IsolatedStorageSettings ApplicationSettings { get; } = new IsolatedStorageSettings();

        private IsolatedStorageSettings()
        {
        }

        public object this[string key]
        {
            get
            {
                if (!Load().TryGetValue(key, out string value))
                    throw new KeyNotFoundException("The settings hold no key " + key);
                return value;
            }
            set
            {
                Dictionary<string, string> settings = Load();
                // Only strings can be stored: the cast throws for any other value, whereas the
                // phone's settings keep any serializable object.
                settings[key] = (string)value;
                Save(settings);
            }
        }

        public void Add(string key, object value)
        {
            Dictionary<string, string> settings = Load();
            settings.Add(key, (string)value);
            Save(settings);
        }

        private static Dictionary<string, string> Load()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!store.FileExists(FileName))
                    return new Dictionary<string, string>();
                using (Stream stream = store.OpenFile(FileName, FileMode.Open))
                    return JsonSerializer.Deserialize<Dictionary<string, string>>(stream);
            }
        }

        private static void Save(Dictionary<string, string> settings)
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (Stream stream = store.OpenFile(FileName, FileMode.Create))
                JsonSerializer.Serialize(stream, settings);
        }
    }
}
