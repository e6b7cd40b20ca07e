/*
 * Client-side facade that connects to a gRPC service and runs its file workflows: document
 * translation, PDF and Word operations, corpus analysis, login and account settings. Init stores
 * host, port and a temp folder. ConnectAsync then builds the one shared ClientProxy and starts its
 * heartbeat, and the service calls below go through that proxy, so Init and ConnectAsync must come
 * first. LoginAsync writes the session id into the proxy's shared header dictionary. Most file
 * methods follow one path: open the local file, upload it, start a server job, poll its progress,
 * then write the result stream to disk through DownloadAsync and unzip it where the result is an
 * archive. Connection changes and a login from elsewhere are surfaced as static events.
 */
using ChatUrlClient;
using Core.ClientService.DataContract;
using Core.ClientService.Model;
using Core.Model;
using Core.Model.PdfConvert;
using Lib.Base;
using Lib.Log;
using Lib.Transfer;
using Microsoft.Extensions.Logging.Abstractions;
using NetRpc;
using NetRpc.Grpc;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using File = System.IO.File;

namespace Core.ClientService.Client
{
    /// <summary>
    /// All state lives in static fields, so a process has at most one live proxy, one header
    /// dictionary and one temp root at a time, and concurrent callers share them.
    /// </summary>
    public static class ClientManager
    {
        /// <summary>
        /// Logger used by Init, the connection and heartbeat paths and Close, and handed to
        /// FileHelper by DownloadAsync for failures to delete a file.
        /// </summary>
        static readonly LogWrapper Log =
            new LogWrapper("ClientProxy",
                false,
                Microsoft.Extensions.Logging.LogLevel.Trace, Microsoft.Extensions.Logging.LogLevel.Critical,
                Microsoft.Extensions.Logging.LogLevel.Trace, Microsoft.Extensions.Logging.LogLevel.Critical);

       /// <summary>
       /// Both are set by Init. _host goes into the gRPC options in ConnectAsync; _tempFolder is
       /// the root under which GetNewTempDir and GetTgtDir build working folders.
       /// </summary>
       static string _host, _tempFolder;
        /// <summary>
        /// Port paired with _host; read only when ConnectAsync creates the proxy.
        /// </summary>
        private static int _port;

        /// <summary>
        /// PEM-encoded certificate passed as PublicKey in the gRPC options built by ConnectAsync,
        /// together with a fixed SslTargetName.
        /// </summary>
        const string PublicKey = @"-----BEGIN CERTIFICATE-----
MIIDJjCCAg4CAQEwDQYJKoZIhvcNAQELBQAwWDELMAkGA1UEBhMCQ04xCzAJBgNV
BAgMAlNDMQswCQYDVQQHDAJDRDENMAsGA1UECgwERVNPTjEMMAoGA1UECwwDQ1RD
MRIwEAYDVQQDDAlDVENSb290Q0EwIBcNMTkwNzEyMDkyODE2WhgPMjExOTA2MTgw
OTI4MTZaMFgxCzAJBgNVBAYTAkNOMQswCQYDVQQIDAJTQzELMAkGA1UEBwwCQ0Qx
DTALBgNVBAoMBEVTT04xDDAKBgNVBAsMA0NUQzESMBAGA1UEAwwJQ1RDUm9vdENB
MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEA1byMDzuxA6GQ4WZw4U32
DVO6mKZ6mlRTJu/EcJ1GLCUW2SFSjMXbikEyB4xWLDvDggJ0y0oOLnKC4LT+dNO7
hh6Kflo+1jMYdGq7zyaObnjyICP0uBFbPMyHXRCV8ZmlZj4zU1H9AK4L7Z553eQp
bUYI1JcYHZr9NCaO3niJm88el3zrDS79Rex4Rcb2MCIcIVPw9NTySGJVqdy6rDVP
EcjeiiZlZ+0tPSrMg62VKF7GYNzEv+5iNfcV4gXaTIEmVBZJaYC4yqh+NzgfeYu4
NHFYpQvodDS2pe1DwrboL/xV6bOeHEopTIXvOq2jQWEJcLXsJUJCBGBQ3jSPjZZh
+wIDAQABMA0GCSqGSIb3DQEBCwUAA4IBAQCFqJVxWvo7mUTcjvIrkQovuaxLarNI
MP+LT53gt+WTgN8upGgUZ2rWx1+NWdc6wGEPJHaSq+0adG7K1+sn4WGN2+CZqUH8
N0gL6EbdvK56VcR+GRSlXOVR7Eb0OlHeBWoS2VYKlYt/p3rL1jtVOad6M/GRowNG
La5wMW/NbzKP/pkD++A7o5GrQBWRdPTLEZL1zlZvCj453E8OhRWE2fuxlyGbllGK
r1B8/3hLigBISVsuAxwrViJr34biuoktZRJc7djz8w+EVdu8wbIG3UVYIKJtuc/6
KxKTxcYkDgjN9xjH9g6Fi/NYATkICYQ+d1+P9N28Os3MKo+vouYC/GvS
-----END CERTIFICATE-----";

        /// <summary>
        /// Current connection, replaced on each ConnectAsync after Close has disposed the previous
        /// one; it is null until the first ConnectAsync, so Proxy throws NullReferenceException
        /// before then.
        /// </summary>
        static ClientProxy<IClientService> _clientProxy;

        /// <summary>
        /// 用户账户在其它地方登录
        /// </summary>
        public static event EventHandler AccountLoginedOnOtherPlace;

