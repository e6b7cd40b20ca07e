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
        Job NewJob(Stream stream, FileLib lib)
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

        Job GetJob(ulong fileId, Job last)
        {
            var job = fileId == 0 ? last : _server.Jobs.TryGetValue(fileId, out var j) ? j : null;
            return job ?? throw new DocumentHandlingException($"No uploaded file {fileId}.");
        }

        Job StartedJob(ulong fileId, Job last)
        {
            var job = GetJob(fileId, last);
            return job.Work == null ? throw new DocumentHandlingException($"Nothing was asked of file {job.Id}.") : job;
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
                if (Translator.GetFileType(job.SrcPath) == FileType.Image)
                {
                    throw new NotSupportOcrException();
                }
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
                job.Result = new StepInfo<PdfConvertStep>(step, 100);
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
        #region contract: translation

        public Task<PreTranslateFileResult> PreTranslateFileAsync(PreTranslateFileParam param, Stream stream, Func<StepInfo, Task> cb, CancellationToken token)
        {
            throw new NotImplementedException();
        }

        public Task<FileResult> MergeFileAsync(Func<StepInfo, Task> cb, CancellationToken token)
        {
            throw new NotImplementedException();
        }

        public Task<FileResult> TranslateFileByFileLibIdAsync(ExportFileParam param, Func<StepInfo, Task> cb, CancellationToken token)
        {
            throw new NotImplementedException();
        }

        public Task<FileResult> PdfConvertAsync(PdfConvertParam param, Stream stream, Func<StepInfo, Task> cb, CancellationToken token)
        {
            throw new NotImplementedException();
        }

        public async Task<UploadFileResult> UploadTranslateFileAsync(Stream stream, Func<double, Task> cb, CancellationToken token)
        {
            var s = Current();
            var job = NewJob(stream, s.PendingFileLib);
            s.PendingFileLib = null;
            s.LastTranslateJob = job;
            await Report(cb, 100);
            return new UploadFileResult { FileId = job.Id };
        }

        /// <summary>
        /// Starts the translation of an uploaded file; the file joins the account's file libraries.
        /// </summary>
        public Task TranslateFileAsync(ulong fileId, LanguageType srcLang, LanguageType tgtLang, PreTranslateFileParam option, string engineType, string trtConfig)
        {
            var s = Current();
            var job = GetJob(fileId, null);
            job.Option = option;
            if (job.FileLib == null && !string.IsNullOrEmpty(option?.FileName))
            {
                var named = JobPath(job, Path.GetFileName(option.FileName));
                System.IO.File.Move(job.SrcPath, named);
                job.SrcPath = named;
            }
            if (job.FileLib == null)
            {
                job.FileLib = new FileLib
                {
                    Owner = s.Account.UserName,
                    SrcPath = job.SrcPath,
                    Info = new Core.ClientService.Model.File
                    {
                        Id = job.Id, Name = Path.GetFileName(job.SrcPath), FileType = Translator.GetFileType(job.SrcPath),
                        SrcLanguageType = srcLang, TgtLanguageType = tgtLang, CreateTime = DateTimeOffset.Now
                    }
                };
                lock (_server.FileLibs)
                {
                    _server.FileLibs.Add(job.FileLib);
                }
            }
            StartTranslate(s, job, option?.IsDetectSrcLanguage == true ? LanguageType.undefined : srcLang, tgtLang, false);
            return Task.CompletedTask;
        }

        public async Task<PollingTranslateStepResult> PollingTranslateStepAsync(ulong fileId, Func<double, Task> prepareCb, Func<double, Task> translateCb, CancellationToken token)
        {
            var s = Current();
            await PollTranslateAsync(StartedJob(fileId, s.LastTranslateJob), prepareCb, translateCb);
            return new PollingTranslateStepResult { StepInfo = new StepInfo<FileStep>(FileStep.Finished, 100), SplitCount = 1 };
        }

        /// <summary>
        /// A file library's source, to be uploaded again and translated by the items of the library.
        /// </summary>
        public Task<PreTranslateFileResult> TranslateMemoryFileForTempAsync(TranslateMemoryFileParam param)
        {
            var s = Current();
            s.PendingFileLib = FileLib(s, param.FileLibId);
            return Task.FromResult(new PreTranslateFileResult { SrcPath = s.PendingFileLib.SrcPath });
        }

        public async Task<PollingTranslateStepResult> PollingTranslateStepForMemoryAsync(ulong fileId, Func<double, Task> prepareCb, Func<double, Task> translateCb, CancellationToken token)
        {
            var s = Current();
            var job = GetJob(fileId, s.LastTranslateJob);
            if (job.Work == null)
            {
                var lib = job.FileLib ?? throw new DocumentHandlingException($"File {fileId} belongs to no file library.");
                StartTranslate(s, job, lib.Info.SrcLanguageType, lib.Info.TgtLanguageType, true);
            }
            await PollTranslateAsync(job, prepareCb, translateCb);
            return new PollingTranslateStepResult { StepInfo = new StepInfo<FileStep>(FileStep.Finished, 100), SplitCount = 1 };
        }

        public async Task<FileResult> DownloadTranslateFileAsync(DownloadTranslateFileParam param, Func<double, Task> cb, CancellationToken token)
        {
            var s = Current();
            var job = StartedJob(param.FileId, s.LastTranslateJob);
            await job.Work;
            var name = Path.GetFileName(job.SrcPath);
            FileResult r;
            switch (param.DownloadType)
            {
                case DownloadType.SrcSplit1:
                    r = new FileResult { FileName = name, Stream = System.IO.File.OpenRead(job.SrcPath) };
                    break;
                case DownloadType.TgtFile:
                case DownloadType.TgtMerged:
                    r = new FileResult { FileName = name, Stream = TranslatedZip(s, job, false) };
                    break;
                default:
                    r = new FileResult { FileName = Path.GetFileNameWithoutExtension(name) + ".zip", Stream = TranslatedZip(s, job, param.DownloadType == DownloadType.Pair) };
                    break;
            }
            await Report(cb, 100);
            return r;
        }

        #endregion

        #region contract: pdf

        public async Task<UploadFileResult> UploadPdfFileAsync(Stream stream, Func<double, Task> cb, CancellationToken token)
        {
            var s = Current();
            s.LastPdfJob = NewJob(stream, null);
            await Report(cb, 100);
            return new UploadFileResult { FileId = s.LastPdfJob.Id };
        }

        Job PdfJob(ulong fileId)
        {
            var s = Current();
            return GetJob(fileId, s.LastPdfJob);
        }

        Task Pdf(ulong fileId, PdfConvertStep step, Func<Job, string> work)
        {
            var job = PdfJob(fileId);
            StartPdf(job, step, () => work(job));
            return Task.CompletedTask;
        }

        public Task PdfFileToDocAsync(ulong fileId, LanguageType lang, PdfConvertType pdfConvertType, PdfConvertMode pdfConvertMode, PdfFixSettings pdfFixSettings, int blockSize)
        {
            return Pdf(fileId, PdfConvertStep.Convert, j => Unconverted(j, true));
        }

        public Task ToPdfAsync(ulong fileId)
        {
            return Pdf(fileId, PdfConvertStep.Convert, j => Unconverted(j, false));
        }

        public Task PdfToImagePdfAsync(ulong fileId)
        {
            return Pdf(fileId, PdfConvertStep.Convert, j => Unconverted(j, false));
        }

        public Task ExtractPdfPagesAsync(ulong fileId, List<int> pageNumList)
        {
            return Pdf(fileId, PdfConvertStep.PdfSplit, j => PdfWork.ExtractPages(j.SrcPath, pageNumList, Out(j, "_pages")));
        }

        public Task PdfRotateAsync(ulong fileId, List<PdfPageRotate> rotateList)
        {
            return Pdf(fileId, PdfConvertStep.Convert, j => PdfWork.Rotate(j.SrcPath, rotateList, Out(j, "_rotated")));
        }

        public Task SplitPdfAsync(ulong fileId, List<int> pageNumList)
        {
            return Pdf(fileId, PdfConvertStep.PdfSplit, j => PdfWork.Split(j.SrcPath, pageNumList, Out(j, "_split", ".zip")));
        }

        public Task MergePdfAsync(List<string> srcFullPathList)
        {
            return Pdf(0, PdfConvertStep.Convert, j => PdfWork.Merge(srcFullPathList, Out(j, "_merged")));
        }

        public Task MergeWordAsync(List<string> srcFullPathList)
        {
            return Pdf(0, PdfConvertStep.Convert, j => Unconverted(j, false));
        }

        public Task SplitWordAsync(ulong fileId, List<int> pageNumList)
        {
            return Pdf(fileId, PdfConvertStep.PdfSplit, j => Unconverted(j, true));
        }

        public Task GetWordPageCountAsync(ulong fileId)
        {
            var job = PdfJob(fileId);
            job.Work = Task.Run(() => job.Result = WordPageCount(job.SrcPath));
            return Task.CompletedTask;
        }

        public Task EncryptPdfAsync(ulong fileId, string openPwd, string modifyPwd)
        {
            return Pdf(fileId, PdfConvertStep.Convert, j => PdfWork.Encrypt(j.SrcPath, openPwd, modifyPwd, Out(j, "_encrypted")));
        }

        public Task DecryptPdfAsync(ulong fileId, string openPwd, string modifyPwd)
        {
            return Pdf(fileId, PdfConvertStep.Convert, j => PdfWork.Decrypt(j.SrcPath, openPwd, modifyPwd, Out(j, "_decrypted")));
        }

        public Task CompareAsync(ulong fileId, int sensitivity, string type)
        {
            return Pdf(fileId, PdfConvertStep.Convert, j => Unconverted(j, false));
        }

        public async Task<object> PollingPdfStepAsync(ulong fileId, Func<double, Task> prepareCb, Func<double, Task> cb, CancellationToken token)
        {
            var job = PdfJob(fileId);
            await Report(prepareCb, 100);
            await (job.Work ?? throw new DocumentHandlingException($"Nothing was asked of file {job.Id}."));
            await Report(cb, 100);
            return job.Result;
        }

        public async Task<FileResult> DownloadPdfFileAsync(DownloadPdfFileParam param, Func<double, Task> cb, CancellationToken token)
        {
            var job = PdfJob(param.FileId);
            await job.Work;
            var path = job.Outputs["Result"];
            await Report(cb, 100);
            return new FileResult { FileName = Path.GetFileName(path), Stream = System.IO.File.OpenRead(path) };
        }

        #endregion
    }
}
