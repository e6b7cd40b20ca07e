// Stand-in translation server: file translation and PDF work as uploaded jobs, polled and downloaded.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Core.ClientService.DataContract;
using Core.Model;
using Core.Model.PdfConvert;

namespace TranslationServer
{
    public partial class ClientService
    {
        Job NewJob(Session s, Stream stream, FileLib lib)
        {
            var job = new Job { Id = Server.NewId(), FileLib = lib };
            var dir = Path.Combine(_server.DataDir, "jobs", job.Id.ToString());
            Directory.CreateDirectory(dir);
            var head = new byte[4];
            var n = stream.Read(head, 0, 4);
            stream.Position = 0;
            var ext = n == 4 && head[0] == '%' && head[1] == 'P' ? ".pdf" : n == 4 && head[0] == 'P' && head[1] == 'K' ? ".docx" : ".txt";
            job.SrcPath = Path.Combine(dir, lib?.Info.Name ?? "file" + job.Id + ext);
            using (var file = System.IO.File.Create(job.SrcPath))
            {
                stream.CopyTo(file);
            }
            _server.Jobs[job.Id] = job;
            return job;
        }

        Job GetJob(Session s, ulong fileId, Job last)
        {
            var job = fileId == 0 ? last : _server.Jobs.TryGetValue(fileId, out var j) ? j : null;
            return job ?? throw new DocumentHandlingException($"No uploaded file {fileId}.");
        }

        string JobPath(Job job, string fileName)
        {
            return Path.Combine(Path.GetDirectoryName(job.SrcPath), fileName);
        }

        static async Task Report(Func<double, Task> cb, double percent)
        {
            if (cb != null)
            {
                await cb(percent);
            }
        }

        #region translation

        void StartTranslate(Session s, Job job, LanguageType srcLang, LanguageType tgtLang, bool byFileItems)
        {
            job.Work = Task.Run(() =>
            {
                if (srcLang == LanguageType.undefined && Translator.GetFileType(job.SrcPath) == FileType.Txt)
                {
                    srcLang = Translator.Detect(System.IO.File.ReadAllText(job.SrcPath));
                }
                job.SrcLang = srcLang;
                job.TgtLang = tgtLang;
                var translator = NewTranslator(s, srcLang, tgtLang, byFileItems ? job.FileLib?.Items : null);
                translator.TranslateFile(job.SrcPath, JobPath(job, "Tgt" + Path.GetExtension(job.SrcPath)), false);
                if (translator.Words == 0 && Translator.GetFileType(job.SrcPath) != FileType.Pdf)
                {
                    throw new FileHasNoWordsException();
                }
                Charge(s, translator.Words);
                if (job.FileLib != null && !byFileItems)
                {
                    job.FileLib.Items = translator.Items;
                    job.FileLib.Info.SrcLanguageType = srcLang;
                    job.FileLib.Info.TgtLanguageType = tgtLang;
                }
            });
        }

        async Task PollTranslateAsync(Job job, Func<double, Task> prepare, Func<double, Task> translate)
        {
            await Report(prepare, 100);
            await job.Work;
            await Report(translate, 100);
        }

        /// <summary>
        /// The translated file in a zip as "Tgt.ext" (Pair: each source line followed by its translation).
        /// </summary>
        Stream TranslatedZip(Session s, Job job, bool pair)
        {
            var ext = Path.GetExtension(job.SrcPath);
            var tgt = JobPath(job, "Tgt" + ext);
            if (pair)
            {
                tgt = JobPath(job, "Pair" + ext);
                NewTranslator(s, job.SrcLang, job.TgtLang, job.FileLib?.Items).TranslateFile(job.SrcPath, tgt, true);
            }
            var ms = new MemoryStream();
            using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            {
                zip.CreateEntryFromFile(tgt, "Tgt" + ext);
            }
            ms.Position = 0;
            return ms;
        }

        #endregion

        #region pdf

        void StartPdf(Job job, PdfConvertStep step, Func<string> work)
        {
            job.Work = Task.Run(() =>
            {
                job.Outputs["Result"] = work();
                job.Result = new StepInfo<PdfConvertStep> { Index = (int)step, Name = step.ToString(), Percent = 100 };
            });
        }

        string Out(Job job, string suffix, string ext = null)
        {
            return JobPath(job, Path.GetFileNameWithoutExtension(job.SrcPath) + suffix + (ext ?? Path.GetExtension(job.SrcPath)));
        }

        /// <summary>Conversions PDFsharp cannot do answer with the source document.</summary>
        string Unconverted(Job job, bool zipped)
        {
            if (!zipped)
            {
                return job.SrcPath;
            }
            var path = Out(job, "", ".zip");
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                zip.CreateEntryFromFile(job.SrcPath, Path.GetFileName(job.SrcPath));
            }
            return path;
        }

        static int WordPageCount(string path)
        {
            if (Translator.GetFileType(path) == FileType.Pdf)
            {
                return PdfWork.PageCount(path);
            }
            using (var zip = ZipFile.OpenRead(path))
            {
                var app = zip.GetEntry("docProps/app.xml");
                if (app != null)
                {
                    using (var s = app.Open())
                    {
                        var pages = XDocument.Load(s).Descendants().FirstOrDefault(e => e.Name.LocalName == "Pages");
                        if (pages != null && int.TryParse(pages.Value, out var n) && n > 0)
                        {
                            return n;
                        }
                    }
                }
                var doc = zip.GetEntry("word/document.xml") ?? throw new FileTypeIsNotSupportedException();
                using (var s = doc.Open())
                {
                    return 1 + XDocument.Load(s).Descendants().Count(e => e.Name.LocalName == "br" && e.Attributes().Any(a => a.Name.LocalName == "type" && a.Value == "page"));
                }
            }
        }

        #endregion
    }
}
