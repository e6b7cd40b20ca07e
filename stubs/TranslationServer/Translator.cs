// Stand-in translation engine: translates by the sentence pairs of the memory (source unchanged where none matches).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Core.ClientService.Model;
using Core.Model;

namespace TranslationServer
{
    public sealed class Translator
    {
        static readonly Regex SentenceRegex = new Regex(@"[^.!?。！？]+[.!?。！？]*\s*|\s+", RegexOptions.Compiled);
        readonly Dictionary<string, string> _pairs = new Dictionary<string, string>();

        public Translator(IEnumerable<KeyValuePair<string, string>> pairs)
        {
            foreach (var p in pairs)
            {
                _pairs[Normalize(p.Key)] = p.Value;
            }
        }

        /// <summary>Source and target of each translated unit, in order.</summary>
        public List<FileItem> Items { get; } = new List<FileItem>();

        public long Words { get; private set; }

        static string Normalize(string s)
        {
            return Regex.Replace(s ?? "", @"\s+", " ").Trim().ToLowerInvariant();
        }

        public string Translate(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return text;
            }
            var r = string.Join("\n", text.Split('\n').Select(TranslateLine));
            Words += CountWords(text);
            Items.Add(new FileItem { Id = Server.NewId(), SrcContent = text, TgtContent = r, EngineType = TranslateEngineType.UserMemoryLib });
            return r;
        }

        string TranslateLine(string line)
        {
            if (_pairs.TryGetValue(Normalize(line), out var whole))
            {
                return whole;
            }
            return SentenceRegex.Replace(line, m =>
            {
                var trail = m.Value.Substring(m.Value.TrimEnd().Length);
                return _pairs.TryGetValue(Normalize(m.Value), out var t) ? t + trail : m.Value;
            });
        }

        public static long CountWords(string text)
        {
            return Regex.Matches(text ?? "", @"[\u3040-\u30ff\u3400-\u9fff\uac00-\ud7af]|[^\s\u3040-\u30ff\u3400-\u9fff\uac00-\ud7af]+").Count;
        }

        public static LanguageType Detect(string text)
        {
            text = text ?? "";
            if (Regex.IsMatch(text, @"[\u3040-\u30ff]")) return LanguageType.ja;
            if (Regex.IsMatch(text, @"[\uac00-\ud7af]")) return LanguageType.ko;
            if (Regex.IsMatch(text, @"[\u3400-\u9fff]")) return LanguageType.zs;
            if (Regex.IsMatch(text, @"[\u0400-\u04ff]")) return LanguageType.ru;
            return Regex.IsMatch(text, @"[A-Za-z]") ? LanguageType.en : LanguageType.undefined;
        }

        public static FileType GetFileType(string path)
        {
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".pdf": return FileType.Pdf;
                case ".docx": return FileType.Docx;
                case ".xlsx": return FileType.Xlsx;
                case ".pptx": return FileType.Pptx;
                case ".odt": return FileType.Odt;
                case ".htm":
                case ".html": return FileType.Html;
                case ".png":
                case ".jpg":
                case ".jpeg":
                case ".bmp": return FileType.Image;
                default: return FileType.Txt;
            }
        }

        /// <summary>
        /// Writes the translation of srcPath to tgtPath: text files line by line, Office Open XML files text run by text run,
        /// other files unchanged. With pair, each translated line of a text file follows its source line.
        /// </summary>
        public void TranslateFile(string srcPath, string tgtPath, bool pair)
        {
            var ext = Path.GetExtension(srcPath).ToLowerInvariant();
            if (ext == ".docx" || ext == ".pptx" || ext == ".xlsx")
            {
                System.IO.File.Copy(srcPath, tgtPath, true);
                using (var zip = ZipFile.Open(tgtPath, ZipArchiveMode.Update))
                {
                    foreach (var entry in zip.Entries.Where(e => e.FullName == "word/document.xml" || e.FullName == "xl/sharedStrings.xml"
                        || e.FullName.StartsWith("ppt/slides/slide") && e.FullName.EndsWith(".xml")).ToList())
                    {
                        XDocument doc;
                        using (var s = entry.Open())
                        {
                            doc = XDocument.Load(s);
                        }
                        foreach (var t in doc.Descendants().Where(x => x.Name.LocalName == "t" && !x.HasElements))
                        {
                            t.Value = Translate(t.Value);
                        }
                        using (var s = entry.Open())
                        {
                            s.SetLength(0);
                            doc.Save(s);
                        }
                    }
                }
            }
            else if (GetFileType(srcPath) == FileType.Txt || GetFileType(srcPath) == FileType.Html)
            {
                var lines = System.IO.File.ReadAllLines(srcPath, Encoding.UTF8);
                System.IO.File.WriteAllLines(tgtPath, lines.SelectMany(l => pair && !string.IsNullOrWhiteSpace(l) ? new[] { l, Translate(l) } : new[] { Translate(l) }), new UTF8Encoding(false));
            }
            else
            {
                System.IO.File.Copy(srcPath, tgtPath, true);
            }
        }
    }
}
