/*
 * Chooses which logo visual the control shows among PGrid, gpath and gpathKR, and for gpath swaps
 * yytpath's geometry to a resource keyed by culture name. The same precedence is applied in three
 * places: the IsCN and CulName change callbacks and gpath_Loaded. A foreign version shows PGrid
 * first; otherwise Korea shows only gpathKR; otherwise the flag or culture picks gpath or PGrid.
 * Whichever of these runs last decides the visibility.
 */
using Client.Basic;
using Client.Service.StaticService;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// Logo.xaml 的交互逻辑
    /// </summary>
    public partial class Logo : UserControl
    {
        public Logo()
        {
            InitializeComponent();
        }

        public static readonly DependencyProperty IsCNProperty =
            DependencyProperty.Register("IsCN", typeof(bool), typeof(Logo), new PropertyMetadata(true, (sender, e) =>
            {
                var o = sender as Logo;
                // In the foreign version gpathKR is left as it is; only PGrid and gpath are
                // switched.
                if (CacheService.Current.IsForeignVersion)
                {
                    o.PGrid.Visibility = Visibility.Visible;
                    o.gpath.Visibility = Visibility.Collapsed;
                    return;
                }
                if(Client.Basic.CountryBase.CountryRegion == Client.Basic.CountryRegion.Korea)
                {
                    o.gpath.Visibility = Visibility.Collapsed;
                    o.PGrid.Visibility = Visibility.Collapsed;
                    o.gpathKR.Visibility = Visibility.Visible;
                    return;
                }
                // The new value is turned into text and parsed back, so true shows gpath and false
                // shows PGrid.
                if (bool.Parse(e.NewValue.ToString()))
                {
                    o.PGrid.Visibility = Visibility.Collapsed;
                    o.gpath.Visibility = Visibility.Visible;
                }
                else
                {
                    o.PGrid.Visibility = Visibility.Visible;
                    o.gpath.Visibility = Visibility.Collapsed;
                }
            }));

        public bool IsCN
        {
            get { return (bool)this.GetValue(IsCNProperty); }
            set { this.SetValue(IsCNProperty, value); }
        }

        public static readonly DependencyProperty CulNameProperty =
            DependencyProperty.Register("CulName", typeof(string), typeof(Logo), new PropertyMetadata("zh-CN", (sender, e) =>
            {
                var o = sender as Logo;

                if (CacheService.Current.IsForeignVersion)
                {
                    o.PGrid.Visibility = Visibility.Visible;
                    o.gpath.Visibility = Visibility.Collapsed;
                    return;
                }

                if (Client.Basic.CountryBase.CountryRegion == Client.Basic.CountryRegion.Korea)
                {
                    o.gpath.Visibility = Visibility.Collapsed;
                    o.PGrid.Visibility = Visibility.Collapsed;
                    o.gpathKR.Visibility = Visibility.Visible;
                    return;
                }
                // Any culture other than exactly "en-US", such as "en-GB", shows gpath; the
                // comparison is case-sensitive, so "en-us" also shows gpath.
                if (e.NewValue.ToString() != "en-US")
                {
                    o.PGrid.Visibility = Visibility.Collapsed;
                    o.gpath.Visibility = Visibility.Visible;
                    if (Client.Basic.CountryBase.CountryRegion != Client.Basic.CountryRegion.Korea)
                    { 

                        // The resource indexer yields null for a missing key, so a culture without
                        // a Geometry keeps yytpath's current shape. Example: "ja-JP" with a
                        // Geometry keyed "ja-JP" shows that shape.
                        if (o.Resources[e.NewValue.ToString()] is System.Windows.Media.Geometry)
                        {
                            o.yytpath.Data = o.Resources[e.NewValue.ToString()] as System.Windows.Media.Geometry;
                        }
                    }
                }
                else
                {
                    o.PGrid.Visibility = Visibility.Visible;
                    o.gpath.Visibility = Visibility.Collapsed;
                }
                
            }));

        public string CulName
        {
            get { return (string)this.GetValue(CulNameProperty); }
            set { this.SetValue(CulNameProperty, value); }
        }
        
        private void gpath_Loaded(object sender, RoutedEventArgs e)
        {
            // Change callbacks do not run for the default values (IsCN true, CulName "zh-CN"), so
            // this handler applies the same precedence once the path has loaded, using the current
            // CulName.
            if (CacheService.Current.IsForeignVersion)
            {
                PGrid.Visibility = Visibility.Visible;
                gpath.Visibility = Visibility.Collapsed;
                return;
            }
            if (CountryBase.CountryRegion == CountryRegion.Korea)
            {
                gpath.Visibility = Visibility.Collapsed;
                PGrid.Visibility = Visibility.Collapsed;
                gpathKR.Visibility = Visibility.Visible;
                return;
            }
            if (CulName == "en-US")
            {
                PGrid.Visibility = Visibility.Visible;
                gpath.Visibility = Visibility.Collapsed;
            }
            else
            {
                PGrid.Visibility = Visibility.Collapsed;
                gpath.Visibility = Visibility.Visible;
                if(CountryBase.CountryRegion != CountryRegion.Korea)
                { 
                    // Same lookup as in the CulName callback; a missing or non-Geometry resource
                    // leaves yytpath unchanged.
                    if (Resources[CulName] is System.Windows.Media.Geometry)
                    {
                        yytpath.Data = Resources[CulName] as System.Windows.Media.Geometry;
                    }
                }
            }
        }
    }
}
