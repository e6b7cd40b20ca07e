/*
 * Checks an update server for a newer version and, when one is found, starts a separate "Update
 * For <exe>.exe" updater with quoted command-line arguments taken from UpdateEntryParas. The
 * constructor copies the caller's parameters into UpdateParaModel and deletes leftover update
 * folders. Update() is the entry point: PrepareToUpdate with explicit arguments creates the
 * ClientManager instance, CheckNeedUpdate asks the server, and ToNewUpdate launches the updater. A
 * second path, through HandleUpdate and UpdateAction, uses the static ClientManager instead: it
 * shows a download window, copies the downloaded Update folder into a temp TmpUpdate folder and
 * runs ToUpdate. The outcome is reported through the Action callbacks on UpdateEntryParas.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows;
using Lib.Log;
using Lib.Update.Client;
using Update.Entry.Base;

namespace Update.Entry
{
    /// <summary>
    /// Parameters in the form ClientManager.Init and the version check need. TempFolder is filled
    /// in by the UpdateEntry constructor rather than by the caller.
    /// </summary>
    public class UpdateParaModel: IUpdatePara
    {
        public Version Version { get; set; }
        public string Server { get; set; }
        public string Tag { get; set; }
        public int Port { get; set; }
        public string TempFolder { get; set; }
        public string UpdateName { get; set; }
        public string ProcessName { get; set; }

        public string UILang { get; set; }
    }

    /// <summary>
    /// Caller-supplied settings and callbacks. Type picks which argument layout the updater
    /// receives, and the Version field can be overwritten with the server's newest version during a
    /// check.
    /// </summary>
    public class UpdateEntryParas: IUpdatePara
    {
        public Version Version { get; set; }
        public string Server { get; set; }
        public string Tag { get; set; }
        public int Port { get; set; }
        public UpdateType Type { get; set; }
        public Action SuccessedAction { get; set; }
        public Action<Exception> ErrorAction { get; set; }
        public Action BeginUpdateAction { get; set; }

        public string UpdateName { get; set; }
        public string UILang { get; set; }

        public bool IsForeignVersion { get; set; }


        public bool ShowSkip { get; set; }

        public bool IsFromMenu { get; set; }

        public Action NoUpdateToMenuAction { get; set; }
    }

    public class TELBEZOUpdateArgs
    {
    }

    public class DrariniaConverterUpdateArgs
    {
    }

    public class SandGlassUpdateArgs
    {
    }

    public class UpdateEntry
    {
        public UpdateParaModel UpdateParaModel { get; set; }
        public UpdateEntryParas UpdateEntryParas { get; set; }
        public string testDownPath = null;
        /// <summary>
        /// Called with the server's new version string during Update(); it must be set before
        /// Update runs because it is invoked without a null check.
        /// </summary>
        public Func<string,bool> CheckIsSkip;

       
        public UpdateEntry()
        {

        }
        /// <summary>
        /// Stays null until the seven-argument PrepareToUpdate creates it. GetUpgradePkg depends on
        /// it, and CheckNeedUpdate(bool) falls back to the static ClientManager.Proxy while it is
        /// null.
        /// </summary>
        private ClientManager UpdateManager;

        /// <summary>
        /// The progress callback does nothing. The package name is the tag plus "Upgrade", so with
        /// the default tag an executable Bar.exe requests "BarUpgrade".
        /// </summary>
        public async Task GetUpgradePkg(string tag = null)
        {
            Action<double> processAction = (percent) =>
            {

            };
            var currentAppName = System.IO.Path.GetFileNameWithoutExtension(Process.GetCurrentProcess().MainModule.FileName);
            if (tag == null)
            {
                tag = currentAppName;
            }
            await UpdateManager.DownloadAsync(tag + "Upgrade", processAction);
        }



        /// <summary>
        /// _Par.UpdateName must be non-null because ToString is called on it. A test download path
        /// is created up front so DownFiles can write into it.
        /// </summary>
        public UpdateEntry(UpdateEntryParas _Par, string _testDownPath = null)
        {
            this.UpdateEntryParas = _Par;
          this.testDownPath = _testDownPath;
            if (testDownPath != null)
            {
                if (!Directory.Exists(testDownPath))
                {
                    Directory.CreateDirectory(testDownPath);
                }
            }
            this.UpdateParaModel = new UpdateParaModel
            {
                Tag = _Par.Tag,
                Version = _Par.Version,
                Port = _Par.Port,
                Server = _Par.Server,
                TempFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), _Par.UpdateName.ToString()+"\\Update"),
                UpdateName = _Par.UpdateName,
                UILang=_Par.UILang

            };

            // Stale contents from an earlier run are removed; a failed delete is only logged and
            // construction continues.
            if (Directory.Exists(UpdateParaModel.TempFolder))
            {
                Log.Info("Directory.Delete ->" + UpdateParaModel.TempFolder);
                try

                {
                    Directory.Delete(UpdateParaModel.TempFolder, true);
                }
                catch (Exception ex)
                {
                    Log.Error("Directory.Delete ->" + UpdateParaModel.TempFolder, ex);
                }

            }

            // The "Update" folder beside the running executable is also cleared, with the same
            // log-and-continue handling.
            var oldUpdateFolder = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Update");
            if (Directory.Exists(oldUpdateFolder))
            {
                Log.Info("Directory.Delete ->" + oldUpdateFolder);
                try
                {
                    Directory.Delete(oldUpdateFolder, true);
                }
                catch (Exception ex)
                {
                    Log.Error("Directory.Delete ->" + oldUpdateFolder, ex);
                }
            }

        }

        /// <summary>
        /// Returns true, so Update() takes the PrepareToUpdate/ToNewUpdate branch and not
        /// HandleUpdate.
        /// </summary>
        bool IsBiggerThan24023()
        {
            return true;
        }

        /// <summary>
        /// Builds ten arguments and launches the updater at updateFileName. The tenth argument
        /// joins a fixed word and the flag, e.g. "DownloadInUpdate,True" when IsFromMenu is true.
        /// </summary>
        void ToNewUpdate(string updateFileName)
        {
            Process runUpdateProcess = new Process();
            var currentExeFile = Process.GetCurrentProcess().MainModule.FileName;

            var progArg = new
            {
                currentDir = Environment.CurrentDirectory,
                ServerIP = UpdateEntryParas.Server,
                DomainType = this.UpdateEntryParas.Tag,
                DomainPathUnique = this.UpdateEntryParas.Tag,
                TmpPath = "",
                Version = UpdateEntryParas.Version.ToString(),
                downPath = string.Empty,
                currentPId = Process.GetCurrentProcess().Id.ToString(),
                Tag = this.UpdateEntryParas.Tag,
                UpdateName = System.IO.Path.GetFileNameWithoutExtension(currentExeFile),
                IsForeignVersion = UpdateLanguageManager.IsForeignVersion,
                IsFromMenu = UpdateEntryParas.IsFromMenu
            };
            Log.Info("ToUpdate Arguments->" + progArg.ToString());
            var ArgList = new List<string>() { progArg.currentDir
            , progArg.ServerIP
            , progArg.DomainType
            , progArg.DomainPathUnique
            , progArg.TmpPath
            , progArg.Version
            , progArg.downPath
            , progArg.currentPId
            , progArg.Tag
             ,"DownloadInUpdate," + progArg.IsFromMenu
            };
            var Arguments = string.Empty;
            var updateToolPath = string.Empty;
            switch (UpdateEntryParas.Type)
            {
                case UpdateType.TELBEZO:
                   // Every entry is wrapped in double quotes and the entries are joined with
                   // spaces, so paths containing spaces stay single arguments.
                   Arguments = string.Join(" ", ArgList.Select(T => $"\"{T}\""));
                    updateToolPath = updateFileName;
                    break;
                case UpdateType.DrariniaConverter:
                case UpdateType.SandGlass:
                    // Keeps positions 0, 5, 6, 7, 8 and 9: current directory, version, the empty
                    // download path, process id, tag and the DownloadInUpdate flag.
                    var sandGlassArgList = new List<string>() { ArgList[0], ArgList[5], ArgList[6], ArgList[7], ArgList[8], ArgList[9] };
                    Arguments = string.Join(" ", sandGlassArgList.Select(T => $"\"{T}\""));
                    updateToolPath = updateFileName;
                    break;
                // For any other Type both the path and the arguments stay empty, so starting the
                // process fails and the catch below runs.
                default:
                    break;
            }
            runUpdateProcess.StartInfo.FileName = updateToolPath;
            runUpdateProcess.StartInfo.Arguments = Arguments;
            try
            {
                Log.Info("Update.Start!->" + updateToolPath);
                // When running elevated, the launch goes through UpdateNoneAdmin.RunAsDesktopUser
                // instead of starting runUpdateProcess directly.
                if (IsAdministrator())
                {
                    UpdateNoneAdmin.RunAsDesktopUser(updateToolPath, Arguments);
                }
                else
                {
                    runUpdateProcess.Start();
                }
                Log.Info("Update.Start End!");
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                MessageBox.Show("Can't find the update application.!");
                Environment.Exit(-1);
            }
        }

        /// <summary>
        /// Carries the downloaded folder (TargetPath) and the name of the per-app temp subfolder
        /// (UniquePath) into HandleUpdate.
        /// </summary>
        public class HandlePaths
        {
            public string UniquePath { get; set; }
            public string TargetPath { get; set; }

        }

        public static bool IsAdministrator()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Errors from the check, the path setup or the launch are caught below, logged with the
        /// server name and passed to ErrorAction.
        /// </summary>
        public async Task Update()
        {

            try
            {
                if (IsBiggerThan24023())
                {
                    var updateResult = this.UpdateEntryParas.ShowSkip;
                    var needUpdate = await PrepareToUpdate(
                UpdateEntryParas.Server,
                UpdateEntryParas.Port,
                UpdateParaModel.TempFolder,
                UpdateEntryParas.Tag,
                UpdateEntryParas.Version,
                UpdateEntryParas.ShowSkip,
                CheckIsSkip
                );


                    if (needUpdate)
                    {
                        string upgradeToolName = Path.GetFileNameWithoutExtension(Process.GetCurrentProcess().MainModule.FileName);
                        // For UpdateName "Foo" and executable Bar.exe this resolves to
                        // %LocalAppData%\Foo\Upgrade\BarUpgrade\src\Update\Update For Bar.exe. The
                        // foreign variant uses ForeignUpgrade in place of BarUpgrade.
                        string roamingToolPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), $"{UpdateEntryParas.UpdateName}\\Upgrade");
                        var upgradePathSrc = Path.Combine(roamingToolPath, $"{upgradeToolName}Upgrade\\src\\Update");
                        
                        if (UpdateEntryParas.IsForeignVersion)
                        {
                            upgradePathSrc = Path.Combine(roamingToolPath, "ForeignUpgrade\\src\\Update");
                        }
                        var updateFileName = Path.Combine(upgradePathSrc, $"Update For {upgradeToolName}.exe");
                        Log.Info("Update -> Connected OK! Need Update !");
                        if (UpdateEntryParas.BeginUpdateAction != null)
                        {
                            UpdateEntryParas?.BeginUpdateAction.Invoke();
                        }
                        // Updater instances that are already running are killed before the new one
                        // starts. ForEach stops at the first Kill that throws, so later processes
                        // in the list are left running.
                        var processes = Process.GetProcessesByName($"Update For {upgradeToolName}");

                        if (processes.Any())
                        {
                            try
                            {
                                processes.ToList().ForEach(p => p.Kill());
                            }
                            catch
                            {
                                Log.Info("kill failed!");
                            }
                        }

                        ToNewUpdate(updateFileName);

                    }
                    else
                    {
                        // Here NoUpdateToMenuAction runs whenever no update is needed, whereas
                        // HandleUpdate only calls it when IsFromMenu is set.
                        UpdateEntryParas.NoUpdateToMenuAction?.Invoke();
                    }
                }
                else
                {
                    await HandleUpdate();
                    UpdateEntryParas.SuccessedAction?.Invoke();
                }
            }
            catch (Exception ex)
            {
                Log.Error($"Update Server Error！->{UpdateParaModel.Server}",ex);
                UpdateEntryParas?.ErrorAction.Invoke(ex);
            }

        }



        /// <summary>
        /// Follows the static-ClientManager path: either a check followed by the download window,
        /// or the no-update callback for menu-triggered checks.
        /// </summary>
        async Task HandleUpdate()
        {
            if (await PrepareToUpdate())
            {
                UpdateAction();
            }
            else
            {
                Log.Info("Update -> Connected OK! Dont Need Update !");
                if (UpdateEntryParas.IsFromMenu)
                {
                    UpdateEntryParas.NoUpdateToMenuAction?.Invoke();
                }

            }
        }

        /// <summary>
        /// Initialises the static ClientManager from UpdateParaModel. When testDownPath is set, no
        /// server check runs and the result is false.
        /// </summary>
        async Task<bool> PrepareToUpdate()
        {
            Log.Info($"CheckUpdate->{UpdateParaModel.Server},{UpdateParaModel.Port},{UpdateParaModel.TempFolder},{UpdateParaModel.Tag},{testDownPath}");
            ClientManager.Init(UpdateParaModel.Server, UpdateParaModel.Port, UpdateParaModel.TempFolder, UpdateParaModel.Tag);
            bool NeedUpdate = false;
            if (testDownPath == null)
                NeedUpdate = await CheckNeedUpdate(NeedUpdate);
            return NeedUpdate;
        }





        /// <summary>
        /// Replaces UpdateManager with a new client whose error callback writes to the log. Every
        /// later instance call, including GetUpgradePkg, uses this client.
        /// </summary>
        public async Task<bool> PrepareToUpdate(string server, int port, string dir, string tag, Version version, bool showSkip, Func<string, bool> CheckIsSkip)
        {
            Log.Info("CheckUpdate->" + new { server, port, dir, tag }.ToString());
            this.UpdateManager = new ClientManager(server, port, dir, (str, ex) =>
            {
                Log.Error(str, ex);
            });
            return await CheckNeedUpdate(version, tag, showSkip, CheckIsSkip);
        }

        /// <summary>
        /// Shows a download window on the UI thread. The download begins in its Loaded handler, and
        /// the Dispatcher.Invoke call returns only after ShowDialog's window closes.
        /// </summary>
        public virtual void UpdateAction()
        {
            Log.Info("Update -> Connected OK! Need Update !");
            this.UpdateEntryParas?.BeginUpdateAction.Invoke();
            DownloadingViewModel downloadingViewModel = null;
            DownLoading downloading = null;
            Action<double> processAction = (percent) =>
            {
                Log.Info("Update DownloadAsync->" + percent.ToString());
                // downloadingViewModel is assigned inside the dispatcher call before Loaded can
                // fire, so it is set by the time progress arrives.
                downloadingViewModel.DownLoadPercent = double.Parse(percent.ToString());
            };
            Application.Current.Dispatcher.Invoke(() =>
            {
                downloadingViewModel = new DownloadingViewModel(UpdateEntryParas);
                downloading = new DownLoading()
                {
                    DataContext = downloadingViewModel,
                    Title = UpdateLanguageManager.Lang.StringLabel_DownTitle + " - " + UpdateEntryParas.Tag.ToString()
                };
                downloading.Loaded += async (sender, e) =>
                {

                    // Downloads from the server through the static ClientManager, or from the
                    // local test path through the view model when one was given.
                    var downPath = testDownPath == null ? await ClientManager.DownloadAsync(processAction) : await downloadingViewModel.DownFiles(processAction, testDownPath);
                    var processes = Process.GetProcessesByName("Update For " + UpdateEntryParas.UpdateName);

                    if (processes.Any())
                    {
                        try
                        {
                            processes.ToList().ForEach(p => p.Kill());
                        }
                        catch
                        {
                            Log.Info("kill failed!");
                        }
                    }
                    // The files are copied into the temp TmpUpdate folder before ToUpdate runs,
                    // because ToUpdate launches the updater from that folder.
                    await HandleUpdate(new HandlePaths { TargetPath = downPath, UniquePath = UpdateEntryParas.Tag });
                    ToUpdate(downPath);
                };
                downloading.Topmost = false;
                downloading.ShowDialog();
            });
        }



        /// <summary>
        /// CheckIsSkip is called with the new version string, but whatever it returns, the method
        /// returns the server's NeedUpdate.
        /// </summary>
        async Task<bool> CheckNeedUpdate(Version Version, string Tag, bool ShowSkip, Func<string, bool> CheckIsSkip)
        {
            var UpdateResult = await UpdateManager.CheckVersionAsync(Version, Tag);

             ShowSkip = CheckIsSkip(UpdateResult.NewVersion.ToString());
            if (ShowSkip==false)
            {
                return UpdateResult.NeedUpdate;
            }
            else
            {
                return UpdateResult.NeedUpdate;
            }
        }

        async Task<bool> CheckNeedUpdate(bool NeedUpdate)
        {
            // The static proxy result also writes the server's newest version into
            // UpdateEntryParas.Version, which ToUpdate later passes to the updater.
            if (UpdateManager == null)//兼容原有版本
            {
                var UpdateResult = await ClientManager.Proxy.CheckVersionAsync(UpdateParaModel.Version, UpdateParaModel.Tag);
                UpdateEntryParas.Version = UpdateResult.NewVersion;
                return UpdateResult.NeedUpdate;
            }
            else
            {
                var UpdateResult = await UpdateManager.CheckVersionAsync(UpdateParaModel.Version, UpdateParaModel.Tag);
                // On the instance client path, the new version is stored only when ShowSkip is
                // true.
                if (UpdateEntryParas.ShowSkip==false)
                {
                    return UpdateResult.NeedUpdate;
                }
                else
                {
                    var result = UpdateResult.NeedUpdate;
                    UpdateEntryParas.Version = UpdateResult.NewVersion;
                    return result;
                }

            }

        }



        /// <summary>
        /// Runs on a thread-pool thread. For UniquePath "App" it recreates %TEMP%\App\TmpUpdate and
        /// copies TargetPath\Update into it. A failed delete or copy shows a message and exits the
        /// process with -1.
        /// </summary>
        public Task HandleUpdate(HandlePaths HandlePaths)
        {
            return Task.Run(() =>
            {
                string targetPath = HandlePaths.TargetPath;
                string tempFolder = HandlePaths.UniquePath;
                var tmp = Path.Combine(Path.GetTempPath(), tempFolder + "\\TmpUpdate");


                // The folder is emptied first so files from an earlier download cannot mix with
                // the new copy.
                if (Directory.Exists(tmp))
                {
                    try
                    {
                        Directory.Delete(tmp, true);
                    }
                    catch(Exception ex)
                    {
                        Log.Error("Directory.Delete ->" + tmp,ex);
                        MessageBox.Show("Update Delete Error!");
                        Environment.Exit(-1);
                    }
                }

                Directory.CreateDirectory(tmp);

                try
                {
                    FileHelper.CopyDirectory(targetPath + "\\Update", tmp, true);
                }
                catch(Exception ex)
                {
                    Log.Error("FileHelper.CopyDirectory ->" + targetPath + "\\Update"+","+ tmp, ex);
                    MessageBox.Show("Update Delete Error!");
                    Environment.Exit(-1);
                }
               
            });

        }

        /// <summary>
        /// Starts the updater from %TEMP%\&lt;Tag&gt;\TmpUpdate, the folder HandleUpdate filled,
        /// since UniquePath is set to the same Tag. Only the first nine arguments are built here,
        /// without the DownloadInUpdate flag.
        /// </summary>
        void ToUpdate(string downPath)
        {

            Process runUpdateProcess = new Process();
            var currentExeFile = Process.GetCurrentProcess().MainModule.FileName;
            var progArg = new
            {
                currentDir = Environment.CurrentDirectory,
                ServerIP = UpdateEntryParas.Server,
                DomainType = UpdateEntryParas.Tag,
                DomainPathUnique = UpdateEntryParas.Tag,
                TmpPath = "",
                Version = UpdateEntryParas.Version.ToString(),
                downPath = downPath,
                currentPId = System.Diagnostics.Process.GetCurrentProcess().Id.ToString(),
                Tag = UpdateEntryParas.Tag,
                UpdateName = System.IO.Path.GetFileNameWithoutExtension(currentExeFile),
                IsForeignVersion = UpdateLanguageManager.IsForeignVersion
            };

            Log.Info("ToUpdate Arguments->" + progArg.ToString());
            var ArgList = new List<string>() { progArg.currentDir
            , progArg.ServerIP
            , progArg.DomainType
            , progArg.DomainPathUnique
            , progArg.TmpPath
            , progArg.Version
            , progArg.downPath
            , progArg.currentPId
            , progArg.Tag };
            var Arguments = string.Empty;
            var updateToolPath = string.Empty;
            switch (UpdateEntryParas.Type)
            {
                case UpdateType.TELBEZO:
                    Arguments = string.Join(" ", ArgList.Select(T => $"\"{T}\""));
                    updateToolPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), progArg.DomainPathUnique + "\\TmpUpdate\\Update For " + progArg.UpdateName + ".exe");
                    break;
                case UpdateType.DrariniaConverter:
                    // Keeps current directory, download path and process id. IndexOf returns the
                    // first matching position, so an entry whose text equals an earlier entry is
                    // judged by that earlier position.
                    Arguments = string.Join(" ", ArgList.Where(t => ArgList.IndexOf(t) == 0 || ArgList.IndexOf(t) == 6 || ArgList.IndexOf(t) == 7).Select(T => $"\"{T}\""));
                    updateToolPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), progArg.DomainPathUnique + "\\TmpUpdate\\Update For " + progArg.UpdateName + ".exe");
                    break;
                case UpdateType.SandGlass:
                    // Uses the element index itself and additionally keeps the tag at position 8.
                    Arguments = string.Join(" ", ArgList.Where((t, index) => index == 0 || index == 6 || index == 7 || index == 8).Select(T => $"\"{T}\""));
                    updateToolPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), progArg.DomainPathUnique + "\\TmpUpdate\\Update For " + progArg.UpdateName + ".exe");
                    break;
                default:
                    break;
            }
            runUpdateProcess.StartInfo.FileName = updateToolPath;
            runUpdateProcess.StartInfo.Arguments = Arguments;
            try
            {
                Log.Info("Update.Start!");
                runUpdateProcess.Start();
                Log.Info("Update.Start End!");
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                MessageBox.Show("Can't find the update application.!");
                Environment.Exit(-1);
            }
        }







        /// <summary>
        /// Returns true from a thread-pool task without contacting any server.
        /// </summary>
        Task<bool> CheckVersionAsync() { return Task.Run(() => { return true; }); }
    }
}
