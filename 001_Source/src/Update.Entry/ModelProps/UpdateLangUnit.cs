/*
 * Holds the updater's interface strings as WPF dependency properties that UI elements can bind to.
 * Assigning a new Source loads a ResourceDictionary, either from a path containing "xaml" or from
 * a culture-named file in this assembly's Language folder, and falls back to en-US.xaml when that
 * load throws. The setter then copies each of the 21 labels from the key spelled like its
 * property. On the way it turns the literal text "x:Null" into an empty string and, when
 * UpdateLanguageManager.IsForeignVersion is true, rewrites the second and last ReplaceStrs entries
 * to the first. A label whose key is missing or not a string keeps its previous value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Update.Entry.Base;

namespace Update.Entry
{
    /// <summary>
    /// 语言配置类
    /// <para>这一语言配置文件标识符，系统定义原则为语言缩写+_+国家缩写，如简体中文：zh-CN，繁体中文：zh-TW，英文：en-US</para>
    /// </summary>
    public class UpdateLangUnit : DependencyObject
    {
        #region 依赖属性==========================================================================
        /// <summary>
        /// 取消下载
        /// </summary>
        public string StringLabel_CancelDownload
        {
            // Returns null until a loaded dictionary supplies this label, because every label
            // property here is registered with no default value. XAML bindings read the dependency
            // property directly and do not pass through this getter.
            get { return (string)GetValue(StringLabel_CancelDownloadProperty); }
            // The Source setter assigns through these CLR wrappers, so any logic added to a
            // wrapper setter runs on every language load.
            set { SetValue(StringLabel_CancelDownloadProperty, value); }
        }

        /// <summary>
        /// TELBEZO
        /// </summary>
        public string StringLabel_TELBEZO
        {
            // Filled from the key "StringLabel_TELBEZO" in the same way as every other label; the
            // code gives this label no special handling even though its name matches the first
            // ReplaceStrs entry.
            get { return (string)GetValue(StringLabel_TELBEZOProperty); }
            set { SetValue(StringLabel_TELBEZOProperty, value); }
        }

        /// <summary>
        /// 下载标题
        /// </summary>
        public string StringLabel_DownTitle
        {
            // Each label is read from the key spelled exactly like its property name. A misspelled
            // key in a language dictionary raises no error; the label simply stays at its old
            // value, or at null if nothing was ever loaded.
            get { return (string)GetValue(StringLabel_DownTitleProperty); }
            set { SetValue(StringLabel_DownTitleProperty, value); }
        }

        /// <summary>
        /// 想法
        /// </summary>
        public string StringLabel_Idea
        {
            get { return (string)GetValue(StringLabel_IdeaProperty); }
            set { SetValue(StringLabel_IdeaProperty, value); }
        }

        /// <summary>
        /// 回滚
        /// </summary>
        public string StringLabel_Rollback
        {
            get { return (string)GetValue(StringLabel_RollbackProperty); }
            set { SetValue(StringLabel_RollbackProperty, value); }
        }

        /// <summary>
        /// 版权声明
        /// </summary>
        public string StringLabel_SG
        {
            get { return (string)GetValue(StringLabel_SGProperty); }
            set { SetValue(StringLabel_SGProperty, value); }
        }

        /// <summary>
        /// 跳过升级
        /// </summary>
        public string StringLabel_SkipUpdate
        {
            get { return (string)GetValue(StringLabel_SkipUpdateProperty); }
            set { SetValue(StringLabel_SkipUpdateProperty, value); }
        }

        /// <summary>
        /// 提示
        /// </summary>
        public string StringLabel_Tips
        {
            get { return (string)GetValue(StringLabel_TipsProperty); }
            set { SetValue(StringLabel_TipsProperty, value); }
        }

        /// <summary>
        /// 更新和重新启动
        /// </summary>
        public string StringLabel_UpdateAndRestart
        {
            // Like every label, this one changes only while the Source setter runs, so it reflects
            // whichever dictionary was loaded last.
            get { return (string)GetValue(StringLabel_UpdateAndRestartProperty); }
            set { SetValue(StringLabel_UpdateAndRestartProperty, value); }
        }

        /// <summary>
        /// 更新完成
        /// </summary>
        public string StringLabel_UpdateComplete
        {
            get { return (string)GetValue(StringLabel_UpdateCompleteProperty); }
            set { SetValue(StringLabel_UpdateCompleteProperty, value); }
        }

        /// <summary>
        /// 更新下载
        /// </summary>
        public string StringLabel_UpdateDownload
        {
            get { return (string)GetValue(StringLabel_UpdateDownloadProperty); }
            set { SetValue(StringLabel_UpdateDownloadProperty, value); }
        }

        /// <summary>
        /// 更新正在下载
        /// </summary>
        public string StringLabel_UpdateDownloading
        {
            get { return (string)GetValue(StringLabel_UpdateDownloadingProperty); }
            set { SetValue(StringLabel_UpdateDownloadingProperty, value); }
        }

        /// <summary>
        /// 默认说明
        /// </summary>
        public string StringLabel_UpdateExplain
        {
            get { return (string)GetValue(StringLabel_UpdateExplainProperty); }
            set { SetValue(StringLabel_UpdateExplainProperty, value); }
        }

        /// <summary>
        /// 更新文件
        /// </summary>
        public string StringLabel_UpdateFiles
        {
            get { return (string)GetValue(StringLabel_UpdateFilesProperty); }
            set { SetValue(StringLabel_UpdateFilesProperty, value); }
        }

        /// <summary>
        /// CTC更新立即
        /// </summary>
        public string StringLabel_UpdateImmediately
        {
            // Its wording is whatever the loaded dictionary holds for
            // "StringLabel_UpdateImmediately", after the same "x:Null" and ReplaceStrs handling
            // that applies to the other labels.
            get { return (string)GetValue(StringLabel_UpdateImmediatelyProperty); }
            set { SetValue(StringLabel_UpdateImmediatelyProperty, value); }
        }

        /// <summary>
        /// 更新以重启
        /// </summary>
        public string StringLabel_UpdateToRestart
        {
            get { return (string)GetValue(StringLabel_UpdateToRestartProperty); }
            set { SetValue(StringLabel_UpdateToRestartProperty, value); }
        }

        /// <summary>
        /// 当前版本升级
        /// </summary>
        public string StringLabel_UpdateVersion
        {
            get { return (string)GetValue(StringLabel_UpdateVersionProperty); }
            set { SetValue(StringLabel_UpdateVersionProperty, value); }
        }

        /// <summary>
        /// 成为CTC更新版本
        /// </summary>
        public string StringLabel_UpdateVersionString
        {
            get { return (string)GetValue(StringLabel_UpdateVersionStringProperty); }
            set { SetValue(StringLabel_UpdateVersionStringProperty, value); }
        }

        /// <summary>
        /// CTC正在更新
        /// </summary>
        public string StringLabel_Updating
        {
            get { return (string)GetValue(StringLabel_UpdatingProperty); }
            set { SetValue(StringLabel_UpdatingProperty, value); }
        }

        /// <summary>
        /// 版本更新
        /// </summary>
        public string StringLabel_VersionUpdate
        {
            get { return (string)GetValue(StringLabel_VersionUpdateProperty); }
            set { SetValue(StringLabel_VersionUpdateProperty, value); }
        }

        /// <summary>
        /// 等
        /// </summary>
        public string StringLabel_Wait
        {
            // The last label loaded by the Source setter, which processes the labels in the order
            // the properties are declared.
            get { return (string)GetValue(StringLabel_WaitProperty); }
            set { SetValue(StringLabel_WaitProperty, value); }
        }


        /// <summary>
        /// No PropertyMetadata is passed, so the default is null and no change callback or coercion
        /// runs. The registered name, the CLR property name and the literal key read in the Source
        /// setter are all spelled the same, so renaming a label means changing all three, along
        /// with the key in each language dictionary.
        /// </summary>
        public static readonly DependencyProperty StringLabel_CancelDownloadProperty = DependencyProperty.Register("StringLabel_CancelDownload", typeof(string), typeof(UpdateLangUnit));

        public static readonly DependencyProperty StringLabel_TELBEZOProperty = DependencyProperty.Register("StringLabel_TELBEZO", typeof(string), typeof(UpdateLangUnit));

        public static readonly DependencyProperty StringLabel_DownTitleProperty = DependencyProperty.Register("StringLabel_DownTitle", typeof(string), typeof(UpdateLangUnit));

        public static readonly DependencyProperty StringLabel_IdeaProperty = DependencyProperty.Register("StringLabel_Idea", typeof(string), typeof(UpdateLangUnit));

        public static readonly DependencyProperty StringLabel_RollbackProperty = DependencyProperty.Register("StringLabel_Rollback", typeof(string), typeof(UpdateLangUnit));

        public static readonly DependencyProperty StringLabel_SGProperty = DependencyProperty.Register("StringLabel_SG", typeof(string), typeof(UpdateLangUnit));

        public static readonly DependencyProperty StringLabel_SkipUpdateProperty = DependencyProperty.Register("StringLabel_SkipUpdate", typeof(string), typeof(UpdateLangUnit));

        public static readonly DependencyProperty StringLabel_TipsProperty = DependencyProperty.Register("StringLabel_Tips", typeof(string), typeof(UpdateLangUnit));

        public static readonly DependencyProperty StringLabel_UpdateAndRestartProperty = DependencyProperty.Register("StringLabel_UpdateAndRestart", typeof(string), typeof(UpdateLangUnit));

        public static readonly DependencyProperty StringLabel_UpdateCompleteProperty = DependencyProperty.Register("StringLabel_UpdateComplete", typeof(string), typeof(UpdateLangUnit));

        /// <summary>
        /// Registering the same name twice for the same owner type throws ArgumentException during
        /// type initialization, so every label needs a distinct name.
        /// </summary>
        public static readonly DependencyProperty StringLabel_UpdateDownloadProperty = DependencyProperty.Register("StringLabel_UpdateDownload", typeof(string), typeof(UpdateLangUnit));

        public static readonly DependencyProperty StringLabel_UpdateDownloadingProperty = DependencyProperty.Register("StringLabel_UpdateDownloading", typeof(string), typeof(UpdateLangUnit));

        public static readonly DependencyProperty StringLabel_UpdateExplainProperty = DependencyProperty.Register("StringLabel_UpdateExplain", typeof(string), typeof(UpdateLangUnit));

        public static readonly DependencyProperty StringLabel_UpdateFilesProperty = DependencyProperty.Register("StringLabel_UpdateFiles", typeof(string), typeof(UpdateLangUnit));

        public static readonly DependencyProperty StringLabel_UpdateImmediatelyProperty = DependencyProperty.Register("StringLabel_UpdateImmediately", typeof(string), typeof(UpdateLangUnit));

        public static readonly DependencyProperty StringLabel_UpdateToRestartProperty = DependencyProperty.Register("StringLabel_UpdateToRestart", typeof(string), typeof(UpdateLangUnit));

        public static readonly DependencyProperty StringLabel_UpdateVersionProperty = DependencyProperty.Register("StringLabel_UpdateVersion", typeof(string), typeof(UpdateLangUnit));

        public static readonly DependencyProperty StringLabel_UpdateVersionStringProperty = DependencyProperty.Register("StringLabel_UpdateVersionString", typeof(string), typeof(UpdateLangUnit));

        public static readonly DependencyProperty StringLabel_UpdatingProperty = DependencyProperty.Register("StringLabel_Updating", typeof(string), typeof(UpdateLangUnit));

        public static readonly DependencyProperty StringLabel_VersionUpdateProperty = DependencyProperty.Register("StringLabel_VersionUpdate", typeof(string), typeof(UpdateLangUnit));

        /// <summary>
        /// These static readonly identifiers are initialized before any instance exists, so all 21
        /// are registered by the time either constructor sets Source.
        /// </summary>
        public static readonly DependencyProperty StringLabel_WaitProperty = DependencyProperty.Register("StringLabel_Wait", typeof(string), typeof(UpdateLangUnit));

        #endregion


        /// <summary>
        /// Backing store for Source. Only the Source setter writes it, and the setter compares
        /// against it to decide whether to reload.
        /// </summary>
        private Uri _Source;

        //需要替换的语言词
        public List<string> ReplaceStrs = new List<string>() { "TELBEZO", "范例软件", "샘플앱" };

        /// <summary>
        /// Leaves Source null, so every label stays null until Source is assigned.
        /// </summary>
        public UpdateLangUnit()
        {

        }

        public UpdateLangUnit(Uri langUri)
        {
            // Assigns through the property rather than the field, so the dictionary is loaded and
            // the labels are filled before the constructor returns. A null langUri matches the
            // null field, so nothing happens.
            this.Source = langUri;
        }

        /// <summary>
        /// 是否是初始化的空更新包
        /// </summary>
        public bool IsZero { get; set; }

        /// <summary>
        /// 加载语言资源包Uri
        /// </summary>
        public Uri Source
        {
            // Returns the last assigned Uri even when its own dictionary failed to load and the
            // English one was used instead.
            get
            {
                return _Source;
            }
            set
            {
                // Uri's equality operator compares values, so assigning an equal Uri, or the same
                // instance, skips the reload entirely. To reapply changed IsForeignVersion or
                // ReplaceStrs settings, a different Uri must be assigned first.
                if (_Source != value)
                {
                    // The field is stored before loading. If the fallback load below also throws,
                    // the setter exits with the new Uri already recorded and no label changed, and
                    // assigning that same Uri again will not retry.
                    _Source = value;
                    // Assigning null only clears the stored Uri; the labels keep whatever the
                    // previous language set.
                    if (Source != null)
                    {
                        ResourceDictionary rs = new ResourceDictionary();

                        // Ordinal, case-sensitive substring test. A Uri such as
                        // "/Update.Entry;component/Language/zh-CN.xaml" is loaded as given. Values
                        // like "fr-FR" or "EN.XAML" take the culture-name branch instead.
                        if (Source.OriginalString.Contains("xaml"))//自定义的语言包
                        {
                            try
                            {
                                // LoadComponent resolves the Uri as a compiled XAML resource of an
                                // assembly, using the same component path form as the fallback
                                // below. The "as" cast keeps the result only if its root is a
                                // ResourceDictionary.
                                rs = Application.LoadComponent(Source) as ResourceDictionary;
                            }
                            catch
                            {
                                // Any exception from the custom load, such as a missing resource
                                // or malformed XAML, switches to the English dictionary built into
                                // this assembly. This call has no catch of its own, so a failure
                                // here propagates out of the setter.
                                rs = Application.LoadComponent(new Uri("/Update.Entry;component/Language/en-US.xaml", UriKind.RelativeOrAbsolute)) as ResourceDictionary;
                            }
                        }
                        else
                        {
                            try
                            {
                                // string.Format calls Uri.ToString(), so a culture name like
                                // "zh-TW" becomes "/Update.Entry;component/Language/zh-TW.xaml".
                                // Source must hold only the bare culture name. For example,
                                // "EN.XAML", which missed the case-sensitive test above, would
                                // become "EN.XAML.xaml" here and, unless such a resource exists,
                                // end up in the fallback.
                                rs = Application.LoadComponent(new Uri(string.Format("/Update.Entry;component/Language/{0}.xaml", Source), UriKind.RelativeOrAbsolute)) as ResourceDictionary;


                            }
                            catch
                            {
                                // Same English fallback as above, also outside any try. For
                                // example, "ja-JP" with no ja-JP.xaml resource shows English
                                // labels, while Source still reports "ja-JP".
                                rs = Application.LoadComponent(new Uri("/Update.Entry;component/Language/en-US.xaml", UriKind.RelativeOrAbsolute)) as ResourceDictionary;
                            }
                        }

                        #region StringLabel_CancelDownload
                        // ResourceDictionary's indexer returns null for an absent key instead of
                        // throwing, and it also searches MergedDictionaries. A dictionary can
                        // therefore pull shared labels in through merging, and a key found nowhere
                        // simply fails the null check below.
                        object tb_StringLabel_CancelDownload = rs["StringLabel_CancelDownload"];

                        // The "as" cast also yields null for a non-string resource, such as a
                        // number or an element stored under this key, and that label is skipped
                        // the same way.
                        string Str_StringLabel_CancelDownload = tb_StringLabel_CancelDownload as string;

                        // Skipping rather than clearing means that switching to a dictionary that
                        // lacks this key leaves the previous language's text in place. An entry
                        // written with the {x:Null} markup extension is a real null and is skipped
                        // the same way; only the literal text "x:Null" clears the label.
                        if (Str_StringLabel_CancelDownload != null)
                        {
                            // The comparison is exact, ordinal and case-sensitive, so "X:null"
                            // would be shown as text. ToString on a string returns the same
                            // instance and adds no conversion.
                            if (Str_StringLabel_CancelDownload.ToString() == "x:Null")
                            {
                                StringLabel_CancelDownload = "";
                            }
                            else
                            {
                                // IsForeignVersion is read at load time, once per label. Any stops
                                // at the first ReplaceStrs entry found. A text that contains only
                                // the first entry also passes, and the replacements below then
                                // leave it unchanged.
                                if (UpdateLanguageManager.IsForeignVersion && ReplaceStrs.Any(str => Str_StringLabel_CancelDownload.Contains(str)))
                                {
                                    // Replaces the second list entry with the first, then the last
                                    // entry with the first. With the initial list, "Open <second
                                    // entry>" becomes "Open TELBEZO". ReplaceStrs needs at least
                                    // two entries, because with fewer, Skip(1).First() throws
                                    // InvalidOperationException. A second or last entry that is
                                    // empty makes String.Replace throw ArgumentException.
                                    Str_StringLabel_CancelDownload = Str_StringLabel_CancelDownload.Replace(ReplaceStrs.Skip(1).First(), ReplaceStrs.First()).Replace(ReplaceStrs.Last(), ReplaceStrs.First());
                                }

                                // Setting the value through the wrapper raises the
                                // dependency-property change, so bindings on
                                // StringLabel_CancelDownload update.
                                StringLabel_CancelDownload = Str_StringLabel_CancelDownload.ToString();
                            }
                        }
                        #endregion

                        #region StringLabel_TELBEZO
                        // The same pattern repeats once per label. To add a label, register a
                        // property, add its wrapper and copy this block, renaming the key and
                        // every local, including the one captured inside the Any lambda.
                        object tb_StringLabel_TELBEZO = rs["StringLabel_TELBEZO"];

                        string Str_StringLabel_TELBEZO = tb_StringLabel_TELBEZO as string;

                        if (Str_StringLabel_TELBEZO != null)
                        {
                            if (Str_StringLabel_TELBEZO.ToString() == "x:Null")
                            {
                                StringLabel_TELBEZO = "";
                            }
                            else
                            {
                                // IsForeignVersion is static. Changing it after a load does not
                                // rewrite labels that are already set; only the next change of
                                // Source applies the new setting.
                                if (UpdateLanguageManager.IsForeignVersion && ReplaceStrs.Any(str => Str_StringLabel_TELBEZO.Contains(str)))
                                {
                                    Str_StringLabel_TELBEZO = Str_StringLabel_TELBEZO.Replace(ReplaceStrs.Skip(1).First(), ReplaceStrs.First()).Replace(ReplaceStrs.Last(), ReplaceStrs.First());
                                }

                                StringLabel_TELBEZO = Str_StringLabel_TELBEZO.ToString();
                            }
                        }
                        #endregion

                        #region StringLabel_DownTitle
                        // DependencyObject has thread affinity, so this setter and every label
                        // assignment in it must run on the thread that created the instance, or
                        // SetValue throws InvalidOperationException.
                        object tb_StringLabel_DownTitle = rs["StringLabel_DownTitle"];

                        string Str_StringLabel_DownTitle = tb_StringLabel_DownTitle as string;

                        if (Str_StringLabel_DownTitle != null)
                        {
                            if (Str_StringLabel_DownTitle.ToString() == "x:Null")
                            {
                                StringLabel_DownTitle = "";
                            }
                            else
                            {
                                // When IsForeignVersion is false, a DownTitle text that contains
                                // the second or last entry is stored exactly as it is written in
                                // the dictionary.
                                if (UpdateLanguageManager.IsForeignVersion && ReplaceStrs.Any(str => Str_StringLabel_DownTitle.Contains(str)))
                                {
                                    Str_StringLabel_DownTitle = Str_StringLabel_DownTitle.Replace(ReplaceStrs.Skip(1).First(), ReplaceStrs.First()).Replace(ReplaceStrs.Last(), ReplaceStrs.First());
                                }

                                StringLabel_DownTitle = Str_StringLabel_DownTitle.ToString();
                            }
                        }
                        #endregion

                        #region StringLabel_Idea
                        object tb_StringLabel_Idea = rs["StringLabel_Idea"];

                        string Str_StringLabel_Idea = tb_StringLabel_Idea as string;

                        if (Str_StringLabel_Idea != null)
                        {
                            if (Str_StringLabel_Idea.ToString() == "x:Null")
                            {
                                StringLabel_Idea = "";
                            }
                            else
                            {
                                // String.Contains is ordinal and case-sensitive, so a differently
                                // cased spelling of an entry neither triggers this branch nor gets
                                // replaced.
                                if (UpdateLanguageManager.IsForeignVersion && ReplaceStrs.Any(str => Str_StringLabel_Idea.Contains(str)))
                                {
                                    Str_StringLabel_Idea = Str_StringLabel_Idea.Replace(ReplaceStrs.Skip(1).First(), ReplaceStrs.First()).Replace(ReplaceStrs.Last(), ReplaceStrs.First());
                                }

                                StringLabel_Idea = Str_StringLabel_Idea.ToString();
                            }
                        }
                        #endregion

                        #region StringLabel_Rollback
                        object tb_StringLabel_Rollback = rs["StringLabel_Rollback"];

                        string Str_StringLabel_Rollback = tb_StringLabel_Rollback as string;

                        if (Str_StringLabel_Rollback != null)
                        {
                            if (Str_StringLabel_Rollback.ToString() == "x:Null")
                            {
                                StringLabel_Rollback = "";
                            }
                            else
                            {
                                // Example with the flag on and the initial list: "Roll back <last
                                // entry>" is stored as "Roll back TELBEZO".
                                if (UpdateLanguageManager.IsForeignVersion && ReplaceStrs.Any(str => Str_StringLabel_Rollback.Contains(str)))
                                {
                                    Str_StringLabel_Rollback = Str_StringLabel_Rollback.Replace(ReplaceStrs.Skip(1).First(), ReplaceStrs.First()).Replace(ReplaceStrs.Last(), ReplaceStrs.First());
                                }

                                StringLabel_Rollback = Str_StringLabel_Rollback.ToString();
                            }
                        }
                        #endregion

                        #region StringLabel_SG
                        object tb_StringLabel_SG = rs["StringLabel_SG"];

                        string Str_StringLabel_SG = tb_StringLabel_SG as string;

                        if (Str_StringLabel_SG != null)
                        {
                            if (Str_StringLabel_SG.ToString() == "x:Null")
                            {
                                StringLabel_SG = "";
                            }
                            else
                            {
                                // String.Replace rewrites every occurrence, not just the first.
                                // For example, "<second entry> and <second entry>" becomes
                                // "TELBEZO and TELBEZO".
                                if (UpdateLanguageManager.IsForeignVersion && ReplaceStrs.Any(str => Str_StringLabel_SG.Contains(str)))
                                {
                                    Str_StringLabel_SG = Str_StringLabel_SG.Replace(ReplaceStrs.Skip(1).First(), ReplaceStrs.First()).Replace(ReplaceStrs.Last(), ReplaceStrs.First());
                                }

                                StringLabel_SG = Str_StringLabel_SG.ToString();
                            }
                        }
                        #endregion

                        #region StringLabel_SkipUpdate
                        object tb_StringLabel_SkipUpdate = rs["StringLabel_SkipUpdate"];

                        string Str_StringLabel_SkipUpdate = tb_StringLabel_SkipUpdate as string;

                        if (Str_StringLabel_SkipUpdate != null)
                        {
                            if (Str_StringLabel_SkipUpdate.ToString() == "x:Null")
                            {
                                StringLabel_SkipUpdate = "";
                            }
                            else
                            {
                                // The second entry is replaced before the last. Because both map
                                // to the first entry, the order matters only if one entry occurs
                                // inside the other.
                                if (UpdateLanguageManager.IsForeignVersion && ReplaceStrs.Any(str => Str_StringLabel_SkipUpdate.Contains(str)))
                                {
                                    Str_StringLabel_SkipUpdate = Str_StringLabel_SkipUpdate.Replace(ReplaceStrs.Skip(1).First(), ReplaceStrs.First()).Replace(ReplaceStrs.Last(), ReplaceStrs.First());
                                }

                                StringLabel_SkipUpdate = Str_StringLabel_SkipUpdate.ToString();
                            }
                        }
                        #endregion

                        #region StringLabel_Tips
                        object tb_StringLabel_Tips = rs["StringLabel_Tips"];

                        string Str_StringLabel_Tips = tb_StringLabel_Tips as string;

                        if (Str_StringLabel_Tips != null)
                        {
                            if (Str_StringLabel_Tips.ToString() == "x:Null")
                            {
                                StringLabel_Tips = "";
                            }
                            else
                            {
                                // If the first entry itself contained the second, each pass would
                                // reinsert it, but Replace runs once per entry and does not loop,
                                // so the result still has a fixed length.
                                if (UpdateLanguageManager.IsForeignVersion && ReplaceStrs.Any(str => Str_StringLabel_Tips.Contains(str)))
                                {
                                    Str_StringLabel_Tips = Str_StringLabel_Tips.Replace(ReplaceStrs.Skip(1).First(), ReplaceStrs.First()).Replace(ReplaceStrs.Last(), ReplaceStrs.First());
                                }

                                StringLabel_Tips = Str_StringLabel_Tips.ToString();
                            }
                        }
                        #endregion

                        #region StringLabel_UpdateAndRestart
                        object tb_StringLabel_UpdateAndRestart = rs["StringLabel_UpdateAndRestart"];

                        string Str_StringLabel_UpdateAndRestart = tb_StringLabel_UpdateAndRestart as string;

                        if (Str_StringLabel_UpdateAndRestart != null)
                        {
                            if (Str_StringLabel_UpdateAndRestart.ToString() == "x:Null")
                            {
                                StringLabel_UpdateAndRestart = "";
                            }
                            else
                            {
                                // ReplaceStrs is a public, mutable list that is read on every
                                // load. With four entries, the third would trigger Any but never
                                // be replaced, because only Skip(1).First() and Last() are
                                // rewritten.
                                if (UpdateLanguageManager.IsForeignVersion && ReplaceStrs.Any(str => Str_StringLabel_UpdateAndRestart.Contains(str)))
                                {
                                    Str_StringLabel_UpdateAndRestart = Str_StringLabel_UpdateAndRestart.Replace(ReplaceStrs.Skip(1).First(), ReplaceStrs.First()).Replace(ReplaceStrs.Last(), ReplaceStrs.First());
                                }

                                StringLabel_UpdateAndRestart = Str_StringLabel_UpdateAndRestart.ToString();
                            }
                        }
                        #endregion

                        #region StringLabel_UpdateComplete
                        // Any is evaluated before Replace, so a text with no entry at all skips
                        // both Replace calls and is stored unchanged.
                        object tb_StringLabel_UpdateComplete = rs["StringLabel_UpdateComplete"];

                        string Str_StringLabel_UpdateComplete = tb_StringLabel_UpdateComplete as string;

                        if (Str_StringLabel_UpdateComplete != null)
                        {
                            if (Str_StringLabel_UpdateComplete.ToString() == "x:Null")
                            {
                                StringLabel_UpdateComplete = "";
                            }
                            else
                            {
                                if (UpdateLanguageManager.IsForeignVersion && ReplaceStrs.Any(str => Str_StringLabel_UpdateComplete.Contains(str)))
                                {
                                    Str_StringLabel_UpdateComplete = Str_StringLabel_UpdateComplete.Replace(ReplaceStrs.Skip(1).First(), ReplaceStrs.First()).Replace(ReplaceStrs.Last(), ReplaceStrs.First());
                                }

                                StringLabel_UpdateComplete = Str_StringLabel_UpdateComplete.ToString();
                            }
                        }
                        #endregion

                        #region StringLabel_UpdateDownload
                        // A dictionary may omit this key. The label then keeps the text of
                        // whichever language last supplied it, or null on the first load.
                        object tb_StringLabel_UpdateDownload = rs["StringLabel_UpdateDownload"];

                        string Str_StringLabel_UpdateDownload = tb_StringLabel_UpdateDownload as string;

                        if (Str_StringLabel_UpdateDownload != null)
                        {
                            if (Str_StringLabel_UpdateDownload.ToString() == "x:Null")
                            {
                                StringLabel_UpdateDownload = "";
                            }
                            else
                            {
                                // Each lambda captures only its own block's local. A copied block
                                // that still named another label's local inside Any would test the
                                // wrong text while replacing this one.
                                if (UpdateLanguageManager.IsForeignVersion && ReplaceStrs.Any(str => Str_StringLabel_UpdateDownload.Contains(str)))
                                {
                                    Str_StringLabel_UpdateDownload = Str_StringLabel_UpdateDownload.Replace(ReplaceStrs.Skip(1).First(), ReplaceStrs.First()).Replace(ReplaceStrs.Last(), ReplaceStrs.First());
                                }

                                StringLabel_UpdateDownload = Str_StringLabel_UpdateDownload.ToString();
                            }
                        }
                        #endregion

                        #region StringLabel_UpdateDownloading
                        object tb_StringLabel_UpdateDownloading = rs["StringLabel_UpdateDownloading"];

                        string Str_StringLabel_UpdateDownloading = tb_StringLabel_UpdateDownloading as string;

                        if (Str_StringLabel_UpdateDownloading != null)
                        {
                            if (Str_StringLabel_UpdateDownloading.ToString() == "x:Null")
                            {
                                StringLabel_UpdateDownloading = "";
                            }
                            else
                            {
                                // The substitution runs after the "x:Null" check, so a text equal
                                // to "x:Null" is never rewritten, even when the foreign flag is
                                // on.
                                if (UpdateLanguageManager.IsForeignVersion && ReplaceStrs.Any(str => Str_StringLabel_UpdateDownloading.Contains(str)))
                                {
                                    Str_StringLabel_UpdateDownloading = Str_StringLabel_UpdateDownloading.Replace(ReplaceStrs.Skip(1).First(), ReplaceStrs.First()).Replace(ReplaceStrs.Last(), ReplaceStrs.First());
                                }

                                StringLabel_UpdateDownloading = Str_StringLabel_UpdateDownloading.ToString();
                            }
                        }
                        #endregion

                        #region StringLabel_UpdateExplain
                        object tb_StringLabel_UpdateExplain = rs["StringLabel_UpdateExplain"];

                        string Str_StringLabel_UpdateExplain = tb_StringLabel_UpdateExplain as string;

                        if (Str_StringLabel_UpdateExplain != null)
                        {
                            if (Str_StringLabel_UpdateExplain.ToString() == "x:Null")
                            {
                                StringLabel_UpdateExplain = "";
                            }
                            else
                            {
                                // An empty string from the dictionary passes the null check and is
                                // neither "x:Null" nor contains any non-empty entry, so it is
                                // stored as an empty label.
                                if (UpdateLanguageManager.IsForeignVersion && ReplaceStrs.Any(str => Str_StringLabel_UpdateExplain.Contains(str)))
                                {
                                    Str_StringLabel_UpdateExplain = Str_StringLabel_UpdateExplain.Replace(ReplaceStrs.Skip(1).First(), ReplaceStrs.First()).Replace(ReplaceStrs.Last(), ReplaceStrs.First());
                                }

                                StringLabel_UpdateExplain = Str_StringLabel_UpdateExplain.ToString();
                            }
                        }
                        #endregion

                        #region StringLabel_UpdateFiles
                        object tb_StringLabel_UpdateFiles = rs["StringLabel_UpdateFiles"];

                        string Str_StringLabel_UpdateFiles = tb_StringLabel_UpdateFiles as string;

                        if (Str_StringLabel_UpdateFiles != null)
                        {
                            if (Str_StringLabel_UpdateFiles.ToString() == "x:Null")
                            {
                                StringLabel_UpdateFiles = "";
                            }
                            else
                            {
                                // The replacement result is kept in the same local before
                                // assignment, so the label receives only the final, fully
                                // substituted text and never an intermediate value.
                                if (UpdateLanguageManager.IsForeignVersion && ReplaceStrs.Any(str => Str_StringLabel_UpdateFiles.Contains(str)))
                                {
                                    Str_StringLabel_UpdateFiles = Str_StringLabel_UpdateFiles.Replace(ReplaceStrs.Skip(1).First(), ReplaceStrs.First()).Replace(ReplaceStrs.Last(), ReplaceStrs.First());
                                }

                                StringLabel_UpdateFiles = Str_StringLabel_UpdateFiles.ToString();
                            }
                        }
                        #endregion

                        #region StringLabel_UpdateImmediately
                        object tb_StringLabel_UpdateImmediately = rs["StringLabel_UpdateImmediately"];

                        string Str_StringLabel_UpdateImmediately = tb_StringLabel_UpdateImmediately as string;

                        if (Str_StringLabel_UpdateImmediately != null)
                        {
                            if (Str_StringLabel_UpdateImmediately.ToString() == "x:Null")
                            {
                                StringLabel_UpdateImmediately = "";
                            }
                            else
                            {
                                // Example when an entry is absent: with the flag on and a text of
                                // "Update now", no entry matches and the label becomes "Update
                                // now".
                                if (UpdateLanguageManager.IsForeignVersion && ReplaceStrs.Any(str => Str_StringLabel_UpdateImmediately.Contains(str)))
                                {
                                    Str_StringLabel_UpdateImmediately = Str_StringLabel_UpdateImmediately.Replace(ReplaceStrs.Skip(1).First(), ReplaceStrs.First()).Replace(ReplaceStrs.Last(), ReplaceStrs.First());
                                }

                                StringLabel_UpdateImmediately = Str_StringLabel_UpdateImmediately.ToString();
                            }
                        }
                        #endregion

                        #region StringLabel_UpdateToRestart
                        object tb_StringLabel_UpdateToRestart = rs["StringLabel_UpdateToRestart"];

                        string Str_StringLabel_UpdateToRestart = tb_StringLabel_UpdateToRestart as string;

                        if (Str_StringLabel_UpdateToRestart != null)
                        {
                            if (Str_StringLabel_UpdateToRestart.ToString() == "x:Null")
                            {
                                StringLabel_UpdateToRestart = "";
                            }
                            else
                            {
                                // A text made only of the last entry, such as "<last entry>",
                                // becomes exactly "TELBEZO".
                                if (UpdateLanguageManager.IsForeignVersion && ReplaceStrs.Any(str => Str_StringLabel_UpdateToRestart.Contains(str)))
                                {
                                    Str_StringLabel_UpdateToRestart = Str_StringLabel_UpdateToRestart.Replace(ReplaceStrs.Skip(1).First(), ReplaceStrs.First()).Replace(ReplaceStrs.Last(), ReplaceStrs.First());
                                }

                                StringLabel_UpdateToRestart = Str_StringLabel_UpdateToRestart.ToString();
                            }
                        }
                        #endregion

                        #region StringLabel_UpdateVersion
                        object tb_StringLabel_UpdateVersion = rs["StringLabel_UpdateVersion"];

                        string Str_StringLabel_UpdateVersion = tb_StringLabel_UpdateVersion as string;

                        if (Str_StringLabel_UpdateVersion != null)
                        {
                            if (Str_StringLabel_UpdateVersion.ToString() == "x:Null")
                            {
                                StringLabel_UpdateVersion = "";
                            }
                            else
                            {
                                // This block reads and writes only the UpdateVersion key and
                                // property; the other labels are unaffected by its outcome.
                                if (UpdateLanguageManager.IsForeignVersion && ReplaceStrs.Any(str => Str_StringLabel_UpdateVersion.Contains(str)))
                                {
                                    Str_StringLabel_UpdateVersion = Str_StringLabel_UpdateVersion.Replace(ReplaceStrs.Skip(1).First(), ReplaceStrs.First()).Replace(ReplaceStrs.Last(), ReplaceStrs.First());
                                }

                                StringLabel_UpdateVersion = Str_StringLabel_UpdateVersion.ToString();
                            }
                        }
                        #endregion

                        #region StringLabel_UpdateVersionString
                        object tb_StringLabel_UpdateVersionString = rs["StringLabel_UpdateVersionString"];

                        string Str_StringLabel_UpdateVersionString = tb_StringLabel_UpdateVersionString as string;

                        if (Str_StringLabel_UpdateVersionString != null)
                        {
                            if (Str_StringLabel_UpdateVersionString.ToString() == "x:Null")
                            {
                                StringLabel_UpdateVersionString = "";
                            }
                            else
                            {
                                // If the dictionary stores a formatted template here, the
                                // substitution runs on the raw template before any later
                                // formatting by other code sees it.
                                if (UpdateLanguageManager.IsForeignVersion && ReplaceStrs.Any(str => Str_StringLabel_UpdateVersionString.Contains(str)))
                                {
                                    Str_StringLabel_UpdateVersionString = Str_StringLabel_UpdateVersionString.Replace(ReplaceStrs.Skip(1).First(), ReplaceStrs.First()).Replace(ReplaceStrs.Last(), ReplaceStrs.First());
                                }

                                StringLabel_UpdateVersionString = Str_StringLabel_UpdateVersionString.ToString();
                            }
                        }
                        #endregion

                        #region StringLabel_Updating
                        object tb_StringLabel_Updating = rs["StringLabel_Updating"];

                        string Str_StringLabel_Updating = tb_StringLabel_Updating as string;

                        if (Str_StringLabel_Updating != null)
                        {
                            if (Str_StringLabel_Updating.ToString() == "x:Null")
                            {
                                StringLabel_Updating = "";
                            }
                            else
                            {
                                // Both Replace calls return new strings; the dictionary's stored
                                // value is left as loaded.
                                if (UpdateLanguageManager.IsForeignVersion && ReplaceStrs.Any(str => Str_StringLabel_Updating.Contains(str)))
                                {
                                    Str_StringLabel_Updating = Str_StringLabel_Updating.Replace(ReplaceStrs.Skip(1).First(), ReplaceStrs.First()).Replace(ReplaceStrs.Last(), ReplaceStrs.First());
                                }

                                StringLabel_Updating = Str_StringLabel_Updating.ToString();
                            }
                        }
                        #endregion

                        #region StringLabel_VersionUpdate
                        object tb_StringLabel_VersionUpdate = rs["StringLabel_VersionUpdate"];

                        string Str_StringLabel_VersionUpdate = tb_StringLabel_VersionUpdate as string;

                        if (Str_StringLabel_VersionUpdate != null)
                        {
                            if (Str_StringLabel_VersionUpdate.ToString() == "x:Null")
                            {
                                StringLabel_VersionUpdate = "";
                            }
                            else
                            {
                                // The result is set even when it equals the current value. The
                                // dependency-property system then raises no change, so bindings
                                // see nothing new.
                                if (UpdateLanguageManager.IsForeignVersion && ReplaceStrs.Any(str => Str_StringLabel_VersionUpdate.Contains(str)))
                                {
                                    Str_StringLabel_VersionUpdate = Str_StringLabel_VersionUpdate.Replace(ReplaceStrs.Skip(1).First(), ReplaceStrs.First()).Replace(ReplaceStrs.Last(), ReplaceStrs.First());
                                }

                                StringLabel_VersionUpdate = Str_StringLabel_VersionUpdate.ToString();
                            }
                        }
                        #endregion

                        #region StringLabel_Wait
                        // The final label; once its block completes, all keys the dictionary
                        // supplied are applied and the setter returns.
                        object tb_StringLabel_Wait = rs["StringLabel_Wait"];

                        string Str_StringLabel_Wait = tb_StringLabel_Wait as string;

                        if (Str_StringLabel_Wait != null)
                        {
                            if (Str_StringLabel_Wait.ToString() == "x:Null")
                            {
                                StringLabel_Wait = "";
                            }
                            else
                            {
                                if (UpdateLanguageManager.IsForeignVersion && ReplaceStrs.Any(str => Str_StringLabel_Wait.Contains(str)))
                                {
                                    // Same rule as the other labels: both replacements map onto
                                    // the first ReplaceStrs entry.
                                    Str_StringLabel_Wait = Str_StringLabel_Wait.Replace(ReplaceStrs.Skip(1).First(), ReplaceStrs.First()).Replace(ReplaceStrs.Last(), ReplaceStrs.First());
                                }

                                // Last assignment of the load. If an exception occurs before this
                                // point, the labels set by earlier blocks stay in the new
                                // language.
                                StringLabel_Wait = Str_StringLabel_Wait.ToString();
                            }
                        }
                        #endregion

                    }
                }
            }
        }
    }
}
