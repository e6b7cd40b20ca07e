/*
 * Drives a text-translation view: it loads the user's languages from the server, restores the last
 * source, target and bilingual-layout choices from local settings, and translates again whenever
 * the source text or a language choice changes. A throttled Rx pipeline over this object's own
 * PropertyChanged events feeds TranslateText. That method asks the server to detect the language,
 * may switch SourceLang, and then TranslatebySourceLang fetches the plain translation, which
 * JustChangeDoubleLangToTranslate lays out locally. The Tmp fields remember the last processed
 * values, so a layout-only change reuses the stored translation and text typed during a request
 * triggers another one. LoadedAction must run first: it calls Init, installs the captured-text
 * handler and starts the pipeline once, after which the commands copy, save, email, insert or swap
 * based on TargetText.
 */
namespace Client.Modules.LoginV2.ViewModels
{
    using Client.Basic;
    using Client.Common;
    using Client.Common.Base;
    using Client.Common.ViewModel;
    using Core.ClientService.Client;
    using Client.Modules.LoginV2.Enums;
    using Client.Modules.LoginV2.Models;
    using Client.Service;
    using Client.Service.StaticService;
    using Client.Service.WcfService;
    using Core.ClientService.DataContract;
    using Core.Model;
    using Lib.Log;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Reactive.Disposables;
    using System.Reactive.Linq;
    using System.Reactive.Subjects;
    using System.Reactive.Threading.Tasks;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Input;

    public class TextTranslateViewViewModel : ViewModelBase
    {
        #region 屬性

        /// <summary>
        /// email 
        /// </summary>
        string _email;

        public string EmailText
        {
            get { return _email; }
            set
            {
                _email = value;
                base.RaisePropertyChanged(nameof(EmailText));
            }
        }

        /// <summary>
        /// Set by the throttled check in CheckEmailInput; it starts true so an empty field is not
        /// flagged before anything is typed, and SendEmailCommand may run only while it is true.
        /// </summary>
        bool _IsVaildEmail = true;

        public bool IsVaildEmail
        {
            get { return _IsVaildEmail; }
            set
            {
                _IsVaildEmail = value;
                base.RaisePropertyChanged(nameof(IsVaildEmail));
            }
        }

        /// <summary>
        /// Moves to Ready when the share panel opens or the email text changes, to Sending when a
        /// send starts, to Failed from the request's error callback, and to Successed at the end of
        /// a send.
        /// </summary>
        SendEmailStatus _SendEmailStatus;

        public SendEmailStatus SendEmailStatus
        {
            get { return _SendEmailStatus; }
            set
            {
                _SendEmailStatus = value;
                base.RaisePropertyChanged(nameof(SendEmailStatus));
            }
        }

        /// <summary>
        /// 复制按钮
        /// </summary>
        bool _ShowCopyTips = false;

        public bool ShowCopyTips
        {
            get { return _ShowCopyTips; }
            set
            {
                _ShowCopyTips = value;
                base.RaisePropertyChanged(nameof(ShowCopyTips));
            }
        }

        /// <summary>
        /// The setter raises PropertyChanged on every set, even with an unchanged value, and
        /// callers toggle it and then set it true to make sure the view sees it become true.
        /// </summary>
        bool _IsSetSourceLastCaret = false;

        public bool IsSetSourceLastCaret
        {
            get { return _IsSetSourceLastCaret; }
            set
            {
                _IsSetSourceLastCaret = value;
                base.RaisePropertyChanged(nameof(IsSetSourceLastCaret));
            }
        }

        #region 文本双语
        LangModel _DoubleLang;

        /// <summary>
        /// Setting a layout also stores its Tag under "TextDoubleLang", which GetDoubleLangModels
        /// reads back on the next start to pick the checked entry.
        /// </summary>
        public LangModel DoubleLang
        {
            get { return _DoubleLang; }
            set
            {
                _DoubleLang = value;

                if (value != null)
                {
                    LocalClientService.SetDicStrsTableData("TextDoubleLang", value.Tag);
                }

                base.RaisePropertyChanged(nameof(DoubleLang));
            }
        }

