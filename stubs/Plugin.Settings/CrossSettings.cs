// Stand-in for the Xam.Plugins.Settings package (not served here): only the members that
// WebPageApp calls. Values are kept in one XML file under the user's local application data
// folder, so that they last from run to run as a phone's preferences do.
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static FileSettings Current { get; } = new FileSettings();
    }

    public class FileSettings
    {
        readonly object fileLock = new object();

        static string FilePath => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
            "WebPageApp", "Settings.xml");

        public Guid GetValueOrDefault(string key, Guid defaultValue)
        {
            var value = Read(key);
            return value == null ? defaultValue : Guid.Parse(value);
        }

        public string GetValueOrDefault(string key, string defaultValue) => Read(key) ?? defaultValue;

        public bool AddOrUpdateValue(string key, Guid value) => Write(key, value.ToString());

        public bool AddOrUpdateValue(string key, string value) => Write(key, value);

        string Read(string key)
        {
            lock (fileLock)
                return (string)Load().Elements("value").FirstOrDefault(e => (string)e.Attribute("key") == key);
        }

        bool Write(string key, string value)
        {
            lock (fileLock)
            {
                var settings = Load();
                settings.Elements("value").Where(e => (string)e.Attribute("key") == key).Remove();
                settings.Add(new XElement("value", new XAttribute("key", key), value));
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                // Line ends are written as entities, so that a value is read back as it was written.
                using (var writer = XmlWriter.Create(FilePath, new XmlWriterSettings { Indent = true, NewLineHandling = NewLineHandling.Entitize }))
                    settings.Save(writer);
                return true;
            }
        }

        static XElement Load() => File.Exists(FilePath) ? XElement.Load(FilePath) : new XElement("settings");
    }
}
