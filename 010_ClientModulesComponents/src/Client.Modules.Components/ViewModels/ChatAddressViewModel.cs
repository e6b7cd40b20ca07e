/*
 * Gets two chat URLs for the current user. It builds them from the ChatAddress app setting and the
 * cached user's lowercased name and password. A fetch runs when the "SetChatAddressLoaded" message
 * arrives and when RefrenshCommand runs. Failures are logged and shown as a language-file message
 * instead of being thrown.
 */
using Client.Basic;
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.Service.StaticService;
using Core.ClientService.Client;
using Lib.Log;
using System;
using System.Configuration;
using System.Threading.Tasks;

namespace Client.Modules.Components.ViewModels
{
    /// <summary>
    /// 聊天地址：我的地址和对方的地址，刷新后倒计时才能再刷新
    /// </summary>
    public class ChatAddressViewModel : ViewModelBase
    {
        private string _MyUrl;
        public string MyUrl
        {
            get { return _MyUrl; }
            set { _MyUrl = value; RaisePropertyChanged("MyUrl"); }
        }

        private string _YourUrl;
        public string YourUrl
        {
            get { return _YourUrl; }
            set { _YourUrl = value; RaisePropertyChanged("YourUrl"); }
        }

        private bool _CantRefrensh;
        /// <summary>
        /// 刷新后不能立即再刷新
        /// </summary>
        public bool CantRefrensh
        {
            get { return _CantRefrensh; }
            set { _CantRefrensh = value; RaisePropertyChanged("CantRefrensh"); }
        }

        private int _Counter;
        public int Counter
        {
            get { return _Counter; }
            set { _Counter = value; RaisePropertyChanged("Counter"); }
        }

        public RelayCommand RefrenshCommand { get; set; }

        public ChatAddressViewModel()
        {
            RefrenshCommand = new RelayCommand(async () =>
            {
                // CantRefrensh is set before the await, so a second click while a fetch is still
                // running returns at once.
                if (CantRefrensh)
                {
                    return;
                }
                CantRefrensh = true;
                await GetChatUrls();
            });
            // Registered in the constructor, so the subscription lives until UnLoadedAction
            // disposes it.
            MessageReceiver.MessageReceive(this, "SetChatAddressLoaded", async (data) =>
            {
                await GetChatUrls();
            });
        }

        private async Task GetChatUrls()
        {
            string baseAddress = ConfigurationManager.AppSettings["ChatAddress"];
            // The request log holds the address and the user name but not the password.
            LogRequest("CreateChatUrl", baseAddress + "," + CacheService.Current.User.UserName.ToLower());
            try
            {
                // The two calls run one after the other; if the second fails, MyUrl keeps its new
                // value and YourUrl its old one.
                MyUrl = await ClientManager.CreateChatUrl(baseAddress, CacheService.Current.User.UserName.ToLower(), CacheService.Current.User.Password);
                YourUrl = await ClientManager.CreateChatUrl(baseAddress, CacheService.Current.User.UserName.ToLower(), CacheService.Current.User.Password);
                LogResult("CreateChatUrl", MyUrl + "," + YourUrl);
            }
            catch (Exception e)
            {
                Log.Error("CreateChatUrl Error！", e);
                MessageBase.Info(LanguageManager.Lang.StringError_ChatAddressError);
            }
        }
    }
}
