/*
 * Code-behind for a view bound to ChatAddressViewModel. While the view is loaded, it watches the
 * view model's CantRefrensh property, and each time that property turns true it runs a countdown
 * in Counter that clears the flag when it ends. Loaded and Unloaded set IsLoadedReady and create
 * or dispose the subscriptions. Public helpers let callers focus either URL text box or clear
 * their selections.
 */
using Client.Modules.Components.ViewModels;
using Prism.Regions;
using System;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// ChatAddress.xaml 的交互逻辑
    /// </summary>
    public partial class ChatAddress : UserControl
    {
        /// <summary>
        /// Interval subscription driving the countdown; reassigned each time CantRefrensh becomes
        /// true.
        /// </summary>
        private IDisposable counter;
        private IDisposable propertySubscription;
        public ChatAddress()
        {
            InitializeComponent();
            Loaded += LiveChat_Loaded;
            Unloaded += LiveChat_Unloaded;
        }

        private void LiveChat_Unloaded(object sender, RoutedEventArgs e)
        {
            counter?.Dispose();
            propertySubscription?.Dispose();
            propertySubscription = null;
            var viewModel = DataContext as ChatAddressViewModel;
            viewModel.IsLoadedReady = false;
        }

        private void LiveChat_Loaded(object sender, RoutedEventArgs e)
        {
            var ViewModel = DataContext as ChatAddressViewModel;
            ViewModel.IsLoadedReady = true;
            //监听视图刷新
            propertySubscription?.Dispose();
            // DistinctUntilChanged passes only changes, so a repeated true does not restart the
            // countdown; ObserveOn moves handling onto the UI dispatcher.
            propertySubscription = Observable.FromEventPattern<System.ComponentModel.PropertyChangedEventArgs>(ViewModel, "PropertyChanged")
                 .Where(f => f.EventArgs.PropertyName == "CantRefrensh")
                .Select(_ => ViewModel.CantRefrensh)
                .Throttle(TimeSpan.FromSeconds(0))
                .DistinctUntilChanged()
                .ObserveOn(Application.Current.Dispatcher)
                .Subscribe(t =>
                   {
                       if (t)
                       {
                           ViewModel.Counter = 10;
                           // Ticks once per second: starting at 10, ten ticks reach 0, and the
                           // eleventh clears CantRefrensh and stops the timer, about eleven
                           // seconds in all.
                           counter = Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe(T =>
                           {
                               if (ViewModel.Counter == 0)
                               {
                                   ViewModel.CantRefrensh = false;
                                   counter.Dispose();
                               }
                               else
                               {
                                   ViewModel.Counter--;
                               }
                           });
                       }
                   });
        }

        public void OverOnMyUrl()
        {
            // The window is activated first so keyboard focus can land in the text box.
            var win = Window.GetWindow(this);
            win.Activate();
            myTB.Focus();
        }

        public void OverOnYourUrl()
        {
            var win = Window.GetWindow(this);
            win.Activate();
            yourTB.Focus();
        }

        public void UnSelected()
        {
            // Select(0, 0) collapses a selection to a caret at the start; a box with no selection
            // is left untouched.
            if ((myTB.SelectedText != string.Empty) && (myTB.SelectedText != null))
                myTB.Select(0, 0);
            if ((yourTB.SelectedText != string.Empty) && (yourTB.SelectedText != null))
                yourTB.Select(0, 0);

        }
    }
}
