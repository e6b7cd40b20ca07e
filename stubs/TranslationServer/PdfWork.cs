// Stand-in PDF engine: the PDF operations PDFsharp does (merge, split, extract pages, rotate, encrypt, decrypt, page count).
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Core.Model;
using Core.Model.PdfConvert;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace TranslationServer
{
    public static class PdfWork
    {
        static PdfDocument Open(string path, PdfDocumentOpenMode mode, string password = null)
        {
            try
            {
                return password == null ? PdfReader.Open(path, mode) : PdfReader.Open(path, password, mode);
            }
            catch (PdfReaderException e) when (e.Message.ToLowerInvariant().Contains("password"))
            {
                throw new PdfIsEncryptedException(e.Message);
            }
            catch (PdfReaderException e)
            {
                throw new PdfInvalidException(e.Message);
            }
        }

        static string Save(PdfDocument doc, string path)
        {
            doc.Save(path);
            doc.Dispose();
            return path;
        }

        static PdfDocument Copy(IEnumerable<string> srcPaths, System.Func<int, bool> keepPage)
        {
            var doc = new PdfDocument();
            foreach (var src in srcPaths)
            {
                using (var input = Open(src, PdfDocumentOpenMode.Import))
                {
                    for (var i = 0; i < input.PageCount; i++)
                    {
                        if (keepPage(i + 1))
                        {
                            doc.AddPage(input.Pages[i]);
                        }
                    }
                }
            }
            if (doc.PageCount == 0)
            {
                throw new PagesIsNotEnoughException("No page was chosen.");
            }
            return doc;
        }

        public static string Merge(IList<string> srcPaths, string tgtPath)
        {
            return Save(Copy(srcPaths, p => true), tgtPath);
        }

        public static string ExtractPages(string srcPath, IList<int> pageNumList, string tgtPath)
        {
            return Save(Copy(new[] { srcPath }, pageNumList.Contains), tgtPath);
        }

        /// <summary>
        /// Splits before each page number in pageNumList; the parts go into a zip at tgtZipPath.
        /// </summary>
        public static string Split(string srcPath, IList<int> pageNumList, string tgtZipPath)
        {
            int count;
            using (var input = Open(srcPath, PdfDocumentOpenMode.Import))
            {
                count = input.PageCount;
            }
            var starts = new[] { 1 }.Concat(pageNumList.Where(p => p > 1 && p <= count)).Distinct().OrderBy(p => p).ToList();
            var name = Path.GetFileNameWithoutExtension(tgtZipPath);
            using (var zip = ZipFile.Open(tgtZipPath, ZipArchiveMode.Create))
            {
                for (var i = 0; i < starts.Count; i++)
                {
                    var from = starts[i];
                    var to = i + 1 < starts.Count ? starts[i + 1] - 1 : count;
                    var part = Path.Combine(Path.GetDirectoryName(tgtZipPath), $"{name}_{from}-{to}.pdf");
                    Save(Copy(new[] { srcPath }, p => p >= from && p <= to), part);
                    zip.CreateEntryFromFile(part, Path.GetFileName(part));
                    File.Delete(part);
                }
            }
            return tgtZipPath;
        }

        public static string Rotate(string srcPath, IList<PdfPageRotate> rotateList, string tgtPath)
        {
            var doc = Open(srcPath, PdfDocumentOpenMode.Modify);
            foreach (var r in rotateList.Where(r => r.PageNum >= 1 && r.PageNum <= doc.PageCount))
            {
                var page = doc.Pages[r.PageNum - 1];
                page.Rotate = ((page.Rotate + (int)System.Math.Round(r.RotateDegree / 90.0) * 90) % 360 + 360) % 360;
            }
            return Save(doc, tgtPath);
        }

        public static string Encrypt(string srcPath, string openPwd, string modifyPwd, string tgtPath)
        {
            var doc = Open(srcPath, PdfDocumentOpenMode.Modify);
            doc.SecuritySettings.UserPassword = openPwd ?? "";
            doc.SecuritySettings.OwnerPassword = string.IsNullOrEmpty(modifyPwd) ? openPwd : modifyPwd;
            return Save(doc, tgtPath);
        }

        public static string Decrypt(string srcPath, string openPwd, string modifyPwd, string tgtPath)
        {
            var doc = Open(srcPath, PdfDocumentOpenMode.Modify, string.IsNullOrEmpty(modifyPwd) ? openPwd ?? "" : modifyPwd);
            doc.SecurityHandler.SetEncryptionToNoneAndResetPasswords();
            return Save(doc, tgtPath);
        }

        public static int PageCount(string srcPath)
        {
            using (var doc = Open(srcPath, PdfDocumentOpenMode.Import))
            {
                return doc.PageCount;
            }
        }
    }
}