        ObservableCollection<LangModel> _DoubleLangs;

        public ObservableCollection<LangModel> DoubleLangs
        {
            get { return _DoubleLangs; }
            set
            {
                _DoubleLangs = value;
                base.RaisePropertyChanged(nameof(DoubleLangs));
            }
        }
        #endregion

        ObservableCollection<FlagModel> _Langs;

        public ObservableCollection<FlagModel> Langs
        {
            get { return _Langs; }
            set
            {
                _Langs = value;

                base.RaisePropertyChanged(nameof(Langs));
            }
        }

        FlagModel _SourceLang;

        /// <summary>
        /// Keeps source and target distinct: picking the current target as source moves the old
        /// source into TargetLang. For example, with source en and target fr, setting SourceLang to
        /// fr makes TargetLang the en item. Langs.Single throws unless exactly one entry has the
        /// old code.
        /// </summary>
        public FlagModel SourceLang
        {
            get { return _SourceLang; }
            set
            {
                if (value == this.TargetLang)
                {
                    var code = _SourceLang.LangCode;
                    _SourceLang = value;
                    this.TargetLang = Langs.Single(x => x.LangCode == code);
                }
                else
                {
                    _SourceLang = value;
                }

                // Stores the chosen code under "SourceTextLangCode" so GetLangAndFlags can restore
                // it; a null value is not stored.
                void action()
                {
                    if (value != null)
                    {
                        LocalClientService.SetDicStrsTableData("SourceTextLangCode", value.LangCode);
                    }
                }

                action();

                base.RaisePropertyChanged(nameof(SourceLang));
            }
        }
        string _targettext;

        public string TargetText
        {
            get { return _targettext; }
            set
            {
                _targettext = value;
                base.RaisePropertyChanged(nameof(TargetText));
            }
        }

        string _sourcetext;

        public string SourceText
        {
            get { return _sourcetext; }
            set
            {
                _sourcetext = value;
                base.RaisePropertyChanged(nameof(SourceText));
            }
        }

        FlagModel _TargetLang;

        /// <summary>
        /// Mirror of SourceLang: choosing the current source as target moves the old target into
        /// SourceLang, then stores the new code under "TargetTextLangCode".
        /// </summary>
        public FlagModel TargetLang
        {
            get { return _TargetLang; }
            set
            {
                if (value == SourceLang)
                {
                    var code = _TargetLang.LangCode;
                    _TargetLang = value;
                    this.SourceLang = Langs.Single(x => x.LangCode == code);
                }
                else
                {
                    _TargetLang = value;
                }

                void action()
                {
                    if (value != null)
                    {
                        LocalClientService.SetDicStrsTableData("TargetTextLangCode", value.LangCode);
                    }
                }
                action();
                base.RaisePropertyChanged(nameof(TargetLang));

            }
        }

        /// <summary>
        /// Set true by TranslatebySourceLang after each translation and cleared after the text is
        /// inserted into the other window.
        /// </summary>
        bool _isActiveInsert = false;

        public bool IsActiveInsert
        {
            get { return _isActiveInsert; }
            set
            {
                _isActiveInsert = value;
                base.RaisePropertyChanged(nameof(IsActiveInsert));
            }
        }
        #endregion

        #region 命令

        /// <summary>
        /// 開始翻譯(弃用)
        /// </summary>
        public ICommand TranslateTextCommand { get; set; }

        public ICommand SendEmailCommand { get; set; }

        public ICommand ShareCommand { get; set; }

        public ICommand CopyTextCommand { get; set; }

        public ICommand SaveFileCommand { get; set; }

        public ICommand InsertTextToAppCommand { get; set; }

        public ICommand LangExChangeCommand { get; set; }


        #endregion

        #region 构造函数

