// Stand-in for WPFLocalizeExtension, outside code that no package registry serves. Only the members
// the program calls: LocalizeDictionary.Instance.Culture, which makes the chosen culture the UI
// culture for resource look-ups, and LocExtension.ResolveLocalizedValue, which resolves a key of
// the form "Assembly:Dictionary:Key" from that assembly's resources in that culture.
using System;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Threading;

namespace WPFLocalizeExtension.Engine
{
    public class LocalizeDictionary
    {
        public static LocalizeDictionary Instance { get; } = new LocalizeDictionary();

        CultureInfo m_culture = CultureInfo.CurrentUICulture;

        public CultureInfo Culture
        {
            get { return m_culture; }
            set
            {
                m_culture = value;
                CultureInfo.DefaultThreadCurrentUICulture = value;
                Thread.CurrentThread.CurrentUICulture = value;
            }
        }
    }
}

namespace WPFLocalizeExtension.Extensions
{
    public class LocExtension
    {
        readonly string m_key;

        public LocExtension(string key)
        {
            m_key = key;
        }

        public bool ResolveLocalizedValue<T>(out T value)
        {
            value = default(T);
            var parts = m_key.Split(':');
            if (parts.Length != 3) return false;

            var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == parts[0]);
            var resources = assembly?.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("." + parts[1] + ".resources"));
            if (resources == null) return false;

            var baseName = resources.Substring(0, resources.Length - ".resources".Length);
            var found = new ResourceManager(baseName, assembly).GetObject(parts[2], Engine.LocalizeDictionary.Instance.Culture);
            if (!(found is T)) return false;

            value = (T)found;
            return true;
        }
    }
}
