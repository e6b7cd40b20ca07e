/*
 * Loads language packs as flat key-to-text dictionaries from XAML and caches the embedded ones by
 * culture name, loading all of them on first lookup. A Uri containing "xaml" is read from disk on
 * every call. Unknown names and unreadable files fall back to en-US, then to an empty dictionary.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;

namespace Client.Basic
{
    /// <summary>
    /// 界面语言管理：语言包为 Language/{语言}.xaml 的 ResourceDictionary（嵌入资源），或自定义的 xaml 文件
    /// </summary>
    public class LanguageManager
    {
        public const string DefaultCulture = "en-US";

        /// <summary>
        /// The XAML "x" namespace, used to read each entry's x:Key.
        /// </summary>
        private static readonly XNamespace XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";

        /// <summary>
        /// Case-insensitive keys, so "ZH-cn" finds "zh-CN".
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, string>> Languages = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// 是否是海外版（海外版替换产品名称）
        /// </summary>
        public static bool IsForeignVersion { get; set; }

        /// <summary>
        /// Built once at type initialization from the UI culture at that moment. SetUICulture does
        /// not change it.
        /// </summary>
        public static LangUnit Lang { get; set; } = new LangUnit(new Uri(Thread.CurrentThread.CurrentUICulture.Name, UriKind.RelativeOrAbsolute));

        /// <summary>
        /// 加载程序集内的全部语言包
        /// </summary>
        public static void LoadAssemblyResource()
        {
            var assembly = typeof(LanguageManager).Assembly;
            const string prefix = "Client.Basic.Language.";
            lock (Languages)
            {
                foreach (var name in assembly.GetManifestResourceNames().Where(n => n.StartsWith(prefix) && n.EndsWith(".xaml")))
                {
                    using (var stream = assembly.GetManifestResourceStream(name))
                    {
                        // "Client.Basic.Language.zh-CN.xaml" (32 chars) gives Substring(22, 5),
                        // which is "zh-CN". The indexer overwrites, so reloading is harmless.
                        Languages[name.Substring(prefix.Length, name.Length - prefix.Length - ".xaml".Length)] = Read(stream);
                    }
                }
            }
        }

        public static void SetUICulture(string culture)
        {
            var cultureInfo = new CultureInfo(culture);
            // An unknown name throws CultureNotFoundException. Also sets the default for threads
            // created later.
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
            CultureInfo.DefaultThreadCurrentUICulture = cultureInfo;
        }

        /// <summary>
        /// 取语言包：Source 含 xaml 为自定义语言包文件，否则为语言名；找不到时用英文
        /// </summary>
        internal static Dictionary<string, string> GetLanguage(Uri source)
        {
            if (source.OriginalString.Contains("xaml"))
            {
                try
                {
                    // Absolute file Uris use LocalPath. Relative paths resolve against the current
                    // directory.
                    var path = source.IsAbsoluteUri ? source.LocalPath : source.OriginalString;
                    using (var stream = File.OpenRead(path))
                    {
                        return Read(stream);
                    }
                }
                catch
                {
                    // Any failure, such as a missing file, bad XML or duplicate keys, falls back
                    // to the en-US pack.
                    return GetLanguage(DefaultCulture);
                }
            }
            return GetLanguage(source.OriginalString);
        }

        private static Dictionary<string, string> GetLanguage(string culture)
        {
            lock (Languages)
            {
                if (Languages.Count == 0)
                {
                    // The lock is reentrant, so the nested lock inside LoadAssemblyResource
                    // doesn't deadlock.
                    LoadAssemblyResource();
                }
                if (Languages.TryGetValue(culture, out var texts) || Languages.TryGetValue(DefaultCulture, out texts))
                {
                    // Returns the cached instance itself, so changes a caller makes to it alter
                    // the cache.
                    return texts;
                }
                return new Dictionary<string, string>();
            }
        }

        private static Dictionary<string, string> Read(Stream stream)
        {
            // Keeps only the root's direct children that have an x:Key. Duplicate keys make
            // ToDictionary throw.
            return XDocument.Load(stream).Root.Elements()
                .Where(e => e.Attribute(XamlNamespace + "Key") != null)
                .ToDictionary(e => e.Attribute(XamlNamespace + "Key").Value, e => e.Value);
        }
    }
}