        public TextTranslateViewViewModel()
        {

            // Pushes the current translation into the external target window; the command is
            // enabled only while TargetText is non-empty.
            InsertTextToAppCommand = new RelayCommand(() =>
            {
                Log.Info("InsertTextToAppCommand Start !");
                LocalHelper.InsertTargetWindowText(TargetText);
                Log.Info("InsertTextToAppCommand-> End !");
                IsActiveInsert = false;
            }, () => (!string.IsNullOrEmpty(TargetText)));

            // Writes the translation plus the localized "translated with" line to a file in the
            // TranslatePath folder, sends that file to EmailText through
            // ClientManager.ShareTranslateTextsAsync, and then builds a LocalEmailModel with the
            // lowercased user name, a millisecond timestamp and both language codes. The error
            // callback marks the status Failed.
            SendEmailCommand = new RelayCommand(async () =>
            {
                this.SendEmailStatus = SendEmailStatus.Sending;
                var filepath = await ConvertTargetToLocalText(TargetText + "\r\n" + LanguageManager.Lang.StringCode_TranslatedWith);
                var shareinfo = new { filepath, EmailText };
                Log.Info("ShareTranslate->" + shareinfo);

                await this.ExecuteRequestAsync(ClientManager.ShareTranslateTextsAsync(filepath, EmailText), "ShareTranslate", () =>
                 {
                     this.SendEmailStatus = SendEmailStatus.Failed;
                 }, true, true);
                Log.Info("ShareTranslate-> OK!");

                var item = new LocalEmailModel()
                {
                    UserName = CacheService.Current.User.UserName.ToLower(),
                    Email = this.EmailText,
                    Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                    FilePath = filepath,
                    SourceCode = SourceLang.LangCode,
                    TargetCode = TargetLang.LangCode,

                };
                await this.SaveLocalEmail(item);
                this.SendEmailStatus = SendEmailStatus.Successed;

            }, () => !string.IsNullOrEmpty(EmailText) && this.IsVaildEmail && !string.IsNullOrEmpty(TargetText));

            // Only opens the email step by setting the status to Ready; the actual sending is done
            // by SendEmailCommand.
            ShareCommand = new RelayCommand(() =>
            {
                this.SendEmailStatus = SendEmailStatus.Ready;

            }, () => !string.IsNullOrEmpty(TargetText));

            SaveFileCommand = new RelayCommand(() =>
            {
                this.SaveFileToLocal(TargetText);

            }, () => !string.IsNullOrEmpty(TargetText));

            // ShowCopyTips reflects whether SetClipText managed to place the text on the
            // clipboard, within at most two attempts.
            CopyTextCommand = new RelayCommand(() =>
            {
                ShowCopyTips = SetClipText(TargetText);
            }, () => !string.IsNullOrEmpty(TargetText));

            // Both codes are read before any assignment, because the SourceLang setter already
            // swaps the pair when given the current target. The second assignment then sets
            // TargetLang to the item it already holds, which stores and announces it again.
            LangExChangeCommand = new RelayCommand(() =>
            {
                var scode = SourceLang.LangCode;
                var tcode = TargetLang.LangCode;
                SourceLang = Langs.Single(X => X.LangCode == tcode);
                TargetLang = Langs.Single(X => X.LangCode == scode);
            });

            TranslateTextCommand = new RelayCommand(async () =>
            {


            });
        }
        #endregion


        /// <summary>
        /// Persisted as "True" or "False" under "EnabledScreenWord"; LoadedAction reads that value
        /// back with bool.Parse.
        /// </summary>
        bool _IsRegisterCtrlC = false;

        public bool IsRegisterCtrlC
        {
            get { return _IsRegisterCtrlC; }
            set
            {
                _IsRegisterCtrlC = value;
                LocalClientService.SetDicStrsTableData("EnabledScreenWord", value.ToString());
                base.RaisePropertyChanged(nameof(IsRegisterCtrlC));
            }
        }

        /// <summary>
        /// 是否激活窗口
        /// </summary>
        bool _isActiveMain = false;

        public bool IsActive
        {
            get { return _isActiveMain; }
            set
            {
                _isActiveMain = value;
                base.RaisePropertyChanged(nameof(IsActive));
            }
        }

        /// <summary>
        /// Handler for captured text, installed in LoadedAction; bound code calls it with the
        /// captured string.
        /// </summary>
        Action<string> _CtrlCAction = null;