        /// <summary>
        /// Raises AccountLoginedOnOtherPlace with a null sender because the class is static; it is
        /// called from ClientExceptionInvoked and can also be called from elsewhere in the
        /// assembly.
        /// </summary>
        internal static void OnAccountLoginedOnOtherPlace()
        {
            AccountLoginedOnOtherPlace?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// Raised with a null sender when the proxy reports a connection, relayed through
        /// ClientProxyConnected and OnConnected.
        /// </summary>
        public static event EventHandler Connected;

        /// <summary>
        /// Raised with a null sender when the proxy reports a disconnection. Subscribers stay
        /// attached across reconnects because the event is static while the proxy behind it is
        /// replaced.
        /// </summary>
        public static event EventHandler DisConnected;
        /// <summary>
        /// Init配置后调用ConnectAsync
        /// </summary>
        public static void Init(string host, int port, string tempFolder)
        {
            // Only stores configuration and opens no connection; calling it again changes what the
            // next ConnectAsync and later temp-folder paths use, not an existing proxy.
            Log.Info($"ClientManager Init start. {host}, {tempFolder}");
            _host = host;
            _port = port;
            // A null or empty tempFolder falls back to the Personal special folder, which then
            // becomes the root for every temp and target folder built later.
            if (string.IsNullOrEmpty(tempFolder))
            {
                _tempFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            else
            {
                _tempFolder = tempFolder;
            }
            Log.Info($"ClientManager Init end");
        }
        /// <summary>
        /// Builds a fresh proxy and makes one direct heartbeat call before periodic heartbeats
        /// begin. Init must have run, because host and port are read here.
        /// </summary>
        public static async Task ConnectAsync()
        {
            Log.Info($"Close before Connect, start.");
            // Disposes any previous proxy before the field is overwritten, so a reconnect does not
            // keep the old one alive alongside the new one.
            Close();
            Log.Info($"Connect, start.");

            // Host and port come from Init, and the certificate and target name configure the TLS
            // channel.
            _clientProxy = NetRpcManager.CreateClientProxy<IClientService>(new GrpcClientOptions
            {
                Host = _host,
                Port = _port,
                PublicKey = PublicKey,
                SslTargetName = "TELBEZORootCA"
            }, 1200000, 10000);
            // Handlers are attached before the first heartbeat so that any notification raised
            // during it already reaches the static events.
            _clientProxy.Heartbeat += ClientProxyHeartbeat;
            _clientProxy.Connected += ClientProxyConnected;
            _clientProxy.DisConnected += ClientDisConnected;
            _clientProxy.ExceptionInvoked += ClientExceptionInvoked;
            Log.Info($"Connect, HeartbeatAsync.");
            // New, empty header dictionary for each connection. LoginAsync and
            // MergeTranslateFileAsync cast it back to Dictionary<string, object>, so it must stay
            // that type. Any earlier "sid" entry is dropped, and only LoginAsync sets it again.
            _clientProxy.AdditionHeader = new Dictionary<string, object>();
            try
            {
                // Direct call to the proxy's HeartbeatAsync to check the link before the periodic
                // heartbeat is started in the finally block.
                await _clientProxy.HeartbeatAsync();
            }
            catch (FaultException<SessionDoNotExistException>)
            {
                // A missing session is not treated as a failure here. StopHeartBeat runs, then the
                // finally block still calls StartHeartbeat(false), and ConnectAsync returns
                // normally.
                Log.Warn("SessionDoNotExistException, StopHeartBeat");
                _clientProxy.StopHeartBeat();
            }
            catch (Exception ex)
            {
                // Any other failure is logged and rethrown to the caller, with the finally block
                // running first.
                Log.Error("HeartbeatAsync", ex);
                throw;
            }
            finally
            {
                // Runs on success, after the caught session error, and while a rethrown error
                // propagates.
                _clientProxy.StartHeartbeat(false);
            }
            Log.Info($"Connect, end.");
        }

        /// <summary>
        /// Adapts the proxy's DisConnected event to the static DisConnected event after logging it.
        /// </summary>
        static void ClientDisConnected(object sender, EventArgs e)
        {
            Log.Info("DisConnected.");
            OnDisConnected();
        }

        /// <summary>
        /// Adapts the proxy's Connected event to the static Connected event after logging it.
        /// </summary>
        static void ClientProxyConnected(object sender, EventArgs e)
        {
            Log.Info("Connected.");
            OnConnected();
        }

        /// <summary>
        /// Heartbeat callback invoked by the proxy. It calls the service's HeartbeatAsync through
        /// the shared _clientProxy, not through the arg parameter.
        /// </summary>
        static async Task ClientProxyHeartbeat(IClientProxy arg)
        {
            try
            {
                await _clientProxy.Proxy.HeartbeatAsync();
            }
            catch (FaultException<SessionDoNotExistException>)
            {
                // Unlike ConnectAsync, this path rethrows after stopping the heartbeat, so the
                // error goes back to the proxy that invoked the callback.
                Log.Warn("SessionDoNotExistException, StopHeartBeat");
                _clientProxy.StopHeartBeat();
                throw;
            }

        }

        /// <summary>
        /// Only a FaultException&lt;UserLoginedOnOtherPlaceException&gt; is acted on, by raising
        /// AccountLoginedOnOtherPlace; every other exception the proxy reports is ignored here.
        /// </summary>
        static void ClientExceptionInvoked(object sender, EventArgsT<Exception> e)
        {
            if (e.Value is FaultException<UserLoginedOnOtherPlaceException>)
            {
                OnAccountLoginedOnOtherPlace();
            }
        }

        /// <summary>
        /// Raises Connected with a null sender; a no-op when nobody has subscribed.
        /// </summary>
        static void OnConnected()
        {
            Connected?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// Raises DisConnected with a null sender; a no-op when nobody has subscribed.
        /// </summary>
        static void OnDisConnected()
        {
            DisConnected?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// 关闭之前的gRpc.Channel
        /// </summary>
        public static void Close()
        {
            // Does nothing to the proxy when none exists yet. The field is not cleared, so Proxy
            // still points at the disposed proxy until ConnectAsync replaces it.
            Log.Info($"Close, start.");
            _clientProxy?.Dispose();
            Log.Info($"Close, end.");
        }

        /// <summary>
        /// Typed service of the current proxy. The few methods that use _clientProxy.Proxy directly
        /// reach the same object.
        /// </summary>
        public static IClientService Proxy => _clientProxy.Proxy;

        /// <summary>
        /// Two round trips. GetUserTypeAsync reports which credential factors the account needs and
        /// returns a session id; LoginAsync then sends the password with those factors.
        /// </summary>
        public static async Task<ClientLoginResult> LoginAsync(string userName, string password, LoginApp app, DomainType? type = null, string twoLetterISOLanguageName = null)
        {
            // The session id is stored under "sid" in the shared header dictionary before the
            // second call, so the login request and the calls after it carry it in the proxy's
            // additional headers.
            var r = await Proxy.GetUserTypeAsync(userName);
            ((Dictionary<string, object>)_clientProxy.AdditionHeader)["sid"] = r.SessionId;
            // Both stay null when the account type has neither flag, and the login then sends only
            // the user name, password and optional fields.
            byte[] enc = null;
            MachineCode mc = null;

            // With both flags set, the dongle step is tried, but any exception from it is caught
            // and ignored, leaving enc null, and the hardware machine code is still sent. Example:
            // with no dongle attached, the login still goes out with the machine code alone.
            if (r.Type.HasFlag(UserEncryptionType.Dongle) && r.Type.HasFlag(UserEncryptionType.MachineCode))
            {
                try
                {
                    enc = Dongle.EncryptionData(r.DongleUserPassword, r.DongleToken);
                }
                catch
                {
                }
                var (code, mac , computerName) = HardwareHelper.GetHardwareInformation();
                mc = new MachineCode
                {
                    Code = code, ComputerName = computerName, Mac = mac
                };
            }
            else if (r.Type.HasFlag(UserEncryptionType.Dongle))
            {
                // With the dongle flag only, an exception from the dongle step is not caught and
                // fails the whole login.
                enc = Dongle.EncryptionData(r.DongleUserPassword, r.DongleToken);
            }
            else if (r.Type.HasFlag(UserEncryptionType.MachineCode))
            {
                // With the machine-code flag only, the hardware code, MAC and computer name are
                // read locally and sent.
                var (code, mac, computerName) = HardwareHelper.GetHardwareInformation();
                mc = new MachineCode
                {
                    Code = code, ComputerName = computerName, Mac = mac
                };
            }
            // DomainType and the language name stay null when the caller omits them; the server's
            // result is returned unchanged.
            var loginResult = await Proxy.LoginAsync(new LoginParam
            {
                App = app,
                DomainType = type,
                DongleEncrypted = enc,
                MachineCode = mc,
                Password = password,
                TwoLetterIsoLanguageName = twoLetterISOLanguageName,
                UserName = userName
            });
            return loginResult;
        }

        /// <summary>
        /// Full translation of one file. PreTranslateFileAsync uploads and prepares the file and
        /// returns the part count, each part is then downloaded into param.TgtDir, and split Word
        /// or PowerPoint output is merged. Returns the path of the last part written, or of the
        /// merged file when a merge happens.
        /// </summary>
        public static async Task<string> MergeTranslateFileAsync(TranslateParam param, Func<StepInfo<CS_MergeTranslateStep>, Task> cb = null, Func<int, Task> splitCount = null, Func<string, Task> splitFileTranslated = null, CancellationToken token = default(CancellationToken))
        {
            int count;
            // UberTraceId is given the shared header dictionary and disposed only after the final
            // step, so its scope spans every call below.
            using (new UberTraceId((Dictionary<string, object>)_clientProxy.AdditionHeader))
            {
                // Must run first: it sets param.FileId and, when the server splits the file,
                // param.SrcSplitFullPathList.
                count = await PreTranslateFileAsync(param, async u =>
                {
                    await cb.SetAsync(CS_MergeTranslateStep.预处理阶段, u);
                }, token);
                splitCount?.Invoke(count);
                // The step descriptor is built from the part count, so progress for part i is
                // reported against count parts.
                var mStep = Prog.Get_CS_MergeTranslateStep(count);
                string tgtPath = null;
                // Parts are handled one at a time in index order, and tgtPath is overwritten on
                // each pass. Example: count 3 downloads indexes 0, 1 and 2, and tgtPath ends as
                // the path for index 2.
                for (int i = 0; i < count; i++)
                {
                    tgtPath = await TranslateFileAsync(i, param.TgtDir, async u =>
                    {
                        await cb.SetAsync(mStep, i, u);
                    }, token, param.EngineType);
                    splitFileTranslated?.Invoke(tgtPath);
                }

                // If count were zero, tgtPath stays null, Path.GetExtension returns null, no merge
                // happens and null is returned.
                if (NeedMergeFile(tgtPath, count))
                {
                    // The merged file replaces the last part as the return value; the part files
                    // remain in TgtDir.
                    tgtPath = await MergeFileAsync(param.TgtDir, async u =>
                    {
                        await cb.SetAsync(CS_MergeTranslateStep.合并文件, u);
                    }, token, param.EngineType);
                }
                // The completion step is reported at 100 after any merge, just before returning.
                await cb.SetAsync(CS_MergeTranslateStep.完成, 100);
                return tgtPath;
            }

        }

        /// <summary>
        /// Merge only when the result is .docx or .pptx and there is more than one part. Example:
        /// ("a.docx", 3) gives true, while ("a.docx", 1) and ("a.pdf", 3) give false. The
        /// comparison is case-sensitive, so ".DOCX" gives false.
        /// </summary>
        static bool NeedMergeFile(string tgtPath, int count)
        {
            var e = Path.GetExtension(tgtPath);
            return (e == ".docx" || e == ".pptx") && count > 1;
        }

        /// <summary>
        /// Uploads the source, starts the server translation, waits on it with
        /// PollingTranslateStepAsync and, when the result is a split, fetches every source part.
        /// Returns the part count, which is 1 when there is no split.
        /// </summary>
        static async Task<int> PreTranslateFileAsync(TranslateParam param, Func<StepInfo<CS_PreTranslateStep>, Task> cb = null, CancellationToken token = default(CancellationToken))
        {
            var srcPath = param.SrcFullPath;
            // FileShare.ReadWrite lets the source be read while another program has it open for
            // writing; the stream stays open until the method ends.
            using (var src = File.Open(srcPath, FileMode.Open,
                        FileAccess.Read, FileShare.ReadWrite))
            {
                var fileResult = await Proxy.UploadTranslateFileAsync(src, async u =>
                {
                    await cb.SetAsync(CS_PreTranslateStep.上传, u);
                }, token);
                var fileId = fileResult.FileId;

                // Starts the translation with the languages, option, engine and config taken from
                // param; the file id from the upload ties the later calls to this file.
                await Proxy.TranslateFileAsync(fileId, param.SrcLang, param.TgtLang, param.Option, param.EngineType, param.TrtConfig);
                // Polling returns once the server is done with these steps. Its first callback
                // reports the preparation step and its second the translation step, both with the
                // value divided by 100.
                var result = await Proxy.PollingTranslateStepAsync(fileId, async u =>
                {
                    await cb.SetAsync(CS_PreTranslateStep.翻译准备, (u--) / 100);
                }, async u =>
                {
                    await cb.SetAsync(CS_PreTranslateStep.翻译, u / 100);
                }, token);
                var stepInfo = result.StepInfo;
                // Default when the server does not split: one part, and SrcSplitFullPathList is
                // left as it was.
                var count = 1;
                if (stepInfo.Step == FileStep.OnSplit)
                {
                    // The step info is disposed once every part has been downloaded, or when a
                    // download throws.
                    using (stepInfo)
                    {
                        count = result.SplitCount;
                        var step = Prog.Get_CS_PreTranslateStep(count);
                        // The list is replaced rather than appended to, and is filled in index
                        // order with one path per part.
                        param.SrcSplitFullPathList = new List<string>(count);
                        for (int i = 0; i < count; i++)
                        {
                            // Index selects which split part to fetch; the file id comes from the
                            // upload above.
                            var downResult = await Proxy.DownloadTranslateFileAsync(new DownloadTranslateFileParam { FileId = fileId, DownloadType = DownloadType.SrcSplit1, Index = (uint)i },
                                async u =>
                                {
                                    await cb.SetAsync(step, i, u);
                                }, token);
                            // Each part is written into its own new folder from GetNewTempDir,
                            // under the file name the server supplies.
                            var tgtDir = GetNewTempDir();
                            var srcSplitFullPath = Path.Combine(tgtDir, downResult.FileName);
                            await DownloadAsync(downResult.Stream, srcSplitFullPath, async u =>
                            {
                                await cb.SetAsync(step, i, u);
                            }, token);
                            param.SrcSplitFullPathList.Add(srcSplitFullPath);
                        }
                    }
                }
                // FileId is set on param only after every download has succeeded; an earlier
                // exception leaves it unchanged.
                param.FileId = fileId;
                return count;
            }
        }

        /// <summary>
        /// Downloads translated part index as a zip into tgtDir, unpacks it through ExtractAsync
        /// and returns the final path. Example: server name "report.docx" with no engine gives
        /// "report.docx.zip" in tgtDir and a final path built from tgtDir and "report.docx".
        /// </summary>
        static async Task<string> TranslateFileAsync(int index, string tgtDir, Func<StepInfo<CS_TranslateStep>, Task> cb, CancellationToken token, string engineType = null)
        {
            var downResult = await _clientProxy.Proxy.DownloadTranslateFileAsync(new DownloadTranslateFileParam { DownloadPart = DownloadPart.Tgt, DownloadType = DownloadType.TgtFile, Index = (uint)index }, async u => await cb.SetAsync(CS_TranslateStep.下载, u), token);
            var tgtFileName = GetTgtFileName(downResult.FileName, engineType);
            var tgtZipFullPath = Path.Combine(tgtDir, tgtFileName + ".zip");
            await DownloadAsync(downResult.Stream, tgtZipFullPath, async u => await cb.SetAsync(CS_TranslateStep.下载, u), token);
            var tempDir = GetNewTempDir();
            // The start and end of unpacking are reported with no progress value.
            await cb.SetAsync(CS_TranslateStep.解压开始, null);
            string tgtPath;
            try
            {

                tgtPath = await ExtractAsync(tgtDir, tgtZipFullPath, tempDir, tgtFileName);
            }
            finally
            {
                // Placed in finally so the end of unpacking is reported even when extraction
                // throws; the exception still propagates.
                await cb.SetAsync(CS_TranslateStep.解压结束, null);
            }
            return tgtPath;
        }

        /// <summary>
        /// With no engine, the server's name is kept. Otherwise the engine code from
        /// ToEngineTypeCodeFromName is prefixed with an underscore: code E turns "report.docx" into
        /// "E_report.docx".
        /// </summary>
        static string GetTgtFileName(string tgtFileName, string engineType)
        {
            var r = tgtFileName;
            if(engineType!=null)
            {
                r = TranslateEngineTypeExtension.ToEngineTypeCodeFromName(engineType) + "_" + Path.GetFileNameWithoutExtension(r) + Path.GetExtension(r);
            }
            return r;
        }

        /// <summary>
        /// Copies a download stream to tgtFullPath, removing any existing file first, and reports
        /// progress as a percentage through prog.
        /// </summary>
        static async Task DownloadAsync(Stream stream, string tgtFullPath, Func<double, Task> prog, CancellationToken token)
        {
            // Any failure to delete is handed to Log.Error.
            await FileHelper.DeleteFileAsync(tgtFullPath, Log.Error);
            // stream.Length is read here, so a stream that cannot report its length throws before
            // the transfer starts.
            var transfer = new SimpleTransfer(new TransferPath(new SourcePath(new StreamPath(stream, stream.Length, 81920)), new TargetPath(new LocalDiskPath(tgtFullPath, false, false), true)), NullLogger.Instance, 0);
            // The progress handler is synchronous and blocks on prog with Wait, so prog must
            // return a non-null task, and the transfer waits for each report to finish.
            transfer.Progress += (sender, args) =>
            {
                var percent = args.CurrSize.GetProgressPercent(args.TotalSize);
                prog(percent).Wait();
            };
            // The token is passed to the transfer so the copy can be cancelled.
            await transfer.TransferAsync(token);
        }

        /// <summary>
        /// Unzips into tempDir, deletes the zip, then copies the entry named "Tgt" plus the
        /// extension of tgtFileName into tgtDir. Example: tgtFileName "E_report.docx" expects
        /// tempDir/Tgt.docx and copies it to a path built from tgtDir/E_report.docx. Other entries
        /// stay in tempDir.
        /// </summary>
        static async Task<string> ExtractAsync(string tgtDir, string zipFullPath, string tempDir, string tgtFileName)
        {

            // ExtractToDirectory throws if a file it would write already exists; tempDir comes new
            // from GetNewTempDir for each call.
            ZipFile.ExtractToDirectory(zipFullPath, tempDir);
            // The zip is deleted before the copy, so if the archive has no matching Tgt entry,
            // neither the zip nor a result file remains.
            await FileHelper.DeleteFileAsync(zipFullPath, null, true);

            var tempFile = Path.Combine(tempDir, "Tgt" + Path.GetExtension(tgtFileName));
            // The destination is the result of GetNotExistFilePath for tgtDir and tgtFileName, and
            // its folder is created when missing. File.Copy here does not overwrite, so it throws
            // if a file is already at that path.
            var rTgtPath = Path.Combine(tgtDir, tgtFileName).GetNotExistFilePath();
            var rDir = Path.GetDirectoryName(rTgtPath);
            if (!Directory.Exists(rDir))
            {
                Directory.CreateDirectory(rDir);
            }
            File.Copy(tempFile, rTgtPath);
            return rTgtPath;
        }

        /// <summary>
        /// Returns a folder path under _tempFolder named by the current timestamp string; the
        /// folder itself is not created here.
        /// </summary>
        static string GetNewTempDir()
        {
            var strTimestamp = OtherExtensions.GetTimeStampString();
            return Path.Combine(_tempFolder, strTimestamp);
        }

        /// <summary>
        /// Folder under _tempFolder named after fileName without its extension, passed through
        /// GetNotExistDirPath and created before it is returned. Example: "report.docx" yields a
        /// path built from _tempFolder and "report".
        /// </summary>
        static string GetTgtDir(string fileName)
        {
            var tgtDir = Path.Combine(_tempFolder, Path.GetFileNameWithoutExtension(fileName)).GetNotExistDirPath();
            Directory.CreateDirectory(tgtDir);
            return tgtDir;
        }

        /// <summary>
        /// Same download, rename and unpack sequence as TranslateFileAsync, but it fetches the
        /// server's merged result, with no part index.
        /// </summary>
        static async Task<string> MergeFileAsync(string tgtDir, Func<StepInfo<CS_MergeFileStep>, Task> cb, CancellationToken token, string engineType = null)
        {
            var downResult = await _clientProxy.Proxy.DownloadTranslateFileAsync(new DownloadTranslateFileParam { DownloadPart = DownloadPart.Tgt, DownloadType = DownloadType.TgtMerged }, async u => await cb.SetAsync(CS_MergeFileStep.下载, u), token);
            var tgtFileName = GetTgtFileName(downResult.FileName, engineType);
            var tgtZipFullPath = Path.Combine(tgtDir, tgtFileName + ".zip");
            await DownloadAsync(downResult.Stream, tgtZipFullPath, async u => await cb.SetAsync(CS_MergeFileStep.下载, u), token);
            var tempDir = GetNewTempDir();
            await cb.SetAsync(CS_MergeFileStep.解压开始, null);
            string tgtPath;
            try
            {

                tgtPath = await ExtractAsync(tgtDir, tgtZipFullPath, tempDir, tgtFileName);
            }
            finally
            {
                await cb.SetAsync(CS_MergeFileStep.解压结束, null);
            }
            return tgtPath;
        }

        /// <summary>
        /// Translates a file held in a file library. The server prepares it and returns SrcPath,
        /// which is then opened locally, so that path must be readable by this process. The result
        /// is saved in tgtDir under the server's name without extraction, and that path is
        /// returned.
        /// </summary>
        public static async Task<string> TranslateFileByFileLibId(ulong fileLibId, string tgtDir, EBilingualType bilingualType, RunMode runMode, TranslateMode translateMode, Func<StepInfo<CS_TranslateStep>, Task> cb = null, CancellationToken token = default(CancellationToken))
        {
            var r = await Proxy.TranslateMemoryFileForTempAsync(new TranslateMemoryFileParam { FileLibId = fileLibId, TranslateMode = translateMode, RunMode = runMode });
            var srcPath = r.SrcPath;
            ulong fileId;
            using (var src = File.Open(srcPath, FileMode.Open,
                            FileAccess.Read, FileShare.ReadWrite))
            {

                var fileResult = await Proxy.UploadTranslateFileAsync(src, async u =>
                {
                    // cb is optional here: when it is null, a completed task is awaited instead.
                    await (cb?.Invoke(new StepInfo<CS_TranslateStep>(CS_TranslateStep.上传, u)) ?? Task.CompletedTask);
                }, token);
                // The upload stream is closed before polling starts; only fileId is kept.
                fileId = fileResult.FileId;

            }

            await Proxy.PollingTranslateStepForMemoryAsync(fileId, async u =>
            {
                await (cb?.Invoke(new StepInfo<CS_TranslateStep>(CS_TranslateStep.翻译准备, u)) ?? Task.CompletedTask);
            }, async u =>
            {
                await (cb?.Invoke(new StepInfo<CS_TranslateStep>(CS_TranslateStep.翻译, u)) ?? Task.CompletedTask);
            }, token);
            // Maps the bilingual type to a download type: Pair gives Pair, Ai gives Goal, and any
            // other value gives Tgt.
            var type = bilingualType == EBilingualType.Pair ? DownloadType.Pair : bilingualType == EBilingualType.Ai ? DownloadType.Goal : DownloadType.Tgt;
            var downResult = await Proxy.DownloadTranslateFileAsync(new DownloadTranslateFileParam { DownloadPart = DownloadPart.Tgt, DownloadType = type }, async u => await (cb?.Invoke(new StepInfo<CS_TranslateStep>(CS_TranslateStep.下载, u)) ?? Task.CompletedTask), token);
            var tgtFileName = downResult.FileName;
            // Saved under the server-supplied name with no unzip step, and this path is the return
            // value.
            var tgtZipFullPath = Path.Combine(tgtDir, tgtFileName);
            await DownloadAsync(downResult.Stream, tgtZipFullPath, u => cb?.SetAsync(CS_TranslateStep.下载, u) ?? Task.CompletedTask, token);
            return tgtZipFullPath;
        }
        /// <summary>
        /// 创建聊天URL
        /// </summary>
        public static async Task<string> CreateChatUrl(string baseAddress, string account, string pwd)
        {
            // A new WebAppClient is built for each call from the base address and credentials; the
            // gRPC proxy is not involved.
            var client = new WebAppClient(baseAddress, account, pwd);
            return await client.CreateChatUrlAsync();
        }

        /// <summary>
        /// 创建译文编辑URL地址
        /// </summary>
        public static async Task<string> CreateTranslatedEditUrlAsync(string baseAddress, string account, string pwd, ulong fileId,
            string fileName)
        {
            // Same per-call client as CreateChatUrl, asking for an edit URL for the given file id
            // and file name.
            var client = new WebAppClient(baseAddress, account, pwd);
            return await client.CreateTranslatedEditUrlAsync(fileId, fileName);
        }
        /// <summary>
        /// Only the file name goes into the parameters, and the content is sent as the stream,
        /// which stays open until the import call finishes. No progress callback is passed.
        /// </summary>
        public static async Task ImportMemoryLibAsync(ulong memoryLibId, string srcFullPath, CancellationToken token = default(CancellationToken))
        {
            var param = new ImportMemoryLibParam
            {
                MemoryLibId = memoryLibId,
                InputFileName = Path.GetFileName(srcFullPath)
            };
            using (var stream = File.Open(srcFullPath, FileMode.Open,
                FileAccess.Read, FileShare.ReadWrite))
            {
                await Proxy.ImportMemoryLibAsync(param, stream, null, token);
            }
        }

        /// <summary>
        /// 语料分析
        /// </summary>
        public static async Task<CorpusResult> CorpusAnalyzeAsync(string srcFullPath)
        {
            // Awaiting inside the using block keeps the stream open for the whole server call.
            using (var stream = File.Open(srcFullPath, FileMode.Open,
                FileAccess.Read, FileShare.ReadWrite))
            {
                return await Proxy.CorpusAnalyzeAsync(stream);
            }
        }

        /// <summary>
        /// 语料Pair分析
        /// </summary>
        public static async Task<CorpusPairResult> CorpusPairAnalyzeAsync(string srcFullPath)
        {
            // Same open-and-send shape as CorpusAnalyzeAsync, returning the pair analysis.
            using (var stream = File.Open(srcFullPath, FileMode.Open,
                FileAccess.Read, FileShare.ReadWrite))
            {
                return await Proxy.CorpusPairAnalyzeAsync(stream);
            }
        }

        /// <summary>
        /// 添加语料到个人TM中
        /// </summary>
        public static async Task AddCorpusPairsAsync(ImportCorpusPairs param)
        {
            // Passed straight to the service with no local checks.
            await Proxy.AddCorpusPairsAsync(param);
        }

        /// <summary>
        /// 获取域类型（比如Aoto）
        /// </summary>
        public static async Task<IList<DomainTypeItem>> GetDomainTypesListAsync(string lang = null)
        {
            // Server items are kept only when their EnumValue, cast to DomainType, is one of these
            // five; the server's order is kept and any other item is dropped. Example: a list of
            // Law and one unlisted type returns just Law.
            var allList = new List<DomainType>
            {
                DomainType.Law,
                DomainType.Patent,
                DomainType.Bilingual,
                DomainType.Annual_Report,
                DomainType.Univeral
            };
            return (await Proxy.GetDomainTypesListAsync(lang)).Where(x => allList.Contains((DomainType) x.EnumValue))
                .ToList();
        }

        /// <summary>
        /// 获取用户域类型
        /// </summary>
        public static async Task<IList<DomainTypeItem>> GetUserDomainTypesAsync()
        {
            // Same five-member filter as GetDomainTypesListAsync, held in a separate list, so
            // changing one list leaves the other as it is.
            var allList = new List<DomainType>
            {
                DomainType.Law,
                DomainType.Patent,
                DomainType.Bilingual,
                DomainType.Annual_Report,
                DomainType.Univeral
            };
            return (await Proxy.GetUserDomainTypesAsync()).Where(x => allList.Contains((DomainType) x.EnumValue))
                .ToList();
        }
        /// <summary>
        /// 设置用户的领域类型
        /// </summary>
        public static async Task SetUserCurrentDomainTypeAsync(int domainTypeEnumValue)
        {
            // The int is cast to DomainType with no range check, so any value reaches the server.
            await Proxy.SetUserCurrentDomainTypeAsync((DomainType)domainTypeEnumValue);
        }

        /// <summary>
        /// 获取用户语种类型
        /// </summary>
        public static async Task<IList<LanguageTypeInfo>> GetUserLanguageTypeListAsync(string lang=null)
        {
            // Calls the service's GetUserLanguageTypeList with the optional language, null by
            // default.
            return await Proxy.GetUserLanguageTypeList(lang);
        }

        #region Pdf

        /// <summary>
        /// Uploads a PDF, starts the conversion with the language, type, mode, fix settings and
        /// blockSize, and polls it. When polling yields a StepInfo&lt;PdfConvertStep&gt;, a zip is
        /// downloaded to a temp folder and unpacked into tgtDir; any other poll result ends the
        /// method with nothing written.
        /// </summary>
        public static async Task PdfConvertAsync(string srcFullPath, string tgtDir,
            LanguageType lang,
            PdfConvertType pdfConvertType,
            PdfConvertMode pdfConvertMode,
            PdfFixSettings pdfFixSettings,
            int blockSize,
            Func<StepInfo<CS_PdfConvertStep>, Task> cb = null,
            CancellationToken token = default(CancellationToken))
        {
            using (var src = File.Open(srcFullPath, FileMode.Open,
                FileAccess.Read, FileShare.ReadWrite))
            {
                var fileResult = await Proxy.UploadPdfFileAsync(src, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.上传, u / 100);
                }, token);
                var fileId = fileResult.FileId;
                await Proxy.PdfFileToDocAsync(fileId, lang, pdfConvertType, pdfConvertMode, pdfFixSettings, blockSize);
                // The first polling callback reports under the upload step and the second under
                // the conversion step, both with the value divided by 100.
                var result = await Proxy.PollingPdfStepAsync(fileId, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.上传, u / 100);
                },async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.PDF转Doc, u / 100);
                }, token);
                if (result is StepInfo<PdfConvertStep> stepInfo)
                {
                    using (stepInfo)
                    {
                        var downResult = await Proxy.DownloadPdfFileAsync(new DownloadPdfFileParam { FileId = fileId }, async u
                            =>
                        {
                            await cb.SetAsync(CS_PdfConvertStep.下载, u / 100);
                        }, token);
                        var tempDir = GetNewTempDir();
                        // The zip is staged in a new temp folder. ExtractToDirectory throws if any
                        // of its entries already exists in tgtDir.
                        var srcSplitFullPath = Path.Combine(tempDir, downResult.FileName);
                        await DownloadAsync(downResult.Stream, srcSplitFullPath, u =>
                            cb.SetAsync(CS_PdfConvertStep.下载, u), token);
                        ZipFile.ExtractToDirectory(srcSplitFullPath, tgtDir);
                        // The staged zip is removed only after a successful extraction, because an
                        // exception above skips this line.
                        await FileHelper.DeleteFileAsync(srcSplitFullPath, null, true);
                    }
                }
            }
        }
        /// <summary>
        /// Same upload, start, poll and download shape, converting the uploaded file to PDF. The
        /// result goes straight into tgtDir under the server's file name, replacing any file
        /// already there because DownloadAsync deletes it first.
        /// </summary>
        public static async Task ToPdfAsync(string srcFullPath, string tgtDir,
            Func<StepInfo<CS_PdfConvertStep>, Task> cb = null,
            CancellationToken token = default(CancellationToken))
        {
            using (var src = File.Open(srcFullPath, FileMode.Open,
                FileAccess.Read, FileShare.ReadWrite))
            {
                var fileResult = await Proxy.UploadPdfFileAsync(src, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.上传, u / 100);
                }, token);
                var fileId = fileResult.FileId;
                await Proxy.ToPdfAsync(fileId);
                var result = await Proxy.PollingPdfStepAsync(fileId, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.文件转PDF, u / 100);
                }, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.文件转PDF, u / 100);
                }, token);
                if (result is StepInfo<PdfConvertStep> stepInfo)
                {
                    using (stepInfo)
                    {
                        var downResult = await Proxy.DownloadPdfFileAsync(new DownloadPdfFileParam { FileId = fileId }, async u
                            =>
                        {
                            await cb.SetAsync(CS_PdfConvertStep.下载, u / 100);
                        }, token);
                        var tgtPath = Path.Combine(tgtDir, downResult.FileName);
                        await DownloadAsync(downResult.Stream, tgtPath, u =>
                        cb.SetAsync(CS_PdfConvertStep.下载, u),
                        token);
                    }
                }
            }
        }

        /// <summary>
        /// Same shape as ToPdfAsync; both polling callbacks report under the same step.
        /// </summary>
        public static async Task PdfToImagePdfAsync(string srcFullPath, string tgtDir,
            Func<StepInfo<CS_PdfConvertStep>, Task> cb = null,
            CancellationToken token = default(CancellationToken))
        {
            using (var src = File.Open(srcFullPath, FileMode.Open,
                            FileAccess.Read, FileShare.ReadWrite))
            {
                var fileResult = await Proxy.UploadPdfFileAsync(src, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.上传, u / 100);
                }, token);
                var fileId = fileResult.FileId;
                await Proxy.PdfToImagePdfAsync(fileId);
                var result = await Proxy.PollingPdfStepAsync(fileId, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.PDF转图片PDF, u / 100);
                }, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.PDF转图片PDF, u / 100);
                }, token);
                if (result is StepInfo<PdfConvertStep> stepInfo)
                {
                    using (stepInfo)
                    {
                        var downResult = await Proxy.DownloadPdfFileAsync(new DownloadPdfFileParam { FileId = fileId }, async u
                            =>
                        {
                            await cb.SetAsync(CS_PdfConvertStep.下载, u / 100);
                        }, token);
                        var tgtPath = Path.Combine(tgtDir, downResult.FileName);
                        await DownloadAsync(downResult.Stream, tgtPath, u =>
                            cb.SetAsync(CS_PdfConvertStep.下载, u),
                            token);
                    }
                }
            }
        }



        /// <summary>
        /// pageNumList is forwarded as given, and the extracted file is written directly into
        /// tgtDir.
        /// </summary>
        public static async Task ExtractPdfPagesAsync(string srcFullPath, string tgtDir, List<int> pageNumList,
            Func<StepInfo<CS_PdfConvertStep>, Task> cb = null,
            CancellationToken token = default(CancellationToken))
        {
            using (var src = File.Open(srcFullPath, FileMode.Open,
                            FileAccess.Read, FileShare.ReadWrite))
            {
                var fileResult = await Proxy.UploadPdfFileAsync(src, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.上传, u / 100);
                }, token);
                var fileId = fileResult.FileId;
                await Proxy.ExtractPdfPagesAsync(fileId, pageNumList);
                var result = await Proxy.PollingPdfStepAsync(fileId, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.提取Pdf页面, u / 100);
                }, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.提取Pdf页面, u / 100);
                }, token);
                if (result is StepInfo<PdfConvertStep> stepInfo)
                {
                    using (stepInfo)
                    {
                        var downResult = await Proxy.DownloadPdfFileAsync(new DownloadPdfFileParam { FileId = fileId }, async u
                            =>
                        {
                            await cb.SetAsync(CS_PdfConvertStep.下载, u / 100);
                        }, token);
                        var tgtPath = Path.Combine(tgtDir, downResult.FileName);
                        await DownloadAsync(downResult.Stream, tgtPath, u =>
                            cb.SetAsync(CS_PdfConvertStep.下载, u),
                            token);
                    }
                }
            }
        }
        /// <summary>
        /// Each PdfPageRotate entry is forwarded unchanged, and the rotated file is written
        /// directly into tgtDir.
        /// </summary>
        public static async Task PdfRotateAsync(string srcFullPath, string tgtDir, List<PdfPageRotate> rotateList,
            Func<StepInfo<CS_PdfConvertStep>, Task> cb = null,
            CancellationToken token = default(CancellationToken))
        {
            using (var src = File.Open(srcFullPath, FileMode.Open,
                            FileAccess.Read, FileShare.ReadWrite))
            {
                var fileResult = await Proxy.UploadPdfFileAsync(src, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.上传, u / 100);
                }, token);
                var fileId = fileResult.FileId;
                await Proxy.PdfRotateAsync(fileId, rotateList);
                var result = await Proxy.PollingPdfStepAsync(fileId, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.Pdf旋转, u / 100);
                }, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.Pdf旋转, u / 100);
                }, token);
                if (result is StepInfo<PdfConvertStep> stepInfo)
                {
                    using (stepInfo)
                    {
                        var downResult = await Proxy.DownloadPdfFileAsync(new DownloadPdfFileParam { FileId = fileId }, async u
                            =>
                        {
                            await cb.SetAsync(CS_PdfConvertStep.下载, u / 100);
                        }, token);
                        var tgtPath = Path.Combine(tgtDir, downResult.FileName);
                        await DownloadAsync(downResult.Stream, tgtPath, u =>
                            cb.SetAsync(CS_PdfConvertStep.下载, u),
                            token);
                    }
                }
            }
        }

        /// <summary>
        /// The split result arrives as a zip that, as in PdfConvertAsync, is staged in a temp
        /// folder and unpacked into tgtDir, so the parts appear there under the archive's entry
        /// names.
        /// </summary>
        public static async Task SplitPdfAsync(string srcFullPath, string tgtDir,List<int> pageNumList,
            Func<StepInfo<CS_PdfConvertStep>, Task> cb = null,
            CancellationToken token = default(CancellationToken))
        {
            using (var src = File.Open(srcFullPath, FileMode.Open,
                            FileAccess.Read, FileShare.ReadWrite))
            {
                var fileResult = await Proxy.UploadPdfFileAsync(src, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.上传, u / 100);
                }, token);
                var fileId = fileResult.FileId;
                await Proxy.SplitPdfAsync(fileId, pageNumList);
                var result = await Proxy.PollingPdfStepAsync(fileId, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.拆分Pdf, u / 100);
                }, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.拆分Pdf, u / 100);
                }, token);
                if (result is StepInfo<PdfConvertStep> stepInfo)
                {
                    using (stepInfo)
                    {
                        var downResult = await Proxy.DownloadPdfFileAsync(new DownloadPdfFileParam { FileId = fileId }, async u
                            =>
                        {
                            await cb.SetAsync(CS_PdfConvertStep.下载, u / 100);
                        }, token);
                        var tempDir = GetNewTempDir();
                        var srcSplitFullPath = Path.Combine(tempDir, downResult.FileName);
                        await DownloadAsync(downResult.Stream, srcSplitFullPath, u =>
                            cb.SetAsync(CS_PdfConvertStep.下载, u), token);
                        ZipFile.ExtractToDirectory(srcSplitFullPath, tgtDir);
                        await FileHelper.DeleteFileAsync(srcSplitFullPath, null, true);
                    }
                }
            }
        }

        /// <summary>
        /// Only srcFullPathList[0] is uploaded, and that file's id is polled and downloaded; the
        /// whole list of path strings is passed to the server's MergePdfAsync. An empty list throws
        /// ArgumentOutOfRangeException before anything is sent.
        /// </summary>
        public static async Task MergePdfAsync(List<string> srcFullPathList, string tgtDir,
            Func<StepInfo<CS_PdfConvertStep>, Task> cb = null,
            CancellationToken token = default(CancellationToken))
        {
            using (var src = File.Open(srcFullPathList[0], FileMode.Open,
                            FileAccess.Read, FileShare.ReadWrite))
            {
                var fileResult = await Proxy.UploadPdfFileAsync(src, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.上传, u / 100);
                }, token);
                var fileId = fileResult.FileId;
                await Proxy.MergePdfAsync(srcFullPathList);
                var result = await Proxy.PollingPdfStepAsync(fileId, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.合并Pdf, u / 100);
                }, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.合并Pdf, u / 100);
                }, token);
                if (result is StepInfo<PdfConvertStep> stepInfo)
                {
                    using (stepInfo)
                    {
                        var downResult = await Proxy.DownloadPdfFileAsync(new DownloadPdfFileParam { FileId = fileId }, async u
                            =>
                        {
                            await cb.SetAsync(CS_PdfConvertStep.下载, u / 100);
                        }, token);
                        var tgtPath = Path.Combine(tgtDir, downResult.FileName);
                        await DownloadAsync(downResult.Stream, tgtPath, u =>
                            cb.SetAsync(CS_PdfConvertStep.下载, u),
                            token);
                    }
                }
            }
        }
        /// <summary>
        /// Same shape as MergePdfAsync: the first file is uploaded, the full path list is sent, and
        /// the result for the first file's id is downloaded into tgtDir.
        /// </summary>
        public static async Task MergeWordAsync(List<string> srcFullPathList, string tgtDir,
            Func<StepInfo<CS_PdfConvertStep>, Task> cb = null,
            CancellationToken token = default(CancellationToken))
        {
            using (var src = File.Open(srcFullPathList[0], FileMode.Open,
                            FileAccess.Read, FileShare.ReadWrite))
            {
                var fileResult = await Proxy.UploadPdfFileAsync(src, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.上传, u / 100);
                }, token);
                var fileId = fileResult.FileId;
                await Proxy.MergeWordAsync(srcFullPathList);
                var result = await Proxy.PollingPdfStepAsync(fileId, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.合并Word, u / 100);
                }, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.合并Word, u / 100);
                }, token);
                if (result is StepInfo<PdfConvertStep> stepInfo)
                {
                    using (stepInfo)
                    {
                        var downResult = await Proxy.DownloadPdfFileAsync(new DownloadPdfFileParam { FileId = fileId }, async u
                            =>
                        {
                            await cb.SetAsync(CS_PdfConvertStep.下载, u / 100);
                        }, token);
                        var tgtPath = Path.Combine(tgtDir, downResult.FileName);
                        await DownloadAsync(downResult.Stream, tgtPath, u =>
                            cb.SetAsync(CS_PdfConvertStep.下载, u),
                            token);
                    }
                }
            }
        }

        /// <summary>
        /// Like SplitPdfAsync: the result zip is staged in a temp folder, unpacked into tgtDir and
        /// then deleted.
        /// </summary>
        public static async Task SplitWordAsync(string srcFullPath, string tgtDir, List<int> pageNumList,
            Func<StepInfo<CS_PdfConvertStep>, Task> cb = null,
            CancellationToken token = default(CancellationToken))
        {
            using (var src = File.Open(srcFullPath, FileMode.Open,
                            FileAccess.Read, FileShare.ReadWrite))
            {
                var fileResult = await Proxy.UploadPdfFileAsync(src, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.上传, u / 100);
                }, token);
                var fileId = fileResult.FileId;
                await Proxy.SplitWordAsync(fileId, pageNumList);
                var result = await Proxy.PollingPdfStepAsync(fileId, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.拆分Word, u / 100);
                }, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.拆分Word, u / 100);
                }, token);
                if (result is StepInfo<PdfConvertStep> stepInfo)
                {
                    using (stepInfo)
                    {
                        var downResult = await Proxy.DownloadPdfFileAsync(new DownloadPdfFileParam { FileId = fileId }, async u
                            =>
                        {
                            await cb.SetAsync(CS_PdfConvertStep.下载, u / 100);
                        }, token);
                        var tempDir = GetNewTempDir();
                        var srcSplitFullPath = Path.Combine(tempDir, downResult.FileName);
                        await DownloadAsync(downResult.Stream, srcSplitFullPath, u =>
                            cb.SetAsync(CS_PdfConvertStep.下载, u), token);
                        ZipFile.ExtractToDirectory(srcSplitFullPath, tgtDir);
                        await FileHelper.DeleteFileAsync(srcSplitFullPath, null, true);
                    }
                }

            }
        }

        /// <summary>
        /// Returns the page count only when the polling result is an int; any other result,
        /// including a StepInfo, gives 0. Nothing is downloaded.
        /// </summary>
        public static async Task<int> GetWordPageCountAsync(string srcFullPath, string tgtDir,
            Func<StepInfo<CS_PdfConvertStep>, Task> cb = null,
            CancellationToken token = default(CancellationToken))
        {
            int pageCount = 0;
            using (var src = File.Open(srcFullPath, FileMode.Open,
                            FileAccess.Read, FileShare.ReadWrite))
            {
                var fileResult = await Proxy.UploadPdfFileAsync(src, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.上传, u / 100);
                }, token);
                var fileId = fileResult.FileId;
                await Proxy.GetWordPageCountAsync(fileId);
                var result = await Proxy.PollingPdfStepAsync(fileId, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.分析页数, u / 100);
                }, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.分析页数, u / 100);
                }, token);
                if (result is int n)
                {
                    pageCount = n;
                }
            }
            return pageCount;
        }
        /// <summary>
        /// Both passwords are forwarded as given, and the encrypted file is written into tgtDir
        /// under the server's name.
        /// </summary>
        public static async Task EncryptPdfAsync(string srcFullPath, string tgtDir, string openPwd, string modifyPwd,
            Func<StepInfo<CS_PdfConvertStep>, Task> cb = null,
            CancellationToken token = default(CancellationToken))
        {
            using (var src = File.Open(srcFullPath, FileMode.Open,
                            FileAccess.Read, FileShare.ReadWrite))
            {
                var fileResult = await Proxy.UploadPdfFileAsync(src, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.上传, u / 100);
                }, token);
                var fileId = fileResult.FileId;
                await Proxy.EncryptPdfAsync(fileId, openPwd, modifyPwd);
                var result = await Proxy.PollingPdfStepAsync(fileId, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.添加密码, u / 100);
                }, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.添加密码, u / 100);
                }, token);
                if (result is StepInfo<PdfConvertStep> stepInfo)
                {
                    using (stepInfo)
                    {
                        var downResult = await Proxy.DownloadPdfFileAsync(new DownloadPdfFileParam { FileId = fileId }, async u
                            =>
                        {
                            await cb.SetAsync(CS_PdfConvertStep.下载, u / 100);
                        }, token);
                        var tgtPath = Path.Combine(tgtDir, downResult.FileName);
                        await DownloadAsync(downResult.Stream, tgtPath, u =>
                            cb.SetAsync(CS_PdfConvertStep.下载, u),
                            token);
                    }
                }
            }
        }
        /// <summary>
        /// Both passwords are forwarded as given, and the unprotected file is written into tgtDir
        /// under the server's name.
        /// </summary>
        public static async Task DecryptPdfAsync(string srcFullPath, string tgtDir, string openPwd, string modifyPwd,
            Func<StepInfo<CS_PdfConvertStep>, Task> cb = null,
            CancellationToken token = default(CancellationToken))
        {
            using (var src = File.Open(srcFullPath, FileMode.Open,
                            FileAccess.Read, FileShare.ReadWrite))
            {
                var fileResult = await Proxy.UploadPdfFileAsync(src, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.上传, u / 100);
                }, token);
                var fileId = fileResult.FileId;
                await Proxy.DecryptPdfAsync(fileId, openPwd, modifyPwd);
                var result = await Proxy.PollingPdfStepAsync(fileId, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.去除密码, u / 100);
                }, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.去除密码, u / 100);
                }, token);
                if (result is StepInfo<PdfConvertStep> stepInfo)
                {
                    using (stepInfo)
                    {
                        var downResult = await Proxy.DownloadPdfFileAsync(new DownloadPdfFileParam { FileId = fileId }, async u
                            =>
                        {
                            await cb.SetAsync(CS_PdfConvertStep.下载, u / 100);
                        }, token);
                        var tgtPath = Path.Combine(tgtDir, downResult.FileName);
                        await DownloadAsync(downResult.Stream, tgtPath, u =>
                            cb.SetAsync(CS_PdfConvertStep.下载, u),
                            token);
                    }
                }
            }
        }
        /// <summary>
        /// sensitivity and type are forwarded unchanged, and the comparison result file is saved in
        /// tgtDir under the server's name.
        /// </summary>
        public static async Task CompareAsync(string srcFullPath, string tgtDir, int sensitivity, string type,
            Func<StepInfo<CS_PdfConvertStep>, Task> cb = null,
            CancellationToken token = default(CancellationToken))
        {
            using (var src = File.Open(srcFullPath, FileMode.Open,
                            FileAccess.Read, FileShare.ReadWrite))
            {
                var fileResult = await Proxy.UploadPdfFileAsync(src, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.上传, u / 100);
                }, token);
                var fileId = fileResult.FileId;
                await Proxy.CompareAsync(fileId, sensitivity, type);
                var result = await Proxy.PollingPdfStepAsync(fileId, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.比较, u / 100);
                }, async u =>
                {
                    await cb.SetAsync(CS_PdfConvertStep.比较, u / 100);
                }, token);
                if (result is StepInfo<PdfConvertStep> stepInfo)
                {
                    using (stepInfo)
                    {
                        var downResult = await Proxy.DownloadPdfFileAsync(new DownloadPdfFileParam { FileId = fileId }, async u
                            =>
                        {
                            await cb.SetAsync(CS_PdfConvertStep.下载, u / 100);
                        }, token);
                        var tgtPath = Path.Combine(tgtDir, downResult.FileName);
                        await DownloadAsync(downResult.Stream, tgtPath, u =>
                            cb.SetAsync(CS_PdfConvertStep.下载, u),
                            token);
                    }
                }
            }
        }
        #endregion
        #region ShareTranslate
        /// <summary>
        /// Streams a text file to the service together with the email address, the file's name and
        /// the optional languages, which are passed as null when omitted.
        /// </summary>
        public static async Task ShareTranslateTextsAsync(string txtFilePath, string email, LanguageType? srcLang = null, LanguageType? tgtLang = null)
        {

            using (var stream = File.Open(txtFilePath, FileMode.Open,
                FileAccess.Read, FileShare.ReadWrite))
            {
                await Proxy.ShareTranslateTextsAsync(stream, email, Path.GetFileName(txtFilePath), srcLang, tgtLang);
            }

        }

        #endregion
    }
}
