/*
 * Loads a set of animation key times from a XAML resource dictionary and exposes each one as a
 * KeyTime dependency property that animations and bindings can read. Assigning Source, either
 * directly or through the Uri constructor, runs the whole load. The Uri is used either as a XAML
 * path as given or as a name under the Themes/TimeSpanManager folder of the Client.Controls
 * assembly. Before copying any value, the setter reads the IsZero flag from the shared cache
 * service when a current entry exists; when the flag is true, each key time that is found becomes
 * a zero TimeSpan instead. Keys that are missing from the dictionary, or not stored as KeyTime,
 * leave the matching property at its earlier value.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using Client.Service;

/// <summary>
/// Holds one KeyTime dependency property per key name so XAML can bind keyframe times to it. As a
/// DependencyObject it belongs to the thread that created it, and every load ends in SetValue
/// calls, so Source must be assigned on that thread.
/// </summary>
public class KeyTimeUnit : DependencyObject
{
    /// <summary>
    /// Each registration names the property after the resource key that the Source setter looks up.
    /// The registered string, the CLR wrapper and the quoted key in the setter must stay identical;
    /// renaming only one breaks bindings by name or leaves the property unloaded. default(KeyTime)
    /// in the metadata is what the property reports until a load finds its key.
    /// </summary>
    public static readonly DependencyProperty KeyTimeD16Property
             = DependencyProperty.Register("KeyTimeD16", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    /// <summary>
    /// Same pattern as every registration here: type KeyTime, owner KeyTimeUnit, default(KeyTime)
    /// and no change callback. Nothing in this class reacts when a value changes; only bindings and
    /// animations reading the property see it.
    /// </summary>
    public static readonly DependencyProperty KeyTimeD9Property
     = DependencyProperty.Register("KeyTimeD9", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTimeD13Property
     = DependencyProperty.Register("KeyTimeD13", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTime1Property
     = DependencyProperty.Register("KeyTime1", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    /// <summary>
    /// Registered name KeyTime13D5 is also the key string the setter reads, so a resource file must
    /// use exactly this x:Key, including case, for the value to load.
    /// </summary>
    public static readonly DependencyProperty KeyTime13D5Property
     = DependencyProperty.Register("KeyTime13D5", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTime16Property
     = DependencyProperty.Register("KeyTime16", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTime20Property
     = DependencyProperty.Register("KeyTime20", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));

    public static readonly DependencyProperty KeyTimeD14Property
     = DependencyProperty.Register("KeyTimeD14", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTime6Property
     = DependencyProperty.Register("KeyTime6", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTime4Property
     = DependencyProperty.Register("KeyTime4", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTime7Property
     = DependencyProperty.Register("KeyTime7", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTimeD11Property
     = DependencyProperty.Register("KeyTimeD11", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTimeD6Property
     = DependencyProperty.Register("KeyTimeD6", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTimeD12Property
     = DependencyProperty.Register("KeyTimeD12", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTime9D6Property
     = DependencyProperty.Register("KeyTime9D6", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTimeD19Property
     = DependencyProperty.Register("KeyTimeD19", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTime17Property
     = DependencyProperty.Register("KeyTime17", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTime2Property
     = DependencyProperty.Register("KeyTime2", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTime15Property
     = DependencyProperty.Register("KeyTime15", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTime14Property
     = DependencyProperty.Register("KeyTime14", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    /// <summary>
    /// KeyTimeZero is an ordinary loaded property like the others: its value comes from the
    /// dictionary entry of the same name and is forced to zero only when IsZero is true.
    /// </summary>
    public static readonly DependencyProperty KeyTimeZeroProperty
     = DependencyProperty.Register("KeyTimeZero", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTime12Property
     = DependencyProperty.Register("KeyTime12", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTime11Property
     = DependencyProperty.Register("KeyTime11", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTime10Property
     = DependencyProperty.Register("KeyTime10", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTimeD8Property
     = DependencyProperty.Register("KeyTimeD8", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTime8Property
     = DependencyProperty.Register("KeyTime8", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTimeD17Property
     = DependencyProperty.Register("KeyTimeD17", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTime19Property
     = DependencyProperty.Register("KeyTime19", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTime18Property
     = DependencyProperty.Register("KeyTime18", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTime12D6Property
     = DependencyProperty.Register("KeyTime12D6", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTime3Property
     = DependencyProperty.Register("KeyTime3", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTime13Property
     = DependencyProperty.Register("KeyTime13", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTime9Property
     = DependencyProperty.Register("KeyTime9", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTimeD18Property
     = DependencyProperty.Register("KeyTimeD18", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTimeD3Property
     = DependencyProperty.Register("KeyTimeD3", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTime5Property
     = DependencyProperty.Register("KeyTime5", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTimeD7Property
     = DependencyProperty.Register("KeyTimeD7", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTimeD15Property
     = DependencyProperty.Register("KeyTimeD15", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTimeD5Property
     = DependencyProperty.Register("KeyTimeD5", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTimeD4Property
     = DependencyProperty.Register("KeyTimeD4", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTime10D5Property
     = DependencyProperty.Register("KeyTime10D5", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTimeD2Property
     = DependencyProperty.Register("KeyTimeD2", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));
    public static readonly DependencyProperty KeyTimeD1Property
     = DependencyProperty.Register("KeyTimeD1", typeof(KeyTime),
             typeof(KeyTimeUnit), new PropertyMetadata(default(KeyTime)));

    /// <summary>
    /// Backing field for Source; it keeps the last Uri assigned, including null, whether or not
    /// that assignment loaded anything.
    /// </summary>
    private Uri _Source;

    /// <summary>
    /// Parameterless constructor for creation from XAML, where Source is set afterwards as an
    /// attribute. Until then every property holds its registered default.
    /// </summary>
    public KeyTimeUnit()
    {
    }
    /// <summary>
    /// Each wrapper only forwards to GetValue and SetValue. Bindings, styles and animations set the
    /// dependency property directly and bypass the wrapper, so logic that must always run does not
    /// belong here.
    /// </summary>
    public KeyTime KeyTimeD16
    {
        // The cast holds for anything stored in this property, because SetValue rejects values
        // that are not of the registered KeyTime type.
        get { return (KeyTime)GetValue(KeyTimeD16Property); }
        set { SetValue(KeyTimeD16Property, value); }
    }
    public KeyTime KeyTimeD9
    {
        get { return (KeyTime)GetValue(KeyTimeD9Property); }
        set { SetValue(KeyTimeD9Property, value); }
    }

    public KeyTime KeyTimeD13
    {
        get { return (KeyTime)GetValue(KeyTimeD13Property); }
        set { SetValue(KeyTimeD13Property, value); }
    }
    public KeyTime KeyTime1
    {
        get { return (KeyTime)GetValue(KeyTime1Property); }
        set { SetValue(KeyTime1Property, value); }
    }
    public KeyTime KeyTime13D5
    {
        get { return (KeyTime)GetValue(KeyTime13D5Property); }
        set { SetValue(KeyTime13D5Property, value); }
    }
    public KeyTime KeyTime16
    {
        get { return (KeyTime)GetValue(KeyTime16Property); }
        set { SetValue(KeyTime16Property, value); }
    }
    /// <summary>
    /// KeyTime20 is filled by the same lookup rule as the rest; no property here is computed from
    /// another, so each one depends only on its own dictionary entry and on IsZero.
    /// </summary>
    public KeyTime KeyTime20
    {
        get { return (KeyTime)GetValue(KeyTime20Property); }
        set { SetValue(KeyTime20Property, value); }
    }

    public KeyTime KeyTimeD14
    {
        get { return (KeyTime)GetValue(KeyTimeD14Property); }
        set { SetValue(KeyTimeD14Property, value); }
    }

    public KeyTime KeyTime6
    {
        get { return (KeyTime)GetValue(KeyTime6Property); }
        set { SetValue(KeyTime6Property, value); }
    }

    public KeyTime KeyTime4
    {
        get { return (KeyTime)GetValue(KeyTime4Property); }
        set { SetValue(KeyTime4Property, value); }
    }

    public KeyTime KeyTime7
    {
        get { return (KeyTime)GetValue(KeyTime7Property); }
        set { SetValue(KeyTime7Property, value); }
    }

    public KeyTime KeyTimeD11
    {
        get { return (KeyTime)GetValue(KeyTimeD11Property); }
        set { SetValue(KeyTimeD11Property, value); }
    }
    public KeyTime KeyTimeD6
    {
        get { return (KeyTime)GetValue(KeyTimeD6Property); }
        set { SetValue(KeyTimeD6Property, value); }
    }
    public KeyTime KeyTimeD12
    {
        get { return (KeyTime)GetValue(KeyTimeD12Property); }
        set { SetValue(KeyTimeD12Property, value); }
    }
    public KeyTime KeyTime9D6
    {
        get { return (KeyTime)GetValue(KeyTime9D6Property); }
        set { SetValue(KeyTime9D6Property, value); }
    }
    public KeyTime KeyTimeD19
    {
        get { return (KeyTime)GetValue(KeyTimeD19Property); }
        set { SetValue(KeyTimeD19Property, value); }
    }
    public KeyTime KeyTime17
    {
        get { return (KeyTime)GetValue(KeyTime17Property); }
        set { SetValue(KeyTime17Property, value); }
    }

    public KeyTime KeyTime2
    {
        get { return (KeyTime)GetValue(KeyTime2Property); }
        set { SetValue(KeyTime2Property, value); }
    }
    public KeyTime KeyTime15
    {
        get { return (KeyTime)GetValue(KeyTime15Property); }
        set { SetValue(KeyTime15Property, value); }
    }
    public KeyTime KeyTime14
    {
        get { return (KeyTime)GetValue(KeyTime14Property); }
        set { SetValue(KeyTime14Property, value); }
    }
    /// <summary>
    /// Wrapper for KeyTimeZero; despite the name it can hold any KeyTime the dictionary supplies
    /// when IsZero is false.
    /// </summary>
    public KeyTime KeyTimeZero
    {
        get { return (KeyTime)GetValue(KeyTimeZeroProperty); }
        set { SetValue(KeyTimeZeroProperty, value); }
    }
    public KeyTime KeyTime12
    {
        get { return (KeyTime)GetValue(KeyTime12Property); }
        set { SetValue(KeyTime12Property, value); }
    }
    public KeyTime KeyTime11
    {
        get { return (KeyTime)GetValue(KeyTime11Property); }
        set { SetValue(KeyTime11Property, value); }
    }
    public KeyTime KeyTime10
    {
        get { return (KeyTime)GetValue(KeyTime10Property); }
        set { SetValue(KeyTime10Property, value); }
    }
    public KeyTime KeyTimeD8
    {
        get { return (KeyTime)GetValue(KeyTimeD8Property); }
        set { SetValue(KeyTimeD8Property, value); }
    }
    public KeyTime KeyTime8
    {
        get { return (KeyTime)GetValue(KeyTime8Property); }
        set { SetValue(KeyTime8Property, value); }
    }
    public KeyTime KeyTimeD17
    {
        get { return (KeyTime)GetValue(KeyTimeD17Property); }
        set { SetValue(KeyTimeD17Property, value); }
    }
    public KeyTime KeyTime19
    {
        get { return (KeyTime)GetValue(KeyTime19Property); }
        set { SetValue(KeyTime19Property, value); }
    }
    public KeyTime KeyTime18
    {
        get { return (KeyTime)GetValue(KeyTime18Property); }
        set { SetValue(KeyTime18Property, value); }
    }
    public KeyTime KeyTime12D6
    {
        get { return (KeyTime)GetValue(KeyTime12D6Property); }
        set { SetValue(KeyTime12D6Property, value); }
    }
    public KeyTime KeyTime3
    {
        get { return (KeyTime)GetValue(KeyTime3Property); }
        set { SetValue(KeyTime3Property, value); }
    }
    public KeyTime KeyTime13
    {
        get { return (KeyTime)GetValue(KeyTime13Property); }
        set { SetValue(KeyTime13Property, value); }
    }
    public KeyTime KeyTime9
    {
        get { return (KeyTime)GetValue(KeyTime9Property); }
        set { SetValue(KeyTime9Property, value); }
    }
    public KeyTime KeyTimeD18
    {
        get { return (KeyTime)GetValue(KeyTimeD18Property); }
        set { SetValue(KeyTimeD18Property, value); }
    }
    public KeyTime KeyTimeD3
    {
        get { return (KeyTime)GetValue(KeyTimeD3Property); }
        set { SetValue(KeyTimeD3Property, value); }
    }
    public KeyTime KeyTime5
    {
        get { return (KeyTime)GetValue(KeyTime5Property); }
        set { SetValue(KeyTime5Property, value); }
    }
    public KeyTime KeyTimeD7
    {
        get { return (KeyTime)GetValue(KeyTimeD7Property); }
        set { SetValue(KeyTimeD7Property, value); }
    }
    public KeyTime KeyTimeD15
    {
        get { return (KeyTime)GetValue(KeyTimeD15Property); }
        set { SetValue(KeyTimeD15Property, value); }
    }
    public KeyTime KeyTimeD5
    {
        get { return (KeyTime)GetValue(KeyTimeD5Property); }
        set { SetValue(KeyTimeD5Property, value); }
    }
    public KeyTime KeyTimeD4
    {
        get { return (KeyTime)GetValue(KeyTimeD4Property); }
        set { SetValue(KeyTimeD4Property, value); }
    }
    public KeyTime KeyTime10D5
    {
        get { return (KeyTime)GetValue(KeyTime10D5Property); }
        set { SetValue(KeyTime10D5Property, value); }
    }
    public KeyTime KeyTimeD2
    {
        get { return (KeyTime)GetValue(KeyTimeD2Property); }
        set { SetValue(KeyTimeD2Property, value); }
    }
    public KeyTime KeyTimeD1
    {
        get { return (KeyTime)GetValue(KeyTimeD1Property); }
        set { SetValue(KeyTimeD1Property, value); }
    }


    /// <summary>
    /// Assigns Source, so the dictionary is loaded and the properties filled before the constructor
    /// returns; passing null skips loading and leaves every property at its default.
    /// </summary>
    public KeyTimeUnit(Uri timeUri)
    {
        Source = timeUri;
    }

    /// <summary>
    /// IsZero is a plain auto-property, not a dependency property, so changing it raises no
    /// notification and leaves already loaded values alone; it only affects the next non-null
    /// Source assignment. When the cache service has no current entry, the setter uses the value
    /// IsZero already has, which is false unless a caller set it.
    /// </summary>
    public bool IsZero { get; set; }

    /// <summary>
    /// Assigning Source is the only path that loads values. Each non-null assignment reloads the
    /// dictionary and overwrites every property whose key is found, so setting Source twice applies
    /// the second file over the first.
    /// </summary>
    public Uri Source
    {
        get => _Source;
        set
        {
            // The field is stored before loading starts, so if LoadComponent throws, the getter
            // already returns the new Uri while the properties keep their old values.
            _Source = value;
            // A null Uri skips loading entirely and resets nothing.
            if (_Source != null)
            {
                // Both branches below replace this instance with the result of LoadComponent, and
                // the lookups read that result.
                ResourceDictionary tempResource = new ResourceDictionary();
                // String.Contains is ordinal and case-sensitive and searches the whole string. So
                // "Themes/Slow.xaml" takes this branch, while "Themes/Slow.XAML" or a bare name
                // such as "Slow" takes the else branch, where ".xaml" is appended.
                if (_Source.OriginalString.Contains("xaml"))
                {
                    // The Uri is handed to LoadComponent unchanged, so it must be a component path
                    // the application can resolve. The loaded root must be a ResourceDictionary,
                    // because `as` yields null for any other root and every lookup below indexes
                    // into the result.
                    tempResource = Application.LoadComponent(_Source) as ResourceDictionary;
                }
                else
                {
                    // A bare name becomes a path inside the Client.Controls assembly: a Source of
                    // "Slow" is turned into
                    // "/Client.Controls;component/Themes/TimeSpanManager/Slow.xaml". The
                    // interpolation uses the Uri's string form, so the name must not already end
                    // in .xaml, or the first branch would have been taken instead.
                    string tempSourceUriString = $"/Client.Controls;component/Themes/TimeSpanManager/{_Source}.xaml"; tempResource = Application.LoadComponent(new Uri(tempSourceUriString, UriKind.RelativeOrAbsolute)) as ResourceDictionary;
                }
                // IsZero is read here, once and before any key is copied, because every block
                // below branches on it. Reading it after the copies would apply the flag from the
                // previous load.
                if (Client.Service.StaticService.CacheService.Current != null)
                {
                    // The cache value overrides any IsZero a caller set before assigning Source. A
                    // caller cannot keep the loaded times while the cache reports true.
                    IsZero = Client.Service.StaticService.CacheService.Current.IsZero;
                }
                // Every block follows the same rule: look up the key named like the property, copy
                // it only when the entry is a boxed KeyTime, and substitute zero when IsZero is
                // true. The ResourceDictionary indexer returns null for a missing key, and a
                // TimeSpan or Duration entry fails the KeyTime test, so either case leaves the
                // property unchanged without error.
                var tempD16 = tempResource["KeyTimeD16"];
                if (tempD16 is KeyTime timeD16)
                {
                    if (IsZero)
                    {
                        // TimeSpan.FromSeconds(0) converts implicitly to a KeyTime of type
                        // TimeSpan at 00:00:00, so a keyframe bound to this property fires at the
                        // start of its timeline instead of at the loaded time.
                        KeyTimeD16 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        // timeD16 is the unboxed KeyTime from the dictionary, so the property
                        // receives the stored value whatever kind of KeyTime it is: TimeSpan,
                        // percent, uniform or paced.
                        KeyTimeD16 = timeD16;
                    }

                }

                // The blocks do not depend on one another, so their order does not change the
                // final values. It only decides which SetValue runs first, and bindings see each
                // change as it happens.
                var tempD9 = tempResource["KeyTimeD9"];
                if (tempD9 is KeyTime timeD9)
                {
                    if (IsZero)
                    {
                        KeyTimeD9 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTimeD9 = timeD9;
                    }

                }
                var tempD13 = tempResource["KeyTimeD13"];
                if (tempD13 is KeyTime timeD13)
                {
                    if (IsZero)
                    {
                        KeyTimeD13 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTimeD13 = timeD13;
                    }
                }
                // Pattern variables such as time1 are scoped to their own block. To add a key,
                // register the property, add its wrapper, then add a block using the same quoted
                // key string.
                var key1 = tempResource["KeyTime1"];
                if (key1 is KeyTime time1)
                {
                    if (IsZero)
                    {
                        KeyTime1 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTime1 = time1;
                    }
                }
                // The lookup uses the quoted string, not the local name, so the local variable
                // names can differ from the property without effect.
                var temp13D5 = tempResource["KeyTime13D5"];
                if (temp13D5 is KeyTime time13D5)
                {
                    if (IsZero)
                    {
                        KeyTime13D5 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTime13D5 = time13D5;
                    }

                }
                var temp16 = tempResource["KeyTime16"];
                if (temp16 is KeyTime time16)
                {
                    if (IsZero)
                    {
                        KeyTime16 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTime16 = time16;
                    }

                }

                // When IsZero is true and the dictionary lacks KeyTime20, the property is not
                // zeroed; it keeps its default or the value from an earlier load.
                var temp20 = tempResource["KeyTime20"];
                if (temp20 is KeyTime time20)
                {
                    if (IsZero)
                    {
                        KeyTime20 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTime20 = time20;
                    }
                }

                var tempD14 = tempResource["KeyTimeD14"];
                if (tempD14 is KeyTime timeD14)
                {
                    if (IsZero)
                    {
                        KeyTimeD14 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTimeD14 = timeD14;
                    }
                }
                // An entry stored under this key with another type, such as a double or a string,
                // is skipped quietly; only the KeyTime type test guards against it.
                var key6 = tempResource["KeyTime6"];
                if (key6 is KeyTime time6)
                {
                    if (IsZero)
                    {
                        KeyTime6 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTime6 = time6;
                    }
                }
                var key4 = tempResource["KeyTime4"];
                if (key4 is KeyTime time4)
                {
                    if (IsZero)
                    {
                        KeyTime4 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTime4 = time4;
                    }

                }
                var key7 = tempResource["KeyTime7"];
                if (key7 is KeyTime time7)
                {
                    if (IsZero)
                    {
                        KeyTime7 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTime7 = time7;
                    }

                }
                // Values are copied, not bound: editing the dictionary after this setter runs has
                // no effect until Source is assigned again.
                var tempD11 = tempResource["KeyTimeD11"];
                if (tempD11 is KeyTime timeD11)
                {
                    if (IsZero)
                    {
                        KeyTimeD11 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTimeD11 = timeD11;
                    }
                }
                var tempD6 = tempResource["KeyTimeD6"];
                if (tempD6 is KeyTime timeD6)
                {
                    if (IsZero)
                    {
                        KeyTimeD6 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTimeD6 = timeD6;
                    }

                }
                var tempD12 = tempResource["KeyTimeD12"];
                if (tempD12 is KeyTime timeD12)
                {
                    if (IsZero)
                    {
                        KeyTimeD12 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTimeD12 = timeD12;
                    }

                }
                // The local name temp9d6 differs in case from the key, but only the quoted
                // "KeyTime9D6" string decides which entry is read.
                var temp9d6 = tempResource["KeyTime9D6"];
                if (temp9d6 is KeyTime time9D6)
                {
                    if (IsZero)
                    {
                        KeyTime9D6 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTime9D6 = time9D6;
                    }
                }
                var tempD19 = tempResource["KeyTimeD19"];
                if (tempD19 is KeyTime timeD19)
                {
                    if (IsZero)
                    {
                        KeyTimeD19 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTimeD19 = timeD19;
                    }
                }
                var temp17= tempResource["KeyTime17"];
                if (temp17 is KeyTime time17)
                {
                    if (IsZero)
                    {
                        KeyTime17 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTime17 = time17;
                    }
                }
                var key2 = tempResource["KeyTime2"];
                if (key2 is KeyTime time2)
                {
                    if (IsZero)
                    {
                        KeyTime2 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTime2 = time2;
                    }
                }
                var key15 = tempResource["KeyTime15"];
                if (key15 is KeyTime time15)
                {
                    if (IsZero)
                    {
                        KeyTime15 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTime15 = time15;
                    }

                }
                var key14 = tempResource["KeyTime14"];
                if (key14 is KeyTime time14)
                {
                    if (IsZero)
                    {
                        KeyTime14 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTime14 = time14;
                    }
                }
                // When IsZero is false, KeyTimeZero holds whatever the dictionary stores under
                // that key, which need not be zero.
                var tempzero = tempResource["KeyTimeZero"];
                if (tempzero is KeyTime timeZero)
                {
                    if (IsZero)
                    {
                        KeyTimeZero = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTimeZero = timeZero;
                    }

                }


                // With IsZero true, a dictionary that supplies only some keys zeroes only those.
                // Properties for absent keys keep their earlier values, which may be non-zero from
                // a previous load.
                var key12 = tempResource["KeyTime12"];
                if (key12 is KeyTime time12)
                {
                    if (IsZero)
                    {
                        KeyTime12 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTime12 = time12;
                    }
                }
                var key11 = tempResource["KeyTime11"];
                if (key11 is KeyTime time11)
                {
                    if (IsZero)
                    {
                        KeyTime11 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTime11 = time11;
                    }

                }
                var key10 = tempResource["KeyTime10"];
                if (key10 is KeyTime time10)
                {
                    if (IsZero)
                    {
                        KeyTime10 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTime10 = time10;
                    }
                }
                // Zeroing uses the same TimeSpan-based KeyTime for every property, so after a
                // zeroed load, a percent or paced KeyTime from the dictionary is not preserved in
                // form either.
                var tempD8 = tempResource["KeyTimeD8"];
                if (tempD8 is KeyTime timeD8)
                {
                    if (IsZero)
                    {
                        KeyTimeD8 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTimeD8 = timeD8;
                    }
                }
                var key8 = tempResource["KeyTime8"];
                if (key8 is KeyTime time8)
                {
                    if (IsZero)
                    {
                        KeyTime8 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTime8 = time8;
                    }

                }
                // A dictionary entry that already holds a zero time and the IsZero substitution
                // give the same property value; the flag only changes entries that are present and
                // non-zero.
                var tempD17= tempResource["KeyTimeD17"];
                if (tempD17 is KeyTime timeD17)
                {
                    if (IsZero)
                    {
                        KeyTimeD17 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTimeD17 = timeD17;
                    }
                }
                var key19 = tempResource["KeyTime19"];
                if (key19 is KeyTime time19)
                {
                    if (IsZero)
                    {
                        KeyTime19 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTime19 = time19;
                    }

                }
                var key18 = tempResource["KeyTime18"];
                if (key18 is KeyTime time18)
                {
                    if (IsZero)
                    {
                        KeyTime18 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTime18 = time18;
                    }

                }
                // key126 reads the KeyTime12D6 entry and assigns KeyTime12D6; the key string and
                // the property must change together if either is renamed.
                var key126 = tempResource["KeyTime12D6"];
                if (key126 is KeyTime time12D6)
                {
                    if (IsZero)
                    {
                        KeyTime12D6 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTime12D6 = time12D6;
                    }
                }
                var key3 = tempResource["KeyTime3"];
                if (key3 is KeyTime time3)
                {
                    if (IsZero)
                    {
                        KeyTime3 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTime3 = time3;
                    }

                }
                var key13 = tempResource["KeyTime13"];
                if (key13 is KeyTime time13)
                {
                    if (IsZero)
                    {
                        KeyTime13 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTime13 = time13;
                    }

                }
                var key9 = tempResource["KeyTime9"];
                if (key9 is KeyTime time9)
                {
                    if (IsZero)
                    {
                        KeyTime9 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTime9 = time9;
                    }
                }
                // Each SetValue here runs on the thread that assigned Source, so a load started
                // off that thread fails at the first key that is found.
                var tempD18 = tempResource["KeyTimeD18"];
                if (tempD18 is KeyTime timeD18)
                {
                    if (IsZero)
                    {
                        KeyTimeD18 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTimeD18 = timeD18;
                    }
                }
                var tempD3 = tempResource["KeyTimeD3"];
                if (tempD3 is KeyTime timeD3)
                {
                    if (IsZero)
                    {
                        KeyTimeD3 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTimeD3 = timeD3;
                    }

                }
                // If a load throws partway, for example at a SetValue, the properties assigned in
                // earlier blocks keep their new values and the later ones keep their old ones.
                var key5 = tempResource["KeyTime5"];
                if (key5 is KeyTime time5)
                {
                    if (IsZero)
                    {
                        KeyTime5 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTime5 = time5;
                    }
                }
                var tempD7 = tempResource["KeyTimeD7"];
                if (tempD7 is KeyTime timeD7)
                {
                    if (IsZero)
                    {
                        KeyTimeD7 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTimeD7 = timeD7;
                    }
                }
                var tempD15 = tempResource["KeyTimeD15"];
                if (tempD15 is KeyTime timeD15)
                {
                    if (IsZero)
                    {
                        KeyTimeD15 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTimeD15 = timeD15;
                    }

                }
                var tempD5 = tempResource["KeyTimeD5"];
                if (tempD5 is KeyTime timeD5)
                {
                    if (IsZero)
                    {
                        KeyTimeD5 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTimeD5 = timeD5;
                    }

                }
                var tempD4 = tempResource["KeyTimeD4"];
                if (tempD4 is KeyTime timeD4)
                {
                    if (IsZero)
                    {
                        KeyTimeD4 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTimeD4 = timeD4;
                    }
                }
                // key105 reads the KeyTime10D5 entry; as in every block, the target property is
                // named exactly like the key.
                var key105 = tempResource["KeyTime10D5"];
                if (key105 is KeyTime time10D5)
                {
                    if (IsZero)
                    {
                        KeyTime10D5 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTime10D5 = time10D5;
                    }

                }
                var tempD2 = tempResource["KeyTimeD2"];
                if (tempD2 is KeyTime timeD2)
                {
                    if (IsZero)
                    {
                        KeyTimeD2 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTimeD2 = timeD2;
                    }
                }
                // This is the last lookup. When the setter returns, every key found has been
                // applied; no event signals completion, so code that needs the values should read
                // them after assigning Source.
                var tempD1 = tempResource["KeyTimeD1"];
                if (tempD1 is KeyTime timeD1)
                {
                    if (IsZero)
                    {
                        KeyTimeD1 = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        KeyTimeD1 = timeD1;
                    }
                }
            }
        }
    }
}