        public Action<string> CtrlCAction
        {
            get { return _CtrlCAction; }
            set
            {
                this._CtrlCAction = value;
                base.RaisePropertyChanged(nameof(CtrlCAction));
            }
        }

        /// <summary>
        /// Guards LoadedAction so loading, the handler and the subscriptions are set up only on the
        /// first load, however often the view is loaded again.
        /// </summary>
        bool isinit = false;

        public override void LoadedAction()
        {
            // isinit is set right after Init is called, not after its await finishes, so a second
            // load while the language list is still loading also returns here.
            if (this.isinit)
            {
                return;
            }

            base.LoadedAction();
            this.Init();
            this.isinit = true;

            // An empty capture clears the translation and changes nothing else. Otherwise IsActive
            // is flipped so its value changes on every capture, and the new text goes to
            // SourceText, which the pipeline translates. The caret flag is toggled and then set
            // true, so at least one set moves it from false to true.
            CtrlCAction = (str) =>
            {
                if (string.IsNullOrEmpty(str))
                {
                    TargetText = null;
                    return;
                }
                IsActive = !IsActive;
                SourceText = str;
                IsSetSourceLastCaret = !IsSetSourceLastCaret;
                IsSetSourceLastCaret = true;
            };

            // A missing setting counts as enabled; any stored value other than a boolean string
            // makes bool.Parse throw here.
            var EnabledScreenWord = LocalClientService.GetDicStrsTableData("EnabledScreenWord");
            if (string.IsNullOrEmpty(EnabledScreenWord) || bool.Parse(EnabledScreenWord))
            {
                this.EnableCtrlC();
            }
            else
            {
                this.DiasbleCtrlC();
            }

            // ObservableSource holds the one subscription, so the pipeline is started at most once
            // for this instance.
            if (ObservableSource == null)
            {
                this.ObservableSourceText();
            }

        }

        void EnableCtrlC()
        {
            IsRegisterCtrlC = true;
        }

        /// <summary>
        /// 邮箱校验
        /// </summary>
        void CheckEmailInput()
        {
            // The setter raises PropertyChanged on each keystroke; only EmailText changes pass,
            // the value is taken after 0.5 s without further edits, and repeats are dropped.
            // Results are marshalled to the synchronization context captured when Init subscribes.
            Observable.FromEventPattern<PropertyChangedEventArgs>(this, "PropertyChanged")
                    .Where(a => a.EventArgs.PropertyName == nameof(this.EmailText))
                    .Select(_ => EmailText)
                    .Throttle(TimeSpan.FromSeconds(0.5))
                    .DistinctUntilChanged()
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(t =>
                    {
                        IsVaildEmail = Regex.IsMatch(t, @"^[a-zA-Z0-9_-]+@[a-zA-Z0-9_-]+(\.[a-zA-Z0-9_-]+)+$");
                        SendEmailStatus = SendEmailStatus.Ready;
                        //重載SendEmail的可執行狀態
                        CommandManager.InvalidateRequerySuggested();
                    });
        }

        void DiasbleCtrlC()
        {
            IsRegisterCtrlC = false;
        }

        IDisposable ObservableSource = null;

