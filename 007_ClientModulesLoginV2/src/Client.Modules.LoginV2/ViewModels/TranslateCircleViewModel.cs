/*
 * Runs one file translation, or one step of a batch, and keeps the progress screen's bound
 * properties in step with it. HandleTransAction builds a TranslateParam from its arguments and the
 * cached settings in StaticService.CacheService.Current, then awaits
 * ClientManager.MergeTranslateFileAsync with three callbacks that push progress, split count and
 * finished split parts into properties and MessageBase notifications. The outcome is routed to
 * TransComplete, HandleTransFailed or HandleBatchTransEndFailed, which reset the shared cache
 * flags, the batch state and the static CurrentPercent. Cancellation and network loss arrive as
 * messages subscribed in InitAggs, which cancel the two token sources that HandleTransAction
 * recreates on every run. In batch mode each call handles the file at BatchIndex and then notifies
 * "HandleBatchTranslate" so the next file can be started.
 */
using Client.Basic;
using Core.ClientService.Client;
using Core.Model;
using System.Collections.Generic;
using System.IO;
using Client.Common;
using Client.Common.ViewModel;
using Client.Common.Base;
using Client.Controls.Base;
using Client.EntityModels.Enums;
using Client.EntityModels.Login;
using Client.MapModels;
using Client.Service.WcfService;
using System.Linq;
using System.Reflection;
using System.Threading;
using NetRpc;
using Client.Service.StaticService;
using Lib.Log;
using Client.Common.Transition;
using System.Threading.Tasks;
using System;
using System.Windows.Documents;
using StaticService = Client.Service.StaticService;
using TranslateMode = Core.Model.TranslateMode;
namespace Client.Modules.LoginV2.ViewModels
{
    public class TranslateCircleViewModel : ViewModelBase
    {
        /// <summary>
        /// Static, so every instance shares it: it holds the last reported percent as text so
        /// LoadedAction can redraw the circle when the view is loaded again mid-translation.
        /// TransComplete, HandleTransFailed and HandleBatchTransEndFailed put it back to "0".
        /// </summary>
        private static string CurrentPercent = "0";
        private UIModel _PercentUIModel;

        /// <summary>
        /// Replaced by a new UILogedMenuModel through ToMenuCommand or ToMenuFileCommand whenever a
        /// translation ends, which is how this view model moves the screen away from the progress
        /// circle.
        /// </summary>
        private UIModel _UIModel;

        private RelayCommand _ToMenuCommand;

        private bool _IsStartTrans;

        private bool _isCanceling;

        private int _SplitCount;

        private bool _ShowSplitMessage;

        private string _SplitMessage;

        private int _currentSplitIndex;
        private bool isFILPLeft;
        private bool isFILPUp;
        private bool isFILPRight;
        private bool isFILPDown;
        private RotateDirection _RotateDirection;
        private bool _isMin;

        private bool _isHasFile;

        private double _SplitChildPercent;

        public bool IsDoubleLang = false;

        public bool IsBeforePagrah = false;

        private string SourcePath;

        private string TargetPath;
        /// <summary>
        /// Filled by the caller before a batch run; BatchIndex is the zero-based position of the
        /// file being translated. IsBatchEnd is true only for the last one: with 3 files it holds
        /// when BatchIndex is 2, since 3 == 2 + 1, and it is false while BatchFiles is null.
        /// </summary>
        public string[] BatchFiles { get; set; }
        public int BatchIndex { get; set; }

        /// <summary>
        /// Collects the source paths of batch files that failed. HandleTransAction adds to it
        /// without a null check, so a batch caller must assign a list first; the reset methods set
        /// it back to null.
        /// </summary>
        public List<string> FailedBatchFiles { get; set; }
        /// <summary>
        /// Set anew by each HandleTransAction call and handed to both the first and the retry call
        /// of MergeTranslateFileAsync; HandleTransFailed and HandleBatchTransEndFailed set it to
        /// null.
        /// </summary>
        private Func<StepInfo<CS_MergeTranslateStep>, Task> TranslateProgress;
        public bool IsBatchEnd => BatchFiles != null && BatchFiles.Length == BatchIndex + 1;

        /// <summary>
        /// Copied from the HandleTransAction arguments at the start of each run.
        /// </summary>
        public LanguageType SourceLang;

        public LanguageType TargetLang;




        /// <summary>
        /// Keeps the local record of each translation: RecordLocalEvent opens an entry at the
        /// start, and SuccessedLocalEvent or CancelOrFailedLocalEvent close it.
        /// </summary>
        public LocalClientService LocalClientService { get; set; }


        public UIModel PercentUIModel
        {
            get
            {
                return this._PercentUIModel;
            }
            set
            {
                this._PercentUIModel = value;
                base.RaisePropertyChanged("PercentUIModel");
            }
        }

        public UIModel UIModel
        {
            get
            {
                return this._UIModel;
            }
            set
            {
                this._UIModel = value;
                base.RaisePropertyChanged("UIModel");
            }
        }
        public RelayCommand ToMenuCommand
        {
            get
            {
                return this._ToMenuCommand;
            }
            set
            {
                this._ToMenuCommand = value;
                base.RaisePropertyChanged("ToMenuCommand");
            }
        }
        public RelayCommand ToMenuFileCommand { get; set; }
        public bool IsStartTrans
        {
            get
            {
                return this._IsStartTrans;
            }
            set
            {
                this._IsStartTrans = value;
                base.RaisePropertyChanged("IsStartTrans");
            }
        }

