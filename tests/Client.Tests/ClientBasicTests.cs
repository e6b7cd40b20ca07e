/*
 * Tests for LangUnit, which gives the client's UI strings by culture or from a language pack file.
 * Each test writes XAML resource dictionaries into a TestFolder and points LangUnit at them. The
 * assertions cover culture switching, keys missing from a pack, x:Null entries, the product-name
 * swap under the static LanguageManager.IsForeignVersion flag, and an unknown culture.
 */
using System;
using System.IO;
using Client.Basic;
using Xunit;

namespace Client.Tests
{
    public class ClientBasicTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder, and
        /// Dispose releases it afterwards.
        /// </summary>
        private readonly TestFolder _folder = new TestFolder();

        public void Dispose()
        {
            _folder.Dispose();
        }

        private Uri WritePack(string body)
        {
            // Wraps body in a WPF ResourceDictionary root that declares the presentation, x and
            // sys (mscorlib System) namespaces, so entries are written as sys:String elements
            // keyed by x:Key. The unique file name keeps several packs in one test from colliding,
            // and the absolute file Uri goes to LangUnit.Source or its constructor.
            var path = Path.Combine(_folder.Dir, Guid.NewGuid().ToString("N") + ".xaml");
            File.WriteAllText(path, "<ResourceDictionary xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" xmlns:sys=\"clr-namespace:System;assembly=mscorlib\">" + body + "</ResourceDictionary>");
            return new Uri(path);
        }

        [Fact]
        public void SwitchingLanguageChangesLangUnitText()
        {
            var lang = new LangUnit();
            lang.SetCulture("th-TH");
            Assert.Equal("ออก", lang.StringMenu_Exit);
            lang.SetCulture("en-US");
            Assert.Equal("Exit", lang.StringMenu_Exit);

            // The pack defines only the exit string, and the test expects a key the pack lacks,
            // such as the about string, to keep its English text.
            lang.Source = WritePack("<sys:String x:Key=\"StringMenu_Exit\">退出</sys:String>");
            Assert.Equal("退出", lang.StringMenu_Exit);
            Assert.Equal("About", lang.StringMenu_About);
        }

        [Fact]
        public void LanguagePackNullsAndForeignProductNames()
        {
            // The first entry's text is the literal x:Null, which the test expects to read back as
            // an empty string rather than as that text.
            var pack = WritePack("<sys:String x:Key=\"StringMenu_Exit\">x:Null</sys:String><sys:String x:Key=\"StringMenu_About\">关于云译通</sys:String>");
            var local = new LangUnit(pack);
            Assert.Equal("", local.StringMenu_Exit);
            Assert.Equal("关于云译通", local.StringMenu_About);

            // IsForeignVersion is static and shared by every test, so the finally resets it. While
            // it is set, a new LangUnit over the same pack is expected to swap the product name in
            // the text.
            LanguageManager.IsForeignVersion = true;
            try
            {
                Assert.Equal("关于TELBEZO", new LangUnit(pack).StringMenu_About);
            }
            finally
            {
                LanguageManager.IsForeignVersion = false;
            }
        }

        [Fact]
        public void UnknownCultureFallsBackToEnglish()
        {
            // The relative Uri names no known culture, and the test expects the English text as
            // the fallback.
            Assert.Equal("Exit", new LangUnit(new Uri("xx-XX", UriKind.Relative)).StringMenu_Exit);
        }
    }
}
