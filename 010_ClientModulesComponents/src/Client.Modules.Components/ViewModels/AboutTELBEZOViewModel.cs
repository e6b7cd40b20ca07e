/*
 * View model for an about panel that fills its bound text from cached session data, one service
 * call and localized labels. On load it picks an optional custom login logo, awaits the remaining
 * word count and due date from the service, then sets the caption labels. Those labels are chosen
 * in sequence by language, region, off-version and custom-build flags, so a later step can
 * overwrite an earlier one. Two commands raise interaction requests, one for the license and one
 * for the web frame, each with an empty-title notification and a callback that does nothing.
 */
using Client.Basic;
using Client.Common;
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.Service.StaticService;
using Core.ClientService.Client;
using Core.ClientService.Model;
using Lib.Log;
using Prism.Interactivity.InteractionRequest;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Client.Modules.Components.ViewModels
{
    public class AboutTELBEZOViewModel : ViewModelBase
    {
        /// <summary>
        /// Stays null unless the build is custom and some cached custom file path contains
        /// "LoginLogo".
        /// </summary>
        private string _LoginLogo;

        public string LoginLogo
        {
            get { return _LoginLogo; }
            set { _LoginLogo = value; RaisePropertyChanged("LoginLogo"); }
        }
        /// <summary>
        /// The view reacts to these requests. The commands below only raise them and ignore
        /// whatever the callback returns.
        /// </summary>
        public InteractionRequest<ICallBackNotification> CallTELBEZOLinsenceRequest { get; set; }
        public InteractionRequest<ICallBackNotification> CallTELBEZOWebFrameRequest { get; set; }
        public RelayCommand ShowLinsenceCommand { get; set; }
        public RelayCommand ShowTELBEZO666WebCommand { get; set; }
        public AboutTELBEZOViewModel()
        {
            this.CallTELBEZOLinsenceRequest = new InteractionRequest<ICallBackNotification>();
            this.CallTELBEZOWebFrameRequest = new InteractionRequest<ICallBackNotification>();
            ShowLinsenceCommand = new RelayCommand(() =>
            {
                var tile = string.Empty;
                this.CallTELBEZOLinsenceRequest.Raise(new CallBackNotification { Title = tile }, r => { });
            });
            ShowTELBEZO666WebCommand = new RelayCommand(() =>
            {
                var tile = string.Empty;
                this.CallTELBEZOWebFrameRequest.Raise(new CallBackNotification { Title = tile }, r => { });
            });
        }

        /// <summary>
        /// Runs as async void, so the caller does not wait for it. Everything after the await,
        /// including every caption label, is set only once the word-count request has completed.
        /// </summary>
        public override async void LoadedAction()
        {
            base.LoadedAction();
            if (CacheService.Current.IsCustom)
            {
                // When several custom files match, the first one wins. For example, with
                // "a/LoginLogo.png" and "b/LoginLogo2.png" the logo is "a/LoginLogo.png".
                if (CacheService.Current.CustomFiles.Any(X => X.Contains("LoginLogo")))
                {
                    LoginLogo = CacheService.Current.CustomFiles.FirstOrDefault(X => X.Contains("LoginLogo"));
                }
            }
            LogRequest("GetRemainWordsAsync");
            UserWord userWord = await GetLeftWordsCount();
            RemainWordsCount = userWord.RemainWords.ToString();
            // A null DateDue gives an empty string. Otherwise the date is formatted as year, month
            // and day joined by dashes.
            DueDate = userWord.DateDue == null ? "" : userWord.DateDue.Value.ToString("yyyy-MM-dd");
            LogRequest("GetRemainWordsAsync", "RemainWordsCount : " + RemainWordsCount + ",DueDate : " + DueDate);
            UserName = CacheService.Current.User.UserName.ToLower();
            DomainType = CacheService.Current.DomainType.ToString();
            // The fixed English caption is used only when the language is en-US and the build is
            // also the foreign version. Any other combination uses the localized label.
            if (CacheService.Current.SepicalLang == "en-US" && CacheService.Current.IsForeignVersion)
            {
                CurrentRemain = "My Account: ";
            }
            else
            {
                CurrentRemain = LanguageManager.Lang.StringLabel_CurrentRemain + ": ";
            }
            // Strips parentheses from both ends and appends a colon. For example, a label "(Due)"
            // becomes "Due: ".
            Due = LanguageManager.Lang.StringLabel_Due.Trim(new char[] { '(' }).Trim(new char[] { ')' }) + ": ";


            this.AboutWeb = LanguageManager.Lang.StringLabel_AboutWeb;


            // The Korean region uses its own company, basic and website strings, and blanks the
            // license and allowed-content captions.
            if (CountryBase.CountryRegion == CountryRegion.KR)
            {
                AboutCompany = LanguageManager.Lang.StringLabel_AboutCompanyKR;
                AboutViewLicense = "";
                AboutBasic = LanguageManager.Lang.StringLabel_AboutBasicKR;
                AboutAllowContent = "";
                AboutCompanyWebSite = LanguageManager.Lang.StringLabel_AboutCompanyWebSiteKR;
            }
            else
            {
                AboutCompany = LanguageManager.Lang.StringLabel_AboutCompany;
                AboutViewLicense = LanguageManager.Lang.StringLabel_AboutViewLicense;
                AboutBasic = LanguageManager.Lang.StringLabel_AboutBasic;
                AboutAllowContent = LanguageManager.Lang.StringLabel_AboutAllowContent;
                AboutCompanyWebSite = LanguageManager.Lang.StringLabel_AboutCompanyWebSite;
            }

            Log.Info("CacheService.Current.SepicalLang->" + CacheService.Current.SepicalLang.ToString());

            // Runs after the region branch, so it also clears the website captions for Korean
            // users. It fires whenever the language is not zh-CN, or whenever the build is the off
            // version.
            if (CacheService.Current.SepicalLang != "zh-CN" || CacheService.Current.IsOffVersion)
            {
                AboutCompanyWebSite = string.Empty;
                AboutWeb = string.Empty;
            }

            #region 如果系统定制

            // Applied last, so on custom builds it replaces whichever company caption the region
            // branch chose. The short name "LSPs" gets a different company suffix from other
            // custom names.
            if (CacheService.Current.IsCustom)
            {
                if (CacheService.Current.CustomNameShort == "LSPs")
                {
                    AboutCompany = "© 2017 - 2019 " + CacheService.Current.CustomName + "(北京)信息科技有限公司, 保留所有权利。";
                }
                else
                {
                    AboutCompany = "© 2017 - 2019 " + CacheService.Current.CustomName + "科技 保留所有权利。";
                }
            }

            #endregion

            AboutVersion = LanguageManager.Lang.StringLabel_AboutVersion;
        }
        /// <summary>
        /// Wraps the proxy call in ExecuteRequestAsync, tagged with the operation name, and returns
        /// its UserWord result unchanged.
        /// </summary>
        private async Task<UserWord> GetLeftWordsCount()
        {
            UserWord remainWords = await this.ExecuteRequestAsync(ClientManager.Proxy.GetRemainWordsAsync(), "GetRemainWordsAsync");
            return remainWords;
        }

        /// <summary>
        /// These instance fields share names with LanguageManager.Lang members but are separate
        /// storage. They hold only what LoadedAction assigns to the matching property.
        /// </summary>
        string StringLabel_AboutAllowContent;
        public string AboutAllowContent
        {
            get { return StringLabel_AboutAllowContent; }
            set { StringLabel_AboutAllowContent = value; RaisePropertyChanged("AboutAllowContent"); }
        }

        string StringLabel_Basic;
        public string AboutBasic
        {
            get { return StringLabel_Basic; }
            set { StringLabel_Basic = value; RaisePropertyChanged("AboutBasic"); }
        }
        string StringLabel_CurrentRemain;
        public string CurrentRemain
        {
            get { return StringLabel_CurrentRemain; }
            set { StringLabel_CurrentRemain = value; RaisePropertyChanged("CurrentRemain"); }
        }

        string StringLabel_Due;
        public string Due
        {
            get { return StringLabel_Due; }
            set { StringLabel_Due = value; RaisePropertyChanged("Due"); }
        }
        string StringLabel_AboutWeb;
        public string AboutWeb
        {
            get { return StringLabel_AboutWeb; }
            set { StringLabel_AboutWeb = value; RaisePropertyChanged("AboutWeb"); }
        }
        string StringLabel_AboutCompanyWebSite;
        public string AboutCompanyWebSite
        {
            get { return StringLabel_AboutCompanyWebSite; }
            set { StringLabel_AboutCompanyWebSite = value; RaisePropertyChanged("AboutCompanyWebSite"); }
        }
        string StringLabel_AboutCompany;
        public string AboutCompany
        {
            get { return StringLabel_AboutCompany; }
            set { StringLabel_AboutCompany = value; RaisePropertyChanged("AboutCompany"); }
        }

        string StringLabel_AboutVersion;

        public string AboutVersion
        {
            get { return StringLabel_AboutVersion; }
            set { StringLabel_AboutVersion = value; RaisePropertyChanged("AboutVersion"); }
        }

        private string _AboutViewLicense;
        public string AboutViewLicense
        {
            get { return _AboutViewLicense; }
            set { _AboutViewLicense = value; RaisePropertyChanged("AboutViewLicense"); }
        }


        /// <summary>
        /// DomainType, UserName, RemainWordsCount and DueDate are display strings, and LoadedAction
        /// fills each of them once per load.
        /// </summary>
        private string _domainType;
        public string DomainType
        {
            get { return _domainType; }
            set { _domainType = value; RaisePropertyChanged("DomainType"); }
        }

        private string _userName;
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; RaisePropertyChanged("UserName"); }
        }

        private string _remainWordsCount;
        public string RemainWordsCount
        {
            get { return _remainWordsCount; }
            set { _remainWordsCount = value; RaisePropertyChanged("RemainWordsCount"); }
        }

        private string _dueDate;
        public string DueDate
        {
            get { return _dueDate; }
            set { _dueDate = value; RaisePropertyChanged("DueDate"); }
        }
    }
}