        /// <summary>
        /// 監聽 SourceText 的變化 
        /// </summary>
        void ObservableSourceText()
        {
            // Takes a snapshot of the source text, both languages, the layout and the target text
            // whenever one of the four watched properties changes. The snapshot is emitted only
            // after 0.5 s of quiet. Anonymous types compare by their property values, so
            // DistinctUntilChanged drops a snapshot identical to the previous one.
            ObservableSource = Observable.FromEventPattern<PropertyChangedEventArgs>(this, "PropertyChanged")
                           .Where(a => a.EventArgs.PropertyName == nameof(this.SourceText)
                                    || a.EventArgs.PropertyName == nameof(this.SourceLang)
                                    || a.EventArgs.PropertyName == nameof(this.TargetLang)
                                    || a.EventArgs.PropertyName == nameof(this.DoubleLang))
                           .Select(_ => new { SourceText = this.SourceText, SourceLang = this.SourceLang, TargetLang = this.TargetLang, DoubleLang = this.DoubleLang, TargetText = this.TargetText })
                           .Throttle(TimeSpan.FromSeconds(0.5))
                           .DistinctUntilChanged()
                           .ObserveOn(SynchronizationContext.Current)
                           .Subscribe(async t =>
                            {
                                // Each flag compares the snapshot with the values stored after the
                                // previous pass; for the language and layout objects this compares
                                // references.
                                var sourcetextchange = t.SourceText != TmpSourceText;
                                var sourcelangchange = t.SourceLang != TmpSourceLang;
                                var targetlangchange = t.TargetLang != TmpTargetLang;
                                var doublelangchange = t.DoubleLang != TmpDoubleLang;

                                // TmpSourceText is updated even when a request is in flight.
                                // TranslatebySourceLang checks it after its await and translates
                                // again if the text has moved on, so text typed during a request
                                // is not lost.
                                TmpSourceText = t.SourceText;

                                if (this.IsTranslating)
                                {
                                    return;
                                }

                                // A layout-only change needs no server call; the stored plain
                                // translation is laid out again.
                                if (doublelangchange && (!sourcetextchange && !sourcelangchange && !targetlangchange))
                                {
                                    this.JustChangeDoubleLangToTranslate();
                                }
                                else
                                {
                                    if (string.IsNullOrEmpty(t.SourceText))
                                    {
                                        TargetText = string.Empty;
                                    }

                                    if (!string.IsNullOrEmpty(t.SourceText) && SourceLang != null && TargetLang != null)
                                    {
                                        // Texts longer than 5000 characters are not sent; a
                                        // message is shown and the Tmp language and layout fields
                                        // keep their old values.
                                        if (t.SourceText.Length > 5000)
                                        {
                                            MessageBase.Info(LanguageManager.Lang.StringMsg_WordsToMuch, null);
                                            return;
                                        }

                                        Log.Info("TranslateText->" + t.SourceText);
                                        await this.TranslateText(t.SourceText);
                                        // TmpTargetText keeps the plain translation, because
                                        // TargetText is overwritten with the bilingual layout just
                                        // below and would otherwise stack source text on every
                                        // layout switch.
                                        TmpTargetText = TargetText;
                                    }
                                }

                                // Applies the chosen layout to the fresh translation, then records
                                // the languages and layout that this pass handled.
                                this.JustChangeDoubleLangToTranslate();
                                TmpSourceLang = t.SourceLang;
                                TmpTargetLang = t.TargetLang;
                                TmpDoubleLang = t.DoubleLang;
                            });
        }

        /// <summary>
        /// Rebuilds TargetText from SourceText and the stored plain translation. For example, with
        /// source "Hello" and translation "Hola", CrossParagraphAndSourceFirst gives "Hello", a
        /// newline, then "Hola", and CrossParagraphAndDestinationFirst gives the reverse. The
        /// SourceText case restores "Hola" alone. Nothing is done while either text is empty.
        /// </summary>
        private void JustChangeDoubleLangToTranslate()
        {
            if (!string.IsNullOrEmpty(SourceText)
                            && !string.IsNullOrEmpty(TargetText))
            {
                switch (DoubleLang.Tag.ToEnum<EBilingualType>())
                {
                    case EBilingualType.SourceText:
                        TargetText = TmpTargetText;
                        break;
                    case EBilingualType.CrossParagraphAndSourceFirst:
                        TargetText = SourceText + Environment.NewLine + TmpTargetText;
                        break;
                    case EBilingualType.CrossParagraphAndDestinationFirst:
                        TargetText = TmpTargetText + Environment.NewLine + SourceText;
                        break;
                }
            }
        }

        /// <summary>
        /// Values handled by the last pipeline pass; the pipeline compares new snapshots against
        /// them to tell which inputs changed.
        /// </summary>
        LangModel TmpDoubleLang;
        string TmpTargetText;
        string TmpSourceText;
        FlagModel TmpSourceLang;
        FlagModel TmpTargetLang;

