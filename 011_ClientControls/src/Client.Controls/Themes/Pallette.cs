/*
 * Holds a fixed set of twenty theme colors as dependency properties, so XAML can bind to them and
 * see updates. Setting Source loads the compiled resource dictionary at that URI and, by
 * reflection, copies each entry whose key equals a Color property name into that property. Colors
 * a dictionary leaves out keep their current value, which is Transparent until first set.
 * Switching palettes means assigning a new Source; nothing clears colors left from the previous
 * one.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Client.Controls.Themes
{
    /// <summary>
    /// The App Colors loaded from a PallettedColors dictionary
    /// </summary>
    public class Pallette : DependencyObject
    {
        /// <summary>
        /// Each dependency property name must equal its CLR wrapper's name, because Source matches
        /// dictionary keys to CLR property names and the wrappers pass values on to these fields.
        /// </summary>
        public static readonly DependencyProperty ESMainColorProperty = Register("ESMainColor");
        public static readonly DependencyProperty ESBlurColorProperty = Register("ESBlurColor");
        public static readonly DependencyProperty ESSqureMenuEageProperty = Register("ESSqureMenuEage");
        public static readonly DependencyProperty ESCloseColorProperty = Register("ESCloseColor");
        public static readonly DependencyProperty ESWindowHeaderBackProperty = Register("ESWindowHeaderBack");
        public static readonly DependencyProperty ESWindowNormalBackProperty = Register("ESWindowNormalBack");
        public static readonly DependencyProperty ESWindowEnsureBackProperty = Register("ESWindowEnsureBack");
        public static readonly DependencyProperty ESWhiteTextProperty = Register("ESWhiteText");
        public static readonly DependencyProperty ESTextProperty = Register("ESText");
        public static readonly DependencyProperty ESMaskTextProperty = Register("ESMaskText");
        public static readonly DependencyProperty ESMFDarkBackProperty = Register("ESMFDarkBack");
        public static readonly DependencyProperty ESMFMenuBackProperty = Register("ESMFMenuBack");
        public static readonly DependencyProperty ESMFDarkTitleProperty = Register("ESMFDarkTitle");
        public static readonly DependencyProperty ESMFSelectedBackProperty = Register("ESMFSelectedBack");
        public static readonly DependencyProperty ESMFTextProperty = Register("ESMFText");
        public static readonly DependencyProperty ESMFDarkTextProperty = Register("ESMFDarkText");
        public static readonly DependencyProperty ESMFTitleTextProperty = Register("ESMFTitleText");
        public static readonly DependencyProperty ESMenuForgroundProperty = Register("ESMenuForground");
        public static readonly DependencyProperty ESMenuOverBackProperty = Register("ESMenuOverBack");
        public static readonly DependencyProperty ESMFDoubleNoProperty = Register("ESMFDoubleNo");

        /// <summary>
        /// Registers a Color property owned by Pallette with Transparent as its default;
        /// registering the same name twice for this owner throws during type initialization.
        /// </summary>
        private static DependencyProperty Register(string name)
        {
            return DependencyProperty.Register(name, typeof(Color), typeof(Pallette), new PropertyMetadata(Colors.Transparent));
        }

        /// <summary>
        /// A plain field, so Source is not a dependency property and cannot be a binding target; it
        /// only acts when assigned.
        /// </summary>
        private Uri _Source;

        /// <summary>
        /// The PallettedColors dictionary; each Color key sets the property of that name
        /// </summary>
        public Uri Source
        {
            get { return _Source; }
            set
            {
                _Source = value;
                // A null Source is stored but loads nothing, so the colors from the last
                // dictionary stay.
                if (_Source != null)
                {
                    // LoadComponent expects a relative URI to compiled XAML in the application; if
                    // the root is not a ResourceDictionary, the as cast yields null and the
                    // indexer below throws NullReferenceException.
                    var tempResource = Application.LoadComponent(_Source) as ResourceDictionary;
                    // GetProperties picks up the twenty Color wrappers; SetValue calls their
                    // setters, which write the dependency properties and so notify bindings.
                    foreach (var property in GetType().GetProperties().Where(p => p.PropertyType == typeof(Color)))
                    {
                        // A missing key gives null and a value of another type, such as a brush,
                        // fails the pattern, so in both cases the property is left unchanged. E.g.
                        // a Color under key "ESText" sets ESText.
                        if (tempResource[property.Name] is Color color)
                        {
                            property.SetValue(this, color);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The wrappers hold no logic because WPF bindings and styles set the dependency properties
        /// directly, bypassing these setters.
        /// </summary>
        public Color ESMainColor { get { return (Color)GetValue(ESMainColorProperty); } set { SetValue(ESMainColorProperty, value); } }
        public Color ESBlurColor { get { return (Color)GetValue(ESBlurColorProperty); } set { SetValue(ESBlurColorProperty, value); } }
        public Color ESSqureMenuEage { get { return (Color)GetValue(ESSqureMenuEageProperty); } set { SetValue(ESSqureMenuEageProperty, value); } }
        public Color ESCloseColor { get { return (Color)GetValue(ESCloseColorProperty); } set { SetValue(ESCloseColorProperty, value); } }
        public Color ESWindowHeaderBack { get { return (Color)GetValue(ESWindowHeaderBackProperty); } set { SetValue(ESWindowHeaderBackProperty, value); } }
        public Color ESWindowNormalBack { get { return (Color)GetValue(ESWindowNormalBackProperty); } set { SetValue(ESWindowNormalBackProperty, value); } }
        public Color ESWindowEnsureBack { get { return (Color)GetValue(ESWindowEnsureBackProperty); } set { SetValue(ESWindowEnsureBackProperty, value); } }
        public Color ESWhiteText { get { return (Color)GetValue(ESWhiteTextProperty); } set { SetValue(ESWhiteTextProperty, value); } }
        public Color ESText { get { return (Color)GetValue(ESTextProperty); } set { SetValue(ESTextProperty, value); } }
        public Color ESMaskText { get { return (Color)GetValue(ESMaskTextProperty); } set { SetValue(ESMaskTextProperty, value); } }
        public Color ESMFDarkBack { get { return (Color)GetValue(ESMFDarkBackProperty); } set { SetValue(ESMFDarkBackProperty, value); } }
        public Color ESMFMenuBack { get { return (Color)GetValue(ESMFMenuBackProperty); } set { SetValue(ESMFMenuBackProperty, value); } }
        public Color ESMFDarkTitle { get { return (Color)GetValue(ESMFDarkTitleProperty); } set { SetValue(ESMFDarkTitleProperty, value); } }
        public Color ESMFSelectedBack { get { return (Color)GetValue(ESMFSelectedBackProperty); } set { SetValue(ESMFSelectedBackProperty, value); } }
        public Color ESMFText { get { return (Color)GetValue(ESMFTextProperty); } set { SetValue(ESMFTextProperty, value); } }
        public Color ESMFDarkText { get { return (Color)GetValue(ESMFDarkTextProperty); } set { SetValue(ESMFDarkTextProperty, value); } }
        public Color ESMFTitleText { get { return (Color)GetValue(ESMFTitleTextProperty); } set { SetValue(ESMFTitleTextProperty, value); } }
        public Color ESMenuForground { get { return (Color)GetValue(ESMenuForgroundProperty); } set { SetValue(ESMenuForgroundProperty, value); } }
        public Color ESMenuOverBack { get { return (Color)GetValue(ESMenuOverBackProperty); } set { SetValue(ESMenuOverBackProperty, value); } }
        public Color ESMFDoubleNo { get { return (Color)GetValue(ESMFDoubleNoProperty); } set { SetValue(ESMFDoubleNoProperty, value); } }
    }
}