        public bool IsCanceling
        {
            get
            {
                return this._isCanceling;
            }
            set
            {
                this._isCanceling = value;
                base.RaisePropertyChanged("IsCanceling");
            }
        }

        /// <summary>
        /// Set by the "NetDisConnected" message and cleared by LoadedAction. After the translate
        /// call returns it is checked before any other outcome, so a lost connection is reported as
        /// a communication error even if a path came back.
        /// </summary>
        private bool IsNetDisconnected { get; set; }





        /// <summary>
        /// Number of parts the file was split into, as reported by the split callback. It is set to
        /// 0 whenever a progress step is not the Translate step, and only a value above 1 enables
        /// SplitChildPercent and the "ShowSplitTranslated" notification.
        /// </summary>
        public int SplitCount
        {
            get
            {
                return this._SplitCount;
            }
            set
            {
                this._SplitCount = value;
                base.RaisePropertyChanged("SplitCount");
            }
        }

        public bool ShowSplitMessage
        {
            get
            {
                return this._ShowSplitMessage;
            }
            set
            {
                this._ShowSplitMessage = value;
                base.RaisePropertyChanged("ShowSplitMessage");
            }
        }

        public string SplitMessage
        {
            get
            {
                return this._SplitMessage;
            }
            set
            {
                this._SplitMessage = value;
                base.RaisePropertyChanged("SplitMessage");
            }
        }

        /// <summary>
        /// One-based number of the split part in progress: HandleTransAction sets it to 1, and the
        /// progress callback sets it to the step's zero-based Index plus 1.
        /// </summary>
        public int CurrentSplitIndex
        {
            get
            {
                return this._currentSplitIndex;
            }
            set
            {
                this._currentSplitIndex = value;
                base.RaisePropertyChanged("CurrentSplitIndex");
            }
        }

        public bool IsFilpLeft
        {
            get
            {
                return this.isFILPLeft;
            }
            set
            {
                this.isFILPLeft = value;
                base.RaisePropertyChanged("IsFilpLeft");
            }
        }

        public bool IsFilpUp
        {
            get
            {
                return this.isFILPUp;
            }
            set
            {
                this.isFILPUp = value;
                base.RaisePropertyChanged("IsFilpUp");
            }
        }

        public bool IsFilpRight
        {
            get
            {
                return this.isFILPRight;
            }
            set
            {
                this.isFILPRight = value;
                base.RaisePropertyChanged("IsFilpRight");
            }
        }

        public bool IsFilPDown
        {
            get
            {
                return this.isFILPDown;
            }
            set
            {
                this.isFILPDown = value;
                base.RaisePropertyChanged("IsFilPDown");
            }
        }

        /// <summary>
        /// Given a new random value on every progress report, so the circle's rotation changes with
        /// each step.
        /// </summary>
        public RotateDirection RotateDirection
        {
            get
            {
                return this._RotateDirection;
            }
            set
            {
                this._RotateDirection = value;
                base.RaisePropertyChanged("RotateDirection");
            }
        }

        public bool IsMin
        {
            get
            {
                return this._isMin;
            }
            set
            {
                this._isMin = value;
                base.RaisePropertyChanged("IsMin");
            }
        }

        public bool IsHasFile
        {
            get
            {
                return this._isHasFile;
            }
            set
            {
                this._isHasFile = value;
                base.RaisePropertyChanged("IsHasFile");
            }
        }

        /// <summary>
        /// Percent of the current split part, copied from the nested progress step only while
        /// SplitCount is above 1.
        /// </summary>
        public double SplitChildPercent
        {
            get
            {
                return this._SplitChildPercent;
            }
            set
            {
                this._SplitChildPercent = value;
                base.RaisePropertyChanged("SplitChildPercent");
            }
        }
        public RelayCommand TTCommand { get; set; }
        /// <summary>
        /// Two sources: the first cancels the first translate call and the second cancels the retry
        /// after a wrong-source-language fault. Both are cancelled together by the cancel and
        /// disconnect messages, and HandleTransAction replaces both at the start of each run,
        /// because a CancellationTokenSource stays cancelled once cancelled.
        /// </summary>
        private CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
        private CancellationTokenSource cancelTokenSourceAgain = new CancellationTokenSource();
        /// <summary>
        /// Sets up the commands that leave the progress screen. ToMenuFileCommand takes the
        /// result's file type as its parameter; a parameter that is not a TransFileType gives a
        /// null FileType. Both commands clear IsStartTrans before swapping UIModel.
        /// </summary>
        public TranslateCircleViewModel()
        {
            this.LocalClientService = new LocalClientService();
            this.ToMenuFileCommand = new RelayCommand((obj) =>
            {
                this.IsStartTrans = false;
                this.IsHasFile = true;
                this.UIModel = new UILogedMenuModel() { FileType = obj as TransFileType? };
            });
            this.ToMenuCommand = new RelayCommand(() =>
            {
                this.IsStartTrans = false;
                this.UIModel = new UILogedMenuModel();
            });
            this.PercentUIModel = new UIPercentModel
            {
                Percent = "0"
            };
            this.TTCommand = new RelayCommand(() =>
            {
            });
        }