        /// <summary>
        /// The server detects the text's language. When that code is in Langs and differs from
        /// SourceLang, SourceLang is switched to it, and through its setter it is swapped with
        /// TargetLang if they now match. In every branch the text is then translated with whatever
        /// SourceLang holds.
        /// </summary>
        private async Task TranslateText(string str)
        {
            var sourcelangfromserver = await ClientManager.Proxy.GetTranslateTextsLangAsync(str);

            // This check compares each lowercased code with the detected value as returned, while
            // the next line also lowercases the detected value.
            if (Langs.Any(X => X.LangCode.ToLower() == sourcelangfromserver.ToString()))
            {
                if (Langs.FirstOrDefault(X => X.LangCode.ToLower() == sourcelangfromserver.ToString().ToLower()) != null)
                {

                    if (sourcelangfromserver.ToString().ToLower() == SourceLang.LangCode.ToLower())
                    {
                        Console.WriteLine("Correct Translate!");
                        await this.TranslatebySourceLang();
                    }
                    else
                    {
                        SourceLang = Langs.FirstOrDefault(X => X.LangCode.ToLower() == sourcelangfromserver.ToString().ToLower());
                        Console.WriteLine("Detect correct Translate!");

                        await this.TranslatebySourceLang();

                    }
                }
                else
                {
                    Console.WriteLine("Detect error Translate!");

                    await this.TranslatebySourceLang();
                }
            }
            else
            {
                Console.WriteLine("Detect error Translate!");

                await this.TranslatebySourceLang();

            }
        }

        /// <summary>
        /// Always asks for EBilingualType.SourceText, so the server returns only the translation
        /// and layouts are applied locally. The text is captured before the await. If TmpSourceText
        /// changed during the request and is not empty, the method runs again with the current
        /// SourceText until the two agree.
        /// </summary>
        private async Task TranslatebySourceLang()
        {
            IsSetSourceLastCaret = true;
            var doubbletype = EBilingualType.SourceText;
            var source = SourceText;
            TargetText = await this.GetTranslateText(SourceText, SourceLang.LangCode.ToLower(), TargetLang.LangCode.ToLower(), doubbletype);

            IsActiveInsert = true;

            // Makes WPF re-query CanExecute so the copy, save, share and insert commands enable
            // now that TargetText is set.
            CommandManager.InvalidateRequerySuggested();

            if (TmpSourceText != source && !string.IsNullOrEmpty(TmpSourceText))
            {
                await TranslatebySourceLang();
            }
        }

        public override void InitAggs()
        {
            base.InitAggs();
        }

        /// <summary>
        /// Loads the language list first, because GetLangAndFlags and the UI-language handler both
        /// read Langs. After that it subscribes to UI-language updates, restores the saved choices
        /// and starts the email check.
        /// </summary>
        async void Init()
        {
            var flags = this.GetUserFlagsWithAll();

            var result = await flags;

            Langs = new ObservableCollection<FlagModel>(result);


            // On a UI-language change, the language and layout names are re-read from the new
            // strings, and the caret flag is toggled and set true so the view sees it become true
            // again.
            MessageReceiver.MessageReceive(this, "UpdateLangMenusMF", (arg) =>
            {
                Log.Info("UpdateLangMenusMF");
                this.UpdateUILang();

                IsSetSourceLastCaret = !IsSetSourceLastCaret;
                IsSetSourceLastCaret = true;
            });

            this.GetLangAndFlags();
            this.CheckEmailInput();

        }

