/*
 * Handles the login view's status events. It syncs the translate-mode menu with the mode stored
 * for the current user, caches the user's domain version, and restarts the application. Restart
 * goes through an external watcher executable when one is present, and through a plain WinForms
 * restart otherwise. The translate-file handlers track the file type, progress text and file name.
 * Several of these read or write the shared CacheService.Current state.
 */
using Client.Basic;
using Client.Common;
using Client.Common.ViewModel;
using Client.Controls;
using Client.Controls.Themes;
using Client.EntityModels.Enums;
using Client.EntityModels.Login;
using Client.EntityModels.Menu;
using Client.MapModels;
using Client.Service.StaticService;
using Lib.Log;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;


namespace Client.Modules.LoginV2.ViewModels
{
    public partial class LoginViewModel : ViewModelBase
    {
        /// <summary>
        /// Unchecks every translate-mode item, then checks the first item whose tag contains the
        /// stored mode name, ignoring case. If no tag matches, all items stay unchecked.
        /// </summary>
        private void HandleTranslateModeMenus(MenuInfoVModel translatemode)
        {
            translatemode.Items.ToList().ForEach(T => T.IsChecked = false);
            translatemode.Items.FirstOrDefault(t => t.Tag.ToString().Equals("exactmode"));
            translatemode.Items.FirstOrDefault(t => t.Tag.ToString().Equals("normalmode"));
            // Selects the configuration entry whose key equals the current user name in lower
            // case.
            var mInfo = LocalClientService.GetUserConfiguration((y, k) => y == Client.Service.StaticService.CacheService.Current.User.UserName.ToLower());
            // The stored "TranslateMode" extend-info text must name a TranslateMode value or be a
            // number, or Enum.Parse throws.
            var selectmodelinfo = ((TranslateMode)Enum.Parse(typeof(TranslateMode), LocalClientService.GetExtendInfo(mInfo.ExtendInfo, "TranslateMode").ToString()));
            // The match uses Contains rather than equality. For example, a stored ExactMode
            // becomes "exactmode", which matches the tag "exactmode".
            var selectmodel = translatemode.Items.FirstOrDefault(t => t.Tag.ToString().ToLower().Contains(selectmodelinfo.ToString().ToLower()));
            if (selectmodel != null)
            {
                selectmodel.IsChecked = true;
            }
        }
        private void HandleUserDomainVersion()
        {
            // Blocks on the asynchronous lookup for this user name and domain type.
            var userdversion = LocalClientService.GetUserDomainVersion(Client.Service.StaticService.CacheService.Current.User.UserName.ToLower(), Service.StaticService.CacheService.Current.DomainType).Result;
            // A result of zero leaves the cached DVersionID as it was.
            if (userdversion != 0)
            {
                Client.Service.StaticService.CacheService.Current.DVersionID = userdversion;
            }
        }
        /// <summary>
        /// HandleRestart
        /// </summary>
        private static void HandleRestart()
        {
            var restartwatcherPath = Path.Combine(Environment.CurrentDirectory, "Client.Restart.exe");
            // The watcher is used only when both the watcher executable and the main executable
            // named after ProjectName exist in the current directory.
            if (File.Exists(restartwatcherPath) && File.Exists(Path.Combine(Environment.CurrentDirectory, Client.Service.StaticService.CacheService.Current.ProjectName + ".exe")))
            {
                // Auto-login is switched off on both restart paths before the new process is
                // started.
                new Client.Service.WcfService.LocalClientService().SetAdditional("IsAutoLogin", "false");
                var process = GetRestartWatcher(restartwatcherPath);
                try
                {
                    // If the watcher fails to start, the error is logged and the code falls back
                    // to NormalRestart.
                    process.Start();
                }
                catch (Exception e)
                {
                    Log.Error(e.Message, e);
                    NormalRestart();
                }
                
            }
            else {
                NormalRestart();               
            }
        }
        /// <summary>
        /// Arguments are passed in this order: current process id, the restarting label, three
        /// palette colours read by reflection, and the full path of the main executable. Each is
        /// wrapped in double quotes and joined with spaces, e.g. "1234" "Restarting" ...
        /// </summary>
        private static Process GetRestartWatcher(string restartwatcherPath)
        {
            var process = new Process();
            var startInfo = new ProcessStartInfo();
            startInfo.FileName = restartwatcherPath;
            // Expects the first merged resource dictionary to hold the "paletteManager" entry.
            var paletteManager = Application.Current.Resources.MergedDictionaries[0]["paletteManager"] as PaletteManager;
            var escolor = typeof(Pallette).GetProperties().FirstOrDefault(T => T.Name == "ESWindowHeaderBack").GetValue(paletteManager.Pallette).ToString();
            var esnormal = typeof(Pallette).GetProperties().FirstOrDefault(T => T.Name == "ESWindowNormalBack").GetValue(paletteManager.Pallette).ToString();
            var esmainColor = typeof(Pallette).GetProperties().FirstOrDefault(T => T.Name == "ESMainColor").GetValue(paletteManager.Pallette).ToString();
            var argList = new List<string>()
            {
                Process.GetCurrentProcess().Id.ToString(),
                LanguageManager.Lang.StringLabel_Restarting,
                escolor,
                esnormal,
                esmainColor,
                Path.Combine(Environment.CurrentDirectory, Client.Service.StaticService.CacheService.Current.ProjectName + ".exe")
            };
            var arguments = string.Join(" ", argList.Select(T => "\"" + T + "\""));
            startInfo.Arguments = arguments;
            process.StartInfo = startInfo;
            return process;
        }
        /// <summary>
        /// Application.Restart launches a new instance. The log line is written before
        /// Environment.Exit ends this process with code -1.
        /// </summary>
        private static void NormalRestart()
        {
            new Client.Service.WcfService.LocalClientService().SetAdditional("IsAutoLogin", "false");
            System.Windows.Forms.Application.Restart();
            Log.Info("LogoutCommand!->Exit!");
            Environment.Exit(-1);
        }
        
        private void HandleTranslateFile(object Arg)
        {
            // IsHasFile is set for any argument, but TransFileType changes only when the argument
            // is a TransFileType.
            if (Arg is TransFileType type)
                TransFileType = type;
            IsHasFile = true;
        }
        private void HandleTranslatePercent(object Arg)
        {
            this.TranslatePercent = Arg.ToString();
        }
        private void HandleFileName(object Arg)
        {
            // A null argument clears the file name and removes the "opentranslatefile" menu,
            // detaching its command first. The cached TransFileName is left untouched on this
            // branch.
            if (Arg == null)
            {
                base.TransFileName = null;
                if (Menus.FirstOrDefault(X => X.Tag.ToString() == "opentranslatefile") is MenuInfoVModel openmenu)
                {
                    openmenu.ActionCommand = null;
                    Menus.Remove(openmenu);
                }
            }
            else
            {
                TransFileName = Arg.ToString();
                // Mirrors the name into the shared cache so other code reading
                // CacheService.Current sees it.
                CacheService.Current.TransFileName = TransFileName;
            }
        }

    }

}
