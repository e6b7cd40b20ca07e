/*
 * Copies the find box text into the shared cache and sends a "NextFindVirtual" notification when
 * the next button is clicked. It also writes each distinct change of the replace box into the
 * cache's ReplaceText. Both Rx pipelines are built on Loaded and hand their results back to the
 * synchronization context captured there. Only the click subscription is kept in a field and
 * disposed on Unloaded.
 */
using Client.Common;
using Client.Common.Base;
using Client.Service.StaticService;
using StaticService = Client.Service.StaticService;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// FindAndReplace.xaml 的交互逻辑
    /// </summary>
    public partial class FindAndReplace : UserControl
    {
        /// <summary>
        /// Click subscription created on Loaded; disposing it on Unloaded stops further
        /// notifications.
        /// </summary>
        private IDisposable nextClickChanged;
        public FindAndReplace()
        {
            InitializeComponent();
            this.Loaded += FindReplace_Loaded;
            this.Unloaded += FindReplace_UnLoaded;
        }

        private void FindReplace_Loaded(object sender, RoutedEventArgs e)
        {
            // Throttle runs on a timer scheduler even at zero delay, so ObserveOn returns each
            // callback to the context current here, which during Loaded is the UI thread that can
            // read searchTB.
            nextClickChanged = Observable.FromEventPattern(nextBtn, "Click")

               .Select(pattern => nextBtn.IsPressed)
               .Throttle(TimeSpan.FromMilliseconds(0))
               .ObserveOn(System.Threading.SynchronizationContext.Current)
               .Subscribe(T =>
               {
                   //虚拟的应用
                   StaticService.CacheService.Current.FindText = searchTB.Text;
                   MessageBase.Notify("NextFindVirtual", "");

               });
            var replaceinputText = Observable.FromEventPattern(ReplaceText, "TextChanged")
                            .Select(pattern => ReplaceText.Text)
                            .Throttle(TimeSpan.FromMilliseconds(0))
                            .DistinctUntilChanged()
                            .ObserveOn(System.Threading.SynchronizationContext.Current)
                            .Subscribe(T =>
                            {
                                StaticService.CacheService.Current.ReplaceText = ReplaceText.Text;
                            });
        }

        private void FindReplace_UnLoaded(object sender, RoutedEventArgs e)
        {
            nextClickChanged?.Dispose();
        }
    }
}