        /// <summary>
        /// Names are looked up by reflection on LangUnit for the current LanguageManager.Lang;
        /// layout names are refreshed only when Langs has entries.
        /// </summary>
        void UpdateUILang()
        {
            if (Langs.Any())
            {
                Langs.ToList().ForEach(x =>
                {
                    x.Name = GetFlagNameWithLangCode(x.LangCode);
                });
                DoubleLangs.ToList().ForEach(x =>
                {
                    x.Name = typeof(LangUnit).GetProperties().FirstOrDefault(T => T.Name == "StringMenu_EBilingualType" + x.Tag).GetValue(LanguageManager.Lang).ToString();
                });
            }
        }
        /// <summary>
        /// Needs at least two languages so source and target can differ. The source is the stored
        /// code when it is still offered, otherwise the first entry. The target is the stored code
        /// unless it is missing, equal to the source or no longer offered, in which case the first
        /// other language is used. Both are then stored back.
        /// </summary>
        void GetLangAndFlags()
        {
            if (Langs != null && Langs.Any() && Langs.Count >= 2)
            {
                var sourcetextlangcode = LocalClientService.GetDicStrsTableData("SourceTextLangCode");
                var targettextlangcode = LocalClientService.GetDicStrsTableData("TargetTextLangCode");

                if (string.IsNullOrEmpty(sourcetextlangcode))
                {
                    SourceLang = Langs.First();
                }
                else
                {
                    if (Langs.Any(x => x.LangCode == sourcetextlangcode))
                    {
                        SourceLang = Langs.First(x => x.LangCode == sourcetextlangcode);
                    }
                    else
                    {
                        SourceLang = Langs.First();
                    }
                }

                if (string.IsNullOrEmpty(targettextlangcode) || targettextlangcode == SourceLang.LangCode)
                {
                    TargetLang = Langs.Where(x => x.LangCode != SourceLang.LangCode).First();
                }
                else
                {
                    if (Langs.Any(x => x.LangCode == targettextlangcode))
                    {
                        TargetLang = Langs.First(x => x.LangCode == targettextlangcode);
                    }
                    else
                    {
                        TargetLang = Langs.Where(x => x.LangCode != SourceLang.LangCode).First();
                    }
                }


                LocalClientService.SetDicStrsTableData("SourceTextLangCode", SourceLang.LangCode);
                LocalClientService.SetDicStrsTableData("TargetTextLangCode", TargetLang.LangCode);
            }

            DoubleLangs = new ObservableCollection<LangModel>(GetDoubleLangModels());

            // First throws when no model is checked, which happens when the stored
            // "TextDoubleLang" tag matches none of the three layout names.
            DoubleLang = DoubleLangs.First(X => X.IsChecked);
        }

        /// <summary>
        /// Turns each server language value into a FlagModel with its localized name; an empty list
        /// throws, which ends Init before Langs is set.
        /// </summary>
        public async Task<List<FlagModel>> GetUserFlagsWithAll()
        {
            var supportedCultures = await ClientManager.Proxy.GetUserLanguageTypeList(null);

            if (supportedCultures.Any())
            {
                return supportedCultures.Select(x => new FlagModel()
                {
                    LangCode = x.Value,
                    Name = GetFlagNameWithLangCode(x.Value)

                }).ToList();
            }
            else
            {
                throw new Exception("GetUserLanguageTypeList Error!");
            }

        }

        /// <summary>
        /// Reads the property named "StringFlags_" plus the upper-cased code from the current
        /// language strings; for example, code "en" reads StringFlags_EN. A code with no such
        /// property makes GetValue run on null and throw.
        /// </summary>
        public string GetFlagNameWithLangCode(string code)
        {
            return typeof(LangUnit).GetProperties().FirstOrDefault(T => T.Name == "StringFlags_" + code.ToUpper()).GetValue(LanguageManager.Lang).ToString();
        }

        /// <summary>
        /// Builds the three layout entries, named from the "StringMenu_EBilingualType" string for
        /// each tag. The entry matching the stored "TextDoubleLang" value is checked, and "None" is
        /// checked when nothing is stored.
        /// </summary>
        public List<LangModel> GetDoubleLangModels()
        {
            var alldoubbletype = new List<string>() { "None", "CrossParagraphAndSourceFirst", "CrossParagraphAndDestinationFirst" };
            var localdoublelang = LocalClientService.GetDicStrsTableData("TextDoubleLang");
            if (string.IsNullOrEmpty(localdoublelang))
            {
                localdoublelang = alldoubbletype.First();
            }
            return alldoubbletype.Select(X => new LangModel()
            {
                Name = typeof(LangUnit).GetProperties().FirstOrDefault(T => T.Name == "StringMenu_EBilingualType" + X).GetValue(LanguageManager.Lang).ToString(),
                Tag = X,
                IsChecked = X == localdoublelang
            }).ToList();
        }
        #region 功能函数

