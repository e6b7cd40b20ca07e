/*
 * Starts the WPF client: sets up the shared event aggregator and a last-chance error handler,
 * fills the cache with the program name and version, creates a per-user data folder and database
 * path, wires the update checker and server connection, and then runs the Prism bootstrapper. The
 * order matters: the cached name and version feed the folder, database and update parameters, and
 * the connection events are subscribed before Connect starts. Connect is not awaited, so the shell
 * opens while the connection is still pending.
 */
using Client.Common.Base;
using Client.Common.Prism;
using Client.Common.ViewModel;
using Client.Controls.Themes;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Core.ClientService.Client;
using Lib.Log;
using Prism.Events;
using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Windows;
using Update.Entry;
using Update.Entry.Base;

namespace TELBEZO
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // Set first so later startup code and modules can publish and subscribe through
            // EventAggregatorHelper.
            EventAggregatorHelper.EventAggregator = new EventAggregator();
            DispatcherUnhandledException += (sender, args) =>
            {
                Log.Error("DispatcherUnhandledException", args.Exception);
                MessageBase.Info(AsyncExtessions.GetErrorMessage(args.Exception));
                // Marking the exception handled keeps the application running after it is logged
                // and shown.
                args.Handled = true;
            };
            var settings = ConfigurationManager.AppSettings;
            var assembly = Assembly.GetEntryAssembly().GetName();
            var current = CacheService.Current;
            current.ProjectName = assembly.Name;
            current.Version = assembly.Version.ToString();
            current.DomainPathUnique = current.DomainType;
            var dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), current.ProjectName);
            Directory.CreateDirectory(dataFolder);
            STSHelper.DataBase = Path.Combine(dataFolder, $"{current.ProjectName}{current.Version}_{current.DomainType}.dbl");

            // int.Parse throws if UpdateServerPort is missing or not numeric.
            var paras = new UpdateEntryParas
            {
                Server = settings["UpdateServerHost"],
                Port = int.Parse(settings["UpdateServerPort"]),
                Tag = current.ProjectName,
                Version = assembly.Version,
                UpdateName = current.ProjectName,
                Type = UpdateType.TELBEZO,
                IsForeignVersion = current.IsForeignVersion,
                BeginUpdateAction = () =>
                {
                    current.IsUpdating = true;
                    MessageBase.Notify("Updating");
                },
                NoUpdateToMenuAction = () => MessageBase.Notify("NoUpdateToMenu"),
                ErrorAction = ex => current.IsUpdating = false
            };
            // CheckIsSkip always returns false, so no version counts as skipped.
            var updateEntry = new UpdateEntry(paras) { CheckIsSkip = version => false };
            // Only registers the check, and below the download-and-install steps, with
            // LocalClientService; neither runs here.
            LocalClientService.SetCheckUpdate(() => updateEntry.PrepareToUpdate(paras.Server, paras.Port, Path.Combine(dataFolder, "Upgrade"), paras.Tag, paras.Version, paras.ShowSkip, updateEntry.CheckIsSkip));
            LocalClientService.SetExcuteUpdateAction(async () =>
            {
                await updateEntry.GetUpgradePkg();
                await updateEntry.Update();
            });

            // The client's temp folder sits under the same per-user data folder; int.Parse throws
            // on a missing or non-numeric ServerPort.
            ClientManager.Init(settings["ServerHost"], int.Parse(settings["ServerPort"]), Path.Combine(dataFolder, "Temp"));
            ClientManager.DisConnected += (sender, args) =>
            {
                SetDisConnected(true);
                // Sent through Dispatcher.Invoke so the notification runs on the UI thread.
                Dispatcher.Invoke(() => MessageBase.NotifyObject("NetDisConnected", true));
            };
            ClientManager.Connected += (sender, args) => SetDisConnected(false);
            Connect();

            new Bootstrapper().Run();
        }

        private void SetDisConnected(bool value)
        {
            // Reads the PaletteManager under the key paletteManager in the first merged resource
            // dictionary, so that dictionary has to stay first and hold that key or the cast
            // fails.
            Dispatcher.Invoke(() => ((PaletteManager)Resources.MergedDictionaries[0]["paletteManager"]).IsDisConnected = value);
        }

        /// <summary>
        /// async void, so exceptions are caught here as none can reach a caller; IsInitConnected is
        /// set only after a successful connect, and a failure is only logged.
        /// </summary>
        private static async void Connect()
        {
            try
            {
                await ClientManager.ConnectAsync();
                CacheService.Current.IsInitConnected = true;
            }
            catch (Exception ex)
            {
                Log.Error("ConnectAsync", ex);
            }
        }
    }
}