        /// <summary>
        /// Random.Next(0, 4) gives 0 to 3, and Enum.Parse turns that numeric string into the
        /// RotateDirection with that underlying value. A new Random is created on each call.
        /// </summary>
        private RotateDirection RandomDirection()
        {
            var random = new Random();
            return (RotateDirection)Enum.Parse(typeof(RotateDirection), random.Next(0, 4).ToString());
        }

        /// <summary>
        /// Marks the translation as started, clears the disconnect flag from an earlier run and
        /// rebuilds the percent model from the static CurrentPercent, so a reloaded view shows the
        /// last percent instead of 0.
        /// </summary>
        public override void LoadedAction()
        {
            base.LoadedAction();
            this.IsStartTrans = true;
            this.IsNetDisconnected = false;
            this.PercentUIModel = new UIPercentModel { Percent = CurrentPercent };
        }

        public override void UnLoadedAction()
        {
            base.UnLoadedAction();
            this.IsStartTrans = false;
        }




        /// <summary>
        /// Maps the cached user mode to the service's mode: Normal gives Fast, Exact gives
        /// Professional, OCR gives Ocr, and any other value falls back to Fast.
        /// </summary>
        private TranslateMode GetTranslateMode()
        {
            switch (StaticService.CacheService.Current.TranslateMode)
            {
                case StaticService.TranslateMode.Normal:
                    return TranslateMode.Fast;

                case StaticService.TranslateMode.Exact:
                    return TranslateMode.Professional;

                case StaticService.TranslateMode.OCR:
                    return TranslateMode.Ocr;

                default:
                    return TranslateMode.Fast;
            }
        }

        /// <summary>
        /// Seven cached values are mapped by name. Any other value is cast straight to
        /// EBilingualType, so it becomes the member with the same underlying number.
        /// </summary>
        private EBilingualType GetEBilingualType()
        {
            switch (StaticService.CacheService.Current.DoubleLangEnum)
            {
                case DoubleLangEnum.SRCLang:
                    return EBilingualType.TransRestore;
                case DoubleLangEnum.TARLang:
                    return EBilingualType.PageByPage;
                case DoubleLangEnum.TLTA:
                    return EBilingualType.BeforeAfter;
                case DoubleLangEnum.TLST:
                    return EBilingualType.RightLeft;
                case DoubleLangEnum.TARSRC:
                    return EBilingualType.NextLine;
                case DoubleLangEnum.TARTAT:
                    return EBilingualType.NonNextLine;
                case DoubleLangEnum.TSTARS:
                    return EBilingualType.StrikethroughOriginal;
                default:
                    return (EBilingualType)StaticService.CacheService.Current.DoubleLangEnum;
            }
        }

