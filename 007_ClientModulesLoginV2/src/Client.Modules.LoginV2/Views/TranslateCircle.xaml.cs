/*
 * Code-behind for a WPF user control that shows translation progress and starts a translation once
 * it is loaded. On Loaded it picks which progress visuals to show, then Init subscribes to named
 * MessageEvent messages and reads the translation parameters from the transition presenter's
 * content. Outside batch mode it applies the user's double-language setting and runs one
 * HandleTransAction. In batch mode it seeds BatchFiles and translates the first file, and
 * HandleBatchTranslate messages translate the file at BatchIndex. Percent messages become an arc
 * angle on ZeroCircle, and Unloaded runs the view model's cleanup.
 */
using Client.Common;
using Client.Common.Base;
using Client.Common.Prism;
using Client.Common.ViewModel;
using Client.Modules.LoginV2.ViewModels;
using Client.Service.WcfService;
using Lib.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// TranslateCircle.xaml 的交互逻辑
    /// </summary>
    public partial class TranslateCircle : UserControl
    {
        /// <summary>
        /// Reads the "TranslatePath" value before each translate call and is set to null in the
        /// Unloaded handler.
        /// </summary>
        private LocalClientService LocalClientService = new LocalClientService();
        /// <summary>
        /// Output directory read from "TranslatePath", passed as the second argument to
        /// HandleTransAction.
        /// </summary>
        private string userDirTranslated = string.Empty;
        public TranslateCircle()
        {
            InitializeComponent();
            // Subscriptions and the translation start wait for Loaded instead of running in the
            // constructor.
            this.Loaded += TranslateCircle_Loaded;
            this.Unloaded += TranslateCircle_Unloaded;
        }

        private void TranslateCircle_Unloaded(object sender, RoutedEventArgs e)
        {
            Log.Info("TranslateCircle_Unloaded!");
            // Lets the view model run its unload work, then clears BatchFiles so a later
            // HandleBatchTranslate takes its null branch and only logs.
            var VM = this.DataContext as TranslateCircleViewModel;
            if (VM != null)
            {
                VM.UnLoadedAction();
                VM.BatchFiles = null;
            }
            LocalClientService = null;
        }

        private async void Init()
        {
            // Each Register call stores its token in the SubscriptionTokens of the DataContext
            // cast to ViewModelBase, so DataContext must already be a ViewModelBase when Init
            // runs.
            EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Subscribe("InitBatchTranslate", (Arg) =>
            {
                var VM = this.DataContext as TranslateCircleViewModel;
                if (VM != null)
                {
                    // Item1 of the payload is read dynamically as the file list, and the index is
                    // reset so batch work starts from the first file.
                    VM.BatchFiles = (Arg.MessageData as dynamic).Item1;
                    VM.BatchIndex = 0;

                }
            }, true).Register(ref (this.DataContext as ViewModelBase).SubscriptionTokens);

            EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Subscribe("HandleBatchTranslate", async (Arg) =>
            {
                Log.Info("HandleBatchTranslate->Recived");
                var VM = this.DataContext as TranslateCircleViewModel;
                if (VM != null)
                {
                    Log.Info("HandleBatchTranslate->" + VM.BatchIndex);
                    // FailedBatchFiles is only set in the batch branch of Init below, so this
                    // guard holds after a batch has started.
                    if (VM != null && VM.BatchFiles != null && VM.FailedBatchFiles != null)
                    {

                        userDirTranslated = LocalClientService.GetDicStrsTableData("TranslatePath");
                        // Skip(BatchIndex).First() picks the file at BatchIndex; for example,
                        // BatchIndex 2 with three files gives the third, and an index equal to the
                        // count makes First throw InvalidOperationException.
                        await VM.HandleTransAction(VM.BatchFiles.Skip(VM.BatchIndex).First(), userDirTranslated, VM.SourceLang, VM.TargetLang, true);
                    }
                    else
                    {
                        Log.Info("HandleBatchTranslate->VM.BatchFiles == null");
                    }


                }
                else
                {
                    Log.Info("HandleBatchTranslate->Recived Failed!");
                }
            }, true).Register(ref (this.DataContext as ViewModelBase).SubscriptionTokens);

            EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Subscribe("HandleRepeatAni", (Arg) =>
            {
                // Restarts the repeating storyboard on this control through the animation helper.
                Controls.AnimationHelper.AnimationHelper.HandleForeverStoryBoard(this);
            }, true).Register(ref (this.DataContext as ViewModelBase).SubscriptionTokens);

            EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Subscribe("HandleTranslate", (Arg) =>
            {
            }, true).Register(ref (this.DataContext as ViewModelBase).SubscriptionTokens);

            EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Subscribe("UpdateTranslatePercent", (Arg) =>
            {
                // Progress messages that arrive while no DataContext is set are dropped.
                if (this.DataContext == null) return;
                Handle(Arg);
            }, true).Register(ref (this.DataContext as ViewModelBase).SubscriptionTokens);

            EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Subscribe("UpdateAniEnabled", (Arg) =>
            {
                // Re-reads the cached IsZero flag so the visible progress visuals follow it.
                IsZeroChanged();

            }, true).Register(ref (this.DataContext as ViewModelBase).SubscriptionTokens);



            // The translation parameters come from the Content of the TpBehaviour's
            // TransitionPresenter, whose Pars holds a tuple read dynamically.
            var TP = this.TpBehaviour.TransitionPresenter as Common.Transition.TransitionPresenter;

            var CC = TP.Content as Controls.Base.UITransModel;
            var VM = TP.DataContext as ViewModelBase;
            // Returns early if the presenter's view model is already translating, so a second load
            // does not start another translation.
            if (VM.IsTranslating) return;

            if (!Service.StaticService.CacheService.Current.IsBatchTranslate)
            {
                Log.Info("Single Translate Start!");
                dynamic _Moduel = CC.Pars;
                var _VM = (this.DataContext as TranslateCircleViewModel);
                // The user configuration is selected by the current user name in lower case.
                var singleUserConfig = _VM.LocalClientService.GetUserConfiguration((y, k) => y == Service.StaticService.CacheService.Current.User.UserName.ToLower());

                // A non-zero DoubleLang turns on double-language output, and the BeforePagrah
                // value alone sets IsBeforePagrah.
                _VM.IsDoubleLang = singleUserConfig.DoubleLang != 0;
                _VM.IsBeforePagrah = singleUserConfig.DoubleLang == EntityModels.Login.DoubleLangEnum.BeforePagrah;

                // Single mode passes Item1 to Item4 of Pars straight through and omits the
                // trailing true that the batch calls pass.
                await (this.DataContext as TranslateCircleViewModel).HandleTransAction(_Moduel.Item1
                    , _Moduel.Item2, _Moduel.Item3, _Moduel.Item4);
                return;
            }
            dynamic batch = CC.Pars;
            // Batch mode needs Item1 to be a string array of files; any other payload stops here.
            if (!(batch.Item1 is string[] Pars1)) return;
            Log.Info("Batch Translate Start!" + Pars1.Count().ToString());
            // Publishes the parameters under the InitBatchTranslate name.
            MessageBase.NotifyObject("InitBatchTranslate", CC.Pars);
            var VM1 = this.DataContext as TranslateCircleViewModel;
            VM1.BatchFiles = batch.Item1;
            // A fresh empty list, which the HandleBatchTranslate guard requires to be non-null.
            VM1.FailedBatchFiles = new List<string>();
            var userConfig = VM1.LocalClientService.GetUserConfiguration((y, k) => y == Service.StaticService.CacheService.Current.User.UserName.ToLower());

            VM1.IsDoubleLang = userConfig.DoubleLang != 0;
            VM1.IsBeforePagrah = userConfig.DoubleLang == EntityModels.Login.DoubleLangEnum.BeforePagrah;
            userDirTranslated = LocalClientService.GetDicStrsTableData("TranslatePath");
            // Starts with the first file; batch Item2 and Item3 fill the same argument positions
            // that HandleBatchTranslate fills with SourceLang and TargetLang.
            await VM1.HandleTransAction(Pars1.First(), userDirTranslated, batch.Item2, batch.Item3, true);
        }

        #region 角度
        /// <summary>
        /// Each percent adds 3.6 degrees to the arc; for example, 50 gives StartAngle + 180 and 100
        /// gives a full 360, while text that does not parse as a number sets EndAngle to -90.
        /// </summary>
        private void Handle(MessageEventArg Arg)
        {
            IsZeroChanged();
            double s = 0;
            if (double.TryParse((dynamic)Arg.MessageData.ToString(), out s))
            {
                ZeroCircle.EndAngle = ZeroCircle.StartAngle + s * 3.6;
            }
            else
            {
                ZeroCircle.EndAngle = -90;
            }
        }

        #endregion

        private void TranslateCircle_Loaded(object sender, RoutedEventArgs e)
        {
            IsZeroChanged();
            Init();

        }

        /// <summary>
        /// When IsZero is set, only the ZeroCircle arc is shown; otherwise the flip visuals and
        /// outer grid are shown and the arc is hidden.
        /// </summary>
        private void IsZeroChanged()
        {
            if (Service.StaticService.CacheService.Current.IsZero)
            {
                filpinner.Visibility = Visibility.Collapsed;
                outerGrid.Visibility = Visibility.Collapsed;
                filppath.Visibility = Visibility.Collapsed;
                ZeroCircle.Visibility = Visibility.Visible;
            }
            else
            {
                filpinner.Visibility = Visibility.Visible;
                outerGrid.Visibility = Visibility.Visible;
                filppath.Visibility = Visibility.Visible;
                ZeroCircle.Visibility = Visibility.Collapsed;
            }
        }

        #region Percent属性声明
        /// <summary>
        /// A non-null new Percent is wrapped in a new UIPercentModel on the view model, so
        /// DataContext must be a TranslateCircleViewModel when the value changes.
        /// </summary>
        public static readonly DependencyProperty PercentProperty = DependencyProperty.Register("Percent", typeof(string), typeof(TranslateCircle), new PropertyMetadata(null, (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
        {
            if (e.NewValue != null)
            {
                (((TranslateCircle)sender).DataContext as TranslateCircleViewModel).PercentUIModel = new Controls.Base.UIPercentModel { Percent = e.NewValue.ToString() };
            }
        }));

        /// <summary>
        /// 翻译进度百分比
        /// </summary>
        public string Percent
        {
            get => (string)GetValue(PercentProperty);
            set => SetValue(PercentProperty, value);
        }
        #endregion

        #region IsHasFile属性声明
        public static readonly DependencyProperty IsHasFileProperty = DependencyProperty.Register("IsHasFile", typeof(bool), typeof(TranslateCircle), new PropertyMetadata(false, (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
        {
            if (e.NewValue != null)
            {

            }
        }));

        public bool IsHasFile
        {
            get => (bool)GetValue(IsHasFileProperty);
            set => SetValue(IsHasFileProperty, value);
        }
        #endregion


        private void Button_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Asks the view model to show its auto-split message.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            (this.DataContext as TranslateCircleViewModel).ShowAutoSplitMessage();
        }

        /// <summary>
        /// Releases mouse capture held by the clicked element.
        /// </summary>
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            (sender as UIElement).ReleaseMouseCapture();
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            // Closes the popsp popup.
            popsp.IsOpen = false;
        }
    }
}