        /// <summary>
        /// IsTranslating is true for the duration of the request, which makes the pipeline skip new
        /// snapshots. The error callback clears it as well. The lowercase codes are turned into
        /// LanguageType values for the request.
        /// </summary>
        public async Task<string> GetTranslateText(string source, string sourceCode, string targetCode, EBilingualType EBilingualType)
        {
            this.IsTranslating = true;

            var reqinfo = new { IsRegisterCtrlC = this.IsRegisterCtrlC, source = source, sourceCode = sourceCode, targetCode = targetCode, EBilingualType = EBilingualType, Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss .fffff") };

            var starttime = DateTime.Now;
            Log.Info("TranslateTextsAsync-> Request:" + reqinfo);

            var req = new TranslateTextsParam()
            {
                SrcContent = reqinfo.source,
                EBilingualType = reqinfo.EBilingualType,
                SrcLanguageType = sourceCode.ToEnum<LanguageType>(),
                TgtLanguageType = targetCode.ToEnum<LanguageType>(),
            };

            var responsedto = await this.ExecuteRequestHandleAsync(ClientManager.Proxy.TranslateTextsAsync(req), "TranslateTextsAsync",
                   (ex) =>
                   {
                       this.IsTranslating = false;

                   }, true);

            Log.Info("TranslateTextsAsync -> OK! Cost time ：" + (DateTime.Now - starttime));

            this.IsTranslating = false;

            return responsedto;

        }

        /// <summary>
        /// Offers a .txt save dialog with a default name built from the two language display names,
        /// such as the source name, an underscore and the target name. After a confirmed save, the
        /// file is opened through LocalClientService.
        /// </summary>
        private void SaveFileToLocal(string text)
        {
            System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();

            sfd.Filter = "txt file(*.txt)|*.txt";
            sfd.RestoreDirectory = true;
            sfd.FileName = SourceLang.Name + "_" + TargetLang.Name + ".txt";

            if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                File.WriteAllText(sfd.FileName, text);
                LocalClientService.OpenTransletedFile(sfd.FileName, true);
            }
        }

        /// <summary>
        /// If the first clipboard write throws, pending window messages are processed and the write
        /// is tried once more; the method returns false only when both attempts fail.
        /// </summary>
        public bool SetClipText(string txt)
        {
            try
            {
                System.Windows.Forms.Clipboard.SetDataObject(txt);
                return true;
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                System.Windows.Forms.Application.DoEvents();
                try
                {
                    System.Windows.Forms.Clipboard.SetDataObject(txt);
                    Log.Info("Clipboard->Set Text Again!");
                    return true;
                }
                catch (Exception ex1)
                {
                    Log.Error(ex1.Message, ex1);
                    Log.Info("Clipboard->Set Text Failed!");
                    return false;
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool task. It writes into the folder stored as "TranslatePath",
        /// creating it if needed, and names the file from both language names plus a
        /// second-resolution timestamp in parentheses. It returns the full path for the email
        /// request.
        /// </summary>
        private async Task<string> ConvertTargetToLocalText(string text)
        {
            return await Task.Run(() =>
            {
                Thread.Sleep(10000);

                var outpath = LocalClientService.GetDicStrsTableData("TranslatePath");

                if (!Directory.Exists(outpath))
                {
                    Directory.CreateDirectory(outpath);
                }

                var filename = SourceLang.Name + "_" + TargetLang.Name + "(" + DateTime.Now.ToString("yyyy-MM-dd-HH.mm.ss") + ").txt";
                filename = Path.Combine(outpath, filename);

                Log.Info("ConvertTargetToLocalText->" + filename);

                File.WriteAllText(filename, text);

                Log.Info("ConvertTargetToLocalText-> OK!");

                return filename;

            });


        }

        public async Task SaveLocalEmail(LocalEmailModel email)
        {

        }
        #endregion 功能函数
    }
}