        /// <summary>
        /// Translates sourcePath into _targetPath and handles every outcome. A single file ends in
        /// TransComplete or HandleTransFailed. In a batch (isBatch true) the call settles the file
        /// at BatchIndex, then either moves to the next file or ends the batch. Language detection
        /// is asked for only when not in batch mode, and a wrong-source-language fault leads to a
        /// second call that has detection turned off.
        /// </summary>
        public async Task HandleTransAction(string sourcePath, string _targetPath,
            LanguageType sourceLang, LanguageType targetLang, bool isBatch = false)
        {
            Lib.Log.Log.Info($"HandleTransAction !->Start！");
            SourceLang = sourceLang;
            TargetLang = targetLang;
            // New sources each run, so a cancel left over from an earlier run cannot stop this one
            // at once.
            cancelTokenSource = new CancellationTokenSource();
            cancelTokenSourceAgain = new CancellationTokenSource();
            // Stays true until TransComplete, HandleTransFailed or HandleBatchTransEndFailed
            // clears it.
            StaticService.CacheService.Current.IsTranslating = true;
            CurrentSplitIndex = 1;
            this.SourcePath = sourcePath;
            TargetPath = _targetPath;
            // Set when the first call ends in a wrong-source-language fault or a timeout. While it
            // is true, the single-file success path after the try never calls TransComplete; after
            // a language fault the retry code completes on its own.
            bool isRetryIfSourceLangWorng = false;
            MessageBase.NotifyObject("UpdateTranslateStatus", true);
            Lib.Log.Log.Info($"HandleTransAction !->RecordLocalEvent Start！");
            // The returned record is captured by the progress callback and sent with every percent
            // update under "UpdateLocalTranslatePercent".
            LocalEventModel localdata = LocalClientService.RecordLocalEvent("Translate", sourcePath);
            Lib.Log.Log.Info($"HandleTransAction !->RecordLocalEvent End！");
            // Called for each progress step the service reports. It turns the circle, tracks which
            // split part is running, rounds the overall percent and broadcasts it.
            this.TranslateProgress = (e) =>
            {
                Lib.Log.Log.Info($"ClientManager_Progress->{e}");
                this.RotateDirection = RandomDirection();
                this.IsMin = true;
                // For the Translate step the nested child is read as a CS_TranslateStep to get the
                // part index; its own child's Percent is the progress within that part.
                if (e.Child != null && e.Child.Name == CS_MergeTranslateStep.Translate)
                {
                    var child = ((StepInfo)e.Child).Child.To<CS_TranslateStep>();
                    this.CurrentSplitIndex = child.Index + 1;
                    var subName = child.Child.Name;
                    if (this.SplitCount > 1)
                    {
                        this.SplitChildPercent = ((StepInfo)e.Child).Child.Percent;
                    }
                }
                else if (e.Child?.Name != CS_MergeTranslateStep.Translate)
                {
                    this.SplitCount = 0;
                }
                // NaN is shown as "0"; otherwise "F0" rounds to a whole number, so 42.6 becomes
                // "43".
                var percent = double.IsNaN(e.Percent)
                               ? "0"
                               : e.Percent.ToString("F0");
                this.PercentUIModel = new UIPercentModel { Percent = percent };
                CurrentPercent = percent;
                MessageBase.NotifyObject("UpdateTranslatePercent", CurrentPercent.ToString());
                Lib.Log.Log.Info($"ClientManager_Progress!->{percent}");
                var local = (localdata, percent);
                MessageBase.NotifyObject("UpdateLocalTranslatePercent", local);
                return Task.CompletedTask;
            };
            var dir = _targetPath;
            Lib.Log.Log.Info($"ClientManager_Progress!->Start！");
            string targetPath = null;
            // Receives the number of parts. The "file too large" message is shown only when the
            // user set no split size (SplitPages is null) and the count is above 1: for example,
            // null and 3 show it, while SplitPages = 20 and 3 hide it.
            Func<int, Task> splitCount = (dob) =>
            {
                this.SplitCount = dob;
                Lib.Log.Log.Info($"splitCount->{SplitCount}");
                if (!StaticService.CacheService.Current.SplitPages.HasValue && this.SplitCount > 1)
                {
                    Lib.Log.Log.Info($"ShowAutoSplitMessage->{SplitCount}");
                    this.ShowAutoSplitMessage();
                }
                else
                {
                    this.ShowSplitMessage = false;
                    this.SplitMessage = null;
                }
                return Task.CompletedTask;
            };
            // Forwards the path of each finished part, but only when the file really was split
            // into more than one part.
            Func<string, Task> splitFileTranslated = (str) =>
            {
                if (this.SplitCount > 1)
                {
                    MessageBase.NotifyObject("ShowSplitTranslated", str);
                }
                return Task.CompletedTask;
            };
            bool isTransFailed = false;
            // An anonymous object is built first so its generated ToString, which lists each
            // property and its value, can be logged. In batch mode the PDF/image output type is
            // NotConfiged and splitPages is null, whatever the user chose. RunMode prefers
            // AdminDebug, then Debug, then Normal.
            var Request = new
            {
                messageId = Guid.NewGuid(),
                isDetectSrcLanguage = !isBatch,
                srcFullPath = sourcePath,
                tgtDir = dir,
                tgtFileTypeForPdfOrImage = StaticService.CacheService.Current.IsBatchTranslate ?
                        TgtFileTypeForPdfOrImage.NotConfiged : StaticService.CacheService.Current.TranslateSelectFileType,
                srcLanguageType = sourceLang,
                tgtLanguageType = targetLang,

                translateDoubleLanguage = this.IsDoubleLang,
                isSrcTranslatedFile = this.IsBeforePagrah,
                isDebugMode = StaticService.CacheService.Current.IsDebug,
                translateMode = this.GetTranslateMode(),
                splitPages = !StaticService.CacheService.Current.IsBatchTranslate
                  ? StaticService.CacheService.Current.SplitPages : (int?)null,
                token = this.cancelTokenSource.Token,
                RunMode = StaticService.CacheService.Current.IsAdminDebug ? RunMode.AdminDebug :
                          StaticService.CacheService.Current.IsDebug ? RunMode.Debug : RunMode.Normal,
                BilingualType = this.GetEBilingualType()
            };
            this.LogRequest("MergeTranslateFileAsync", Request.ToString());
            // The values actually sent to the service are copied from the logged object;
            // EngineType and PreviousPages are always sent as null.
            var request = new TranslateParam
            {
                MessageId = Request.messageId,
                IsDetectSrcLanguage = Request.isDetectSrcLanguage,
                SrcFullPath = Request.srcFullPath,
                TgtDir = Request.tgtDir,
                TgtFileTypeForPdfOrImage = Request.tgtFileTypeForPdfOrImage,
                SrcLanguageType = Request.srcLanguageType,
                TgtLanguageType = Request.tgtLanguageType,
                BilingualType = Request.BilingualType,
                EngineType = null,
                RunMode = Request.RunMode,
                TranslateMode = Request.translateMode,
                SplitPages = Request.splitPages,
                PreviousPages = null
            };
            try
            {
                targetPath = await ClientManager.MergeTranslateFileAsync(request, this.TranslateProgress, splitCount, splitFileTranslated, Request.token);
            }
            catch (Exception e)
            {
                // A fault whose detail is SourceLanguageIsWrongException carries the language the
                // service detected; every other exception goes to the else branch below.
                var exception = e as NetRpc.FaultException<SourceLanguageIsWrongException>;
                if (exception != null)
                {

                    isRetryIfSourceLangWorng = true;
                    bool isok=false;
                    Lib.Log.Log.Info($"exception.Detail.DetectedLanguageType.ToString()->{exception.Detail.DetectedLanguageType.ToString()}");
                    // Finds the cached flag whose LangCode matches the detected enum's name. If
                    // one is found, its Name is replaced by reading, through reflection, the
                    // LangUnit property "StringFlags_" plus the upper-cased code from
                    // LanguageManager.Lang, so the prompt can show the localized name.
                    var DetectedLang =
                        StaticService.CacheService.Current.AllFlags.FirstOrDefault(t =>
                        t.LangCode == exception.Detail.DetectedLanguageType.ToString());
                    this.LogResult("MergeTranslateFileAsync", $"检测到的语言为：{DetectedLang?.LangCode}");
                    if (DetectedLang != null)
                    DetectedLang.Name = typeof(LangUnit).GetProperties()
                        .FirstOrDefault(T => T.Name == "StringFlags_" + DetectedLang.LangCode.ToUpper())
                        .GetValue(LanguageManager.Lang).ToString();
                    // Runs when the user accepts the confirm prompt. It sets isok first, so the
                    // prompt's other callback does nothing once the user has accepted. It then
                    // retries and finishes through TransComplete only when a path comes back.
                    async void transOk()
                    {
                        isok= true;
                        Console.WriteLine($"再次翻译 MergeTranslateFileAsync", $"语言;");
                        this.LogRequest("再次翻译 MergeTranslateFileAsync", $"语言：{DetectedLang?.LangCode}");
                        Console.WriteLine($"   TransAgain2");
                        targetPath = await TranslateAgain(isBatch);

                        if (!string.IsNullOrEmpty(targetPath))
                        {
                            this.TransComplete(targetPath, Request.srcFullPath);
                        }
                    }

                    // Builds the same request as the first call, except for a new messageId,
                    // isDetectSrcLanguage false and the token from cancelTokenSourceAgain. It
                    // sends the same sourceLang and targetLang. The error handler clears
                    // istransok, so the method returns null after any handled failure. The handler
                    // only logs in batch mode. Outside batch mode it reports a timeout or a cancel
                    // with a message and rethrows any other error.
                    async Task<string> TranslateAgain(bool _isBatch)
                    {
                        bool istransok = true;
                        var againRequest = new
                        {
                            messageId = Guid.NewGuid(),
                            isDetectSrcLanguage = false,
                            srcFullPath = sourcePath,
                            tgtDir = dir,
                            tgtFileTypeForPdfOrImage = StaticService.CacheService.Current.IsBatchTranslate ?
                                    TgtFileTypeForPdfOrImage.NotConfiged : StaticService.CacheService.Current.TranslateSelectFileType,
                            srcLanguageType = sourceLang,
                            tgtLanguageType = targetLang,
                            translateDoubleLanguage = this.IsDoubleLang,
                            isSrcTranslatedFile = this.IsBeforePagrah,
                            isDebugMode = StaticService.CacheService.Current.IsDebug,
                            translateMode = this.GetTranslateMode(),
                            splitPages = !StaticService.CacheService.Current.IsBatchTranslate
                              ? StaticService.CacheService.Current.SplitPages : (int?)null,
                            token = this.cancelTokenSourceAgain.Token,
                            RunMode = StaticService.CacheService.Current.IsAdminDebug ? RunMode.AdminDebug :
                                      StaticService.CacheService.Current.IsDebug ? RunMode.Debug : RunMode.Normal,
                            BilingualType = this.GetEBilingualType()
                        };
                        this.LogRequest("MergeTranslateFileAsync Again", againRequest.ToString());
                        var againParam = new TranslateParam
                        {
                            MessageId = againRequest.messageId,
                            IsDetectSrcLanguage = againRequest.isDetectSrcLanguage,
                            SrcFullPath = againRequest.srcFullPath,
                            TgtDir = againRequest.tgtDir,
                            TgtFileTypeForPdfOrImage = againRequest.tgtFileTypeForPdfOrImage,
                            SrcLanguageType = againRequest.srcLanguageType,
                            TgtLanguageType = againRequest.tgtLanguageType,
                            BilingualType = againRequest.BilingualType,
                            EngineType = null,
                            RunMode = againRequest.RunMode,
                            TranslateMode = againRequest.translateMode,
                            SplitPages = againRequest.splitPages,
                            PreviousPages = null
                        };
                        // Also writes the captured targetPath, which the code after the try reads
                        // once this retry has been awaited in the batch branch.
                        targetPath = await AsyncExtessions.ExecuteRequestHandleAsync(this,
                            ClientManager.MergeTranslateFileAsync(againParam, this.TranslateProgress, splitCount, splitFileTranslated, againRequest.token),
                            "MergeTranslateFileAsync", (ex) =>
                            {
                                istransok = false;
                                if (_isBatch)
                                {
                                    LogException($"MergeTranslateFileAsync,{ex.Message}", ex);
                                    return;
                                }
                                if (ex is TimeoutException)
                                {
                                    LogException($"MergeTranslateFileAsync,{ex.Message}", ex);
                                    this.HandleTransFailed(ex);
                                    MessageBase.Info(LanguageManager.Lang.StringError_TranslateTimeOut);
                                    return;
                                }
                                if (ex is OperationCanceledException || ex is TaskCanceledException)
                                {
                                    LogException($"MergeTranslateFileAsync,{ex.Message}", ex);
                                    this.HandleTransFailed();
                                    MessageBase.Info(LanguageManager.Lang.StringMsg_CancelTranslateSuccessed);
                                    return;
                                }
                                LogException($"MergeTranslateFileAsync,{ex.Message}", ex);
                                this.HandleTransFailed(ex);
                                AsyncExtessions.ThrowOriginal(ex);
                            }, false, false, null);
                        return istransok ? targetPath : null;
                    }
                    // In batch mode the retry runs at once with no prompt; on success BatchIndex
                    // is advanced and the next file is requested.
                    if (isBatch)
                    {
                        Console.WriteLine($"   TransAgain2");
                        var result = await TranslateAgain(isBatch);
                        targetPath = result;
                        if (!string.IsNullOrEmpty(targetPath))
                        {
                            this.BatchIndex++;
                            MessageBase.Notify("HandleBatchTranslate", "");
                            MessageBase.NotifyObject("ScrollToBatch", this.BatchIndex);

                        }
                    }
                    else
                    {
                        // Confirm is not awaited, so control reaches the checks after the try at
                        // once. There, isRetryIfSourceLangWorng keeps the single-file path from
                        // completing, and completion is left to transOk. If the prompt is
                        // dismissed without accepting, the run is closed as cancelled (no
                        // exception).
                        MessageBase.Confirm(string.Format(LanguageManager.Lang.StringMsg_CheckTranslateLangResult, DetectedLang?.Name ?? exception.Detail.DetectedLanguageType.ToString()), transOk, () =>
                        {
                            if (!isok)
                            {
                                LogException($"MergeTranslateFileAsync User Cancel Opreation{e.Message}", e);
                                this.HandleTransFailed();
                            }
                        }, true);
                    }

                }
                else
                {
                    // Timeout: a single file is failed and the user is told. In a batch the path
                    // is added to FailedBatchFiles and the local event is closed; e is non-null
                    // here, so it is recorded as "Failed".
                    if (e is TimeoutException)
                    {
                        this.LogResult("MergeTranslateFileAsync", $"Failed ：{DateTime.Now.ToString("HH:mm:ss fff ->")}{e.Message}");
                        isRetryIfSourceLangWorng = true;
                        LogException($"MergeTranslateFileAsync,{e.Message}", e);
                        if (!isBatch)
                        {
                            this.HandleTransFailed(e);
                            MessageBase.Info(LanguageManager.Lang.StringError_TranslateTimeOut);
                        }
                        else
                        {
                            this.FailedBatchFiles.Add(sourcePath);
                            LocalClientService.CancelOrFailedLocalEvent(e != null ? "Failed" : "Canceled", "Translate", e);
                        }
                    }
                    else if (e is OperationCanceledException || e is TaskCanceledException)
                    {
                        LogException($"MergeTranslateFileAsync,{e.Message}", e);

                        if (!isBatch)
                        {
                            this.HandleTransFailed();
                            MessageBase.Info(LanguageManager.Lang.StringMsg_CancelTranslateSuccessed);

                        }
                        else
                        {
                            var failedCount = this.FailedBatchFiles.Count;
                            var remainCount = this.BatchFiles.Length - this.BatchIndex;
                            var successCount = this.BatchFiles.Length - failedCount - remainCount;
                            this.HandleTransFailed();
                            MessageBase.Info(string.Format(LanguageManager.Lang.StringCode_Successed, successCount, failedCount, remainCount));
                        }
                    }
                    else
                    {
                        // Any other error sets isTransFailed. A single file is failed and the
                        // error rethrown. In a batch the file is logged and recorded as failed,
                        // and the batch goes on, unless the fault says the session no longer
                        // exists: that fails the run and rethrows.
                        isTransFailed = true;
                        if (!isBatch)
                        {
                            this.HandleTransFailed(e);
                            AsyncExtessions.ThrowOriginal(e);

                        }
                        else
                        {
                            LogException($"MergeTranslateFileAsync,{e.Message}", e);
                            LocalClientService.CancelOrFailedLocalEvent(e != null ? "Failed" : "Canceled", "Translate", e);
                            this.FailedBatchFiles.Add(sourcePath);

                            if (e is NetRpc.FaultException<SessionDoNotExistException>)
                            {
                                this.HandleTransFailed(e);
                                AsyncExtessions.ThrowOriginal(e);
                            }

                        }
                    }
                }

            }
            Console.WriteLine($"   TransComplete(targetPath, request.srcFullPath);");
            // Checked first, so a disconnect overrides every other outcome of this run.
            if (this.IsNetDisconnected)
            {
                this.HandleTransFailed(new Exception("Server Disconnected!"));
                MessageBase.Info(LanguageManager.Lang.StringError_CommunicationException);
            }
            else if (isRetryIfSourceLangWorng == false && !this.cancelTokenSource.Token.IsCancellationRequested
                && !isTransFailed && !isBatch)
            {
                this.TransComplete(targetPath, Request.srcFullPath);
            }
            else if (isBatch)
            {
                // Not the last file: its row is marked Successed or Failed by whether a path came
                // back, the index moves on, and "HandleBatchTranslate" asks for the next file.
                if (!this.IsBatchEnd)
                {
                    Lib.Log.Log.Info($"Batch Translate Next!");

                    if (!string.IsNullOrEmpty(targetPath))
                    {
                        this.LocalClientService.SuccessedLocalEvent(targetPath, sourcePath, "Translate");
                        MessageBase.NotifyObject("UpdateBatchFiles", (this.BatchIndex, "Successed"));
                    }
                    else
                    {
                        MessageBase.NotifyObject("UpdateBatchFiles", (this.BatchIndex, "Failed"));
                    }
                    this.BatchIndex++;
                    MessageBase.Notify("HandleBatchTranslate", "");
                    MessageBase.NotifyObject("ScrollToBatch", this.BatchIndex);
                }
                else
                {
                    // Last file. If any file failed, the summary shows done/total: 4 files with 1
                    // failure read "3 / 4", followed by the failed paths, one per line. When the
                    // last file itself failed, the batch state is reset through
                    // HandleBatchTransEndFailed.
                    Lib.Log.Log.Info($"Batch Translate End!");
                    MessageBase.Notify("BatchTranslateEnd", "");


                    if (FailedBatchFiles != null && FailedBatchFiles.Any())
                    {
                        MessageBase.Info($"{string.Format(LanguageManager.Lang.StringLabel_FilesTranslateComplete, $"{BatchFiles.Length - FailedBatchFiles.Count} / {BatchFiles.Length}", FailedBatchFiles.Count)}" +
                                        $"{string.Join("\r\n", FailedBatchFiles)}");
                        if (isTransFailed || string.IsNullOrEmpty(targetPath))
                        {
                            HandleBatchTransEndFailed();

                        }
                    }
                    if (string.IsNullOrEmpty(targetPath))
                    {
                        MessageBase.NotifyObject("UpdateBatchFiles", (this.BatchIndex, "Failed"));
                    }
                    else
                    {
                        MessageBase.NotifyObject("UpdateBatchFiles", (this.BatchIndex, "Successed"));
                    }
                    // The completed screen is opened only when the last file produced a path, no
                    // language retry happened, and nothing was cancelled or failed.
                    if (!string.IsNullOrEmpty(targetPath) && isRetryIfSourceLangWorng == false)
                    {
                        if (!this.cancelTokenSource.Token.IsCancellationRequested
                        && !isTransFailed && !this.IsCanceling)
                        {
                            this.TransComplete(targetPath, Request.srcFullPath);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the auto-split notice with the part count, e.g. SplitCount 3, and hides it after a
        /// delay of 10 in the units PrismAsyncHelper.DelayAction uses.
        /// </summary>
        public void ShowAutoSplitMessage()
        {
            this.SplitMessage = string.Format(LanguageManager.Lang.StringLabel_FileTooLarge, SplitCount);
            this.ShowSplitMessage = true;
            PrismAsyncHelper.DelayAction(() =>
            {
                this.ShowSplitMessage = false;
            }, 10);
        }

        /// <summary>
        /// Shows "index/total", e.g. 2 of 5 files gives "2/5". ShowSplitMessage is set false before
        /// true so the value goes from false to true even if the notice was already visible.
        /// </summary>
        void ShowBatchInfo(int batchIndex)
        {
            SplitMessage = $"{batchIndex}/{BatchFiles.Length}";
            ShowSplitMessage = false;
            ShowSplitMessage = true;
            PrismAsyncHelper.DelayAction(() =>
            {
                this.ShowSplitMessage = false;
            }, 20);
        }

        /// <summary>
        /// Finishes a successful run. The file type comes from the lower-cased extension of the
        /// result, e.g. "out.DOCX" gives ".docx" and then Word. It broadcasts the result and goes
        /// to the file menu unless the view is in corner mode. After that it resets the split,
        /// percent, cache and batch state and closes the local event as successful.
        /// </summary>
        private void TransComplete(string targetPath, string sourcePath)
        {
            StaticService.CacheService.Current.IsBatchTranslate = false;
            var currentTargetPath = targetPath;
            this.LogResult("MergeTranslateFileAsync", $"targetPath :{targetPath}");
            var fileType = this.GetFileType(Path.GetExtension(currentTargetPath).ToLower());
            MessageBase.NotifyObject("UpdateTranslateStatus", false);

            MessageBase.NotifyObject("UpdateTranslateFileType", fileType);
            MessageBase.NotifyObject("UpdateTranslatePercent", fileType.ToString());
            MessageBase.NotifyObject("UpdateTranslateFileName", currentTargetPath);
            MessageBase.Notify("UpdateLeftWordsCount", "");
            MessageBase.Notify("UpdateFileLibs", "");
            MessageBase.Notify("ToMenuUI", "");
            if (!IsCorner)
            {
                this.ToMenuFileCommand.Execute(fileType);
            }
            MessageBase.Notify("PlaySound", "");

            CurrentPercent = "0";
            this.SplitCount = 0;
            this.SplitChildPercent = 0;
            StaticService.CacheService.Current.SplitPages = default(int?);
            StaticService.CacheService.Current.IsTranslating = false;
            this.IsCanceling = false;
            this.BatchIndex = 0;
            this.BatchFiles = default(string[]);
            this.FailedBatchFiles = default(List<string>);
            ShowSplitMessage = false;
            LocalClientService.SuccessedLocalEvent(targetPath, sourcePath, "Translate");
        }

        /// <summary>
        /// Ends a run that failed or was cancelled: a null ex is logged and recorded as "Canceled",
        /// and a non-null one as "Failed". It resets the same state as TransComplete, clears the
        /// progress callback and goes back to the plain menu through ToMenuCommand.
        /// </summary>
        private void HandleTransFailed(Exception ex = null)
        {
            StaticService.CacheService.Current.IsBatchTranslate = false;
            StaticService.CacheService.Current.SplitPages = default(int?);
            StaticService.CacheService.Current.IsTranslating = false;
            this.SplitCount = 0;
            this.SplitChildPercent = 0;
            CurrentPercent = "0";
            TranslateProgress = null;
            this.ToMenuCommand.Execute(null);
            MessageBase.NotifyObject("UpdateTranslateStatus", false);
            this.IsCanceling = false;
            this.LogResult("MergeTranslateFileAsync", ex != null ? "Failed~!" : "Canceled!!");
            LocalClientService.CancelOrFailedLocalEvent(ex != null ? "Failed" : "Canceled", "Translate", ex);
            this.BatchIndex = 0;
            this.BatchFiles = default(string[]);
            this.FailedBatchFiles = default(List<string>);
            ShowSplitMessage = false;
        }

        /// <summary>
        /// Resets the same state as HandleTransFailed at the end of a batch whose last file failed.
        /// It writes no result log and closes no local event, because each failed file's event was
        /// closed when it failed.
        /// </summary>
        private void HandleBatchTransEndFailed()
        {
            StaticService.CacheService.Current.IsBatchTranslate = false;
            StaticService.CacheService.Current.SplitPages = default(int?);
            StaticService.CacheService.Current.IsTranslating = false;
            this.SplitCount = 0;
            this.SplitChildPercent = 0;
            CurrentPercent = "0";
            TranslateProgress = null;
            this.ToMenuCommand.Execute(null);
            MessageBase.NotifyObject("UpdateTranslateStatus", false);
            this.IsCanceling = false;
            this.BatchIndex = 0;
            Lib.Log.Log.Info("HandleBatchTransEndFailed!");
            this.BatchFiles = default(string[]);
            this.FailedBatchFiles = default(List<string>);
            ShowSplitMessage = false;
        }
        /// <summary>
        /// Set from the "UpdateIsCorner" message; while true, TransComplete leaves the current
        /// screen in place instead of opening the file menu.
        /// </summary>
        private bool IsCorner { get; set; }

        private bool IsSkipToTranslate { get; set; }
        /// <summary>
        /// Subscribes to the messages that change a running translation from outside. The cancel
        /// and disconnect handlers cancel both token sources, so whichever call is running, the
        /// first or the retry, is stopped.
        /// </summary>
        public override void InitAggs()
        {
            base.InitAggs();
            // bool.Parse accepts only "True" or "False" in any case; any other argument text
            // throws.
            MessageReceiver.MessageReceive(this, "UpdateIsCorner", (Arg) => IsCorner = bool.Parse(Arg.ToString()));

            MessageReceiver.MessageReceive(this, "RestartToStopTranslate", (Arg) =>
            {
                HandleTransFailed(new Exception("RestartToStopTranslate"));
            });
            MessageReceiver.MessageReceive(this, "CancelTranslate", (arg) =>
            {
                Lib.Log.Log.Info("CancelTranslate->cancelTokenSource.Cancel");
                // Only a bool argument marks the cancel as a skip; any other argument just
                // cancels.
                if (arg is bool)
                {
                    this.IsSkipToTranslate = true;
                }
                this.cancelTokenSource.Cancel();
                this.cancelTokenSourceAgain.Cancel();
                // Besides the cancelled token, IsCanceling stops the batch-end path from opening
                // the completed screen.
                this.IsCanceling = true;
            });
            MessageReceiver.MessageReceive(this, "NetDisConnected", (arg) =>
            {
                Lib.Log.Log.Info("NetDisConnected->Translating！！");
                this.cancelTokenSource.Cancel();
                this.cancelTokenSourceAgain.Cancel();
                this.IsCanceling = true;
                // The flag makes HandleTransAction report a communication error once the cancelled
                // call returns.
                this.IsNetDisconnected = true;
            });
        }
        /// <summary>
        /// Expects an extension that the caller has already lower-cased. Unlisted extensions give
        /// null, except those containing "htm", so ".html" gives Htm; a null argument also gives
        /// null.
        /// </summary>
        private TransFileType? GetFileType(string fileType)
        {
            TransFileType? type = null;
            switch (fileType)
            {
                case ".pdf":
                    type = TransFileType.PDF;
                    break;
                case ".doc":
                case ".docx":
                    type = TransFileType.Word;
                    break;
                case ".ppt":
                case ".pptx":
                    type = TransFileType.PPT;
                    break;
                case ".xls":
                case ".xlsx":
                    type = TransFileType.Excel;
                    break;
                case ".odt":
                    type = TransFileType.ODT;
                    break;
                case ".txt":
                    type = TransFileType.Text;
                    break;
                default:
                    if (fileType != null && fileType.ToLower().Contains("htm"))
                        type = TransFileType.Htm;
                    break;
            }
            return type;
        }


    }
}
