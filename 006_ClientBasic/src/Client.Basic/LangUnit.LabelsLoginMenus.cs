/*
 * Holds a run of UI text strings as properties of LangUnit, each a thin CLR wrapper that reads and
 * writes its value through the DependencyObject property store, keyed by a matching ...Property
 * identifier. The values live in that store and not in ordinary fields, so assigning a new string
 * through a setter makes WPF raise a change notification, and any element bound to the property
 * refreshes its text. The properties share no state other than that store and need no order of
 * calls. The names fall under the StringLabel_, StringLogin and StringMenu_ prefixes, sorted
 * case-insensitively within the class.
 */
using System.Windows;
namespace Client.Basic;

public partial class LangUnit : DependencyObject
{
    /// <summary>
    /// The getter casts the boxed object returned by GetValue to string. A null effective value
    /// passes through that cast as null, so a bound element shows no text instead of failing. The
    /// setter stores a local value, which outranks style and default-metadata values in WPF's value
    /// precedence until it is cleared.
    /// </summary>
    public string StringLabel_OCRTranslateShort
    {
        get { return (string)GetValue(StringLabel_OCRTranslateShortProperty); }
        set { SetValue(StringLabel_OCRTranslateShortProperty, value); }
    }
    /// <summary>
    /// Every property below follows this shape: the get and set bodies only call GetValue and
    /// SetValue. Keep them that way, because WPF bindings and XAML attribute assignment go straight
    /// to the dependency property and skip the CLR accessors, so any extra logic placed here would
    /// run only for code that calls the wrapper.
    /// </summary>
    public string StringLabel_OfflineVersion
    {
        get { return (string)GetValue(StringLabel_OfflineVersionProperty); }
        set { SetValue(StringLabel_OfflineVersionProperty, value); }
    }
    /// <summary>
    /// GetValue and SetValue both check the calling thread against the thread that owns this
    /// DependencyObject, which is a DispatcherObject. Reading or assigning this label, or any other
    /// here, from a background thread therefore throws InvalidOperationException; marshal the call
    /// through the object's Dispatcher first.
    /// </summary>
    public string StringLabel_OldPassword
    {
        get { return (string)GetValue(StringLabel_OldPasswordProperty); }
        set { SetValue(StringLabel_OldPasswordProperty, value); }
    }
    /// <summary>
    /// Assigning a string equal to the current effective value raises no change notification,
    /// because the property system compares the old and new values before it notifies. Re-setting
    /// the same text is cheap, but it will not force bound elements to refresh.
    /// </summary>
    public string StringLabel_Opacity
    {
        get { return (string)GetValue(StringLabel_OpacityProperty); }
        set { SetValue(StringLabel_OpacityProperty, value); }
    }
    /// <summary>
    /// Until a value is set, the getter yields the default from the property's registration
    /// metadata. The cast to string requires that default to be a string or null; any other type
    /// would throw InvalidCastException on the first read.
    /// </summary>
    public string StringLabel_Open
    {
        get { return (string)GetValue(StringLabel_OpenProperty); }
        set { SetValue(StringLabel_OpenProperty, value); }
    }
    /// <summary>
    /// A binding that names this property in its path resolves it by that exact name at run time.
    /// If the wrapper or its identifier is renamed, the binding fails without an exception and only
    /// writes a trace message, so search the markup for the old name first.
    /// </summary>
    public string StringLabel_OpenDir
    {
        get { return (string)GetValue(StringLabel_OpenDirProperty); }
        set { SetValue(StringLabel_OpenDirProperty, value); }
    }
    /// <summary>
    /// The identifier passed to GetValue and SetValue must be the one registered for this same
    /// name. If a wrapper were paired with another label's identifier, the code would still
    /// compile, but the two properties would silently read and write one shared value.
    /// </summary>
    public string StringLabel_OpenFile
    {
        get { return (string)GetValue(StringLabel_OpenFileProperty); }
        set { SetValue(StringLabel_OpenFileProperty, value); }
    }
    /// <summary>
    /// OpenOriginalDir, OpenOriginalFile and the OpenTargetDir and OpenTargetFile pair further down
    /// are four independent entries in the store. Setting one never changes the others.
    /// </summary>
    public string StringLabel_OpenOriginalDir
    {
        get { return (string)GetValue(StringLabel_OpenOriginalDirProperty); }
        set { SetValue(StringLabel_OpenOriginalDirProperty, value); }
    }
    public string StringLabel_OpenOriginalFile
    {
        get { return (string)GetValue(StringLabel_OpenOriginalFileProperty); }
        set { SetValue(StringLabel_OpenOriginalFileProperty, value); }
    }
    /// <summary>
    /// OpenS and OpenScreenWord share a prefix but are separate properties with separate
    /// identifiers. A binding path must give the full name, and the shorter name does not match the
    /// longer one.
    /// </summary>
    public string StringLabel_OpenS
    {
        get { return (string)GetValue(StringLabel_OpenSProperty); }
        set { SetValue(StringLabel_OpenSProperty, value); }
    }
    public string StringLabel_OpenScreenWord
    {
        get { return (string)GetValue(StringLabel_OpenScreenWordProperty); }
        set { SetValue(StringLabel_OpenScreenWordProperty, value); }
    }
    public string StringLabel_OpenTargetDir
    {
        get { return (string)GetValue(StringLabel_OpenTargetDirProperty); }
        set { SetValue(StringLabel_OpenTargetDirProperty, value); }
    }
    public string StringLabel_OpenTargetFile
    {
        get { return (string)GetValue(StringLabel_OpenTargetFileProperty); }
        set { SetValue(StringLabel_OpenTargetFileProperty, value); }
    }
    /// <summary>
    /// Bindings and code must spell Opration and OprationSuccessed exactly as declared here. A path
    /// with any other spelling finds no property and leaves its target empty.
    /// </summary>
    public string StringLabel_Opration
    {
        get { return (string)GetValue(StringLabel_OprationProperty); }
        set { SetValue(StringLabel_OprationProperty, value); }
    }
    public string StringLabel_OprationSuccessed
    {
        get { return (string)GetValue(StringLabel_OprationSuccessedProperty); }
        set { SetValue(StringLabel_OprationSuccessedProperty, value); }
    }
    public string StringLabel_OutputSet
    {
        get { return (string)GetValue(StringLabel_OutputSetProperty); }
        set { SetValue(StringLabel_OutputSetProperty, value); }
    }
    public string StringLabel_OutputSetTip
    {
        get { return (string)GetValue(StringLabel_OutputSetTipProperty); }
        set { SetValue(StringLabel_OutputSetTipProperty, value); }
    }
    /// <summary>
    /// Page and PageSize follow the same wrapper pattern. Neither setter validates or trims the
    /// assigned string, so whatever text a caller stores is exactly what a bound element shows.
    /// </summary>
    public string StringLabel_Page
    {
        get { return (string)GetValue(StringLabel_PageProperty); }
        set { SetValue(StringLabel_PageProperty, value); }
    }
    public string StringLabel_PageSize
    {
        get { return (string)GetValue(StringLabel_PageSizeProperty); }
        set { SetValue(StringLabel_PageSizeProperty, value); }
    }
    public string StringLabel_Password
    {
        get { return (string)GetValue(StringLabel_PasswordProperty); }
        set { SetValue(StringLabel_PasswordProperty, value); }
    }
    public string StringLabel_PatentVersion
    {
        get { return (string)GetValue(StringLabel_PatentVersionProperty); }
        set { SetValue(StringLabel_PatentVersionProperty, value); }
    }
    /// <summary>
    /// The order here shows the sort used throughout the class: Per100Page comes before Per10Page,
    /// because at the sixth character '0' sorts before 'P'. Per10Page, Per20Page and Per50Page then
    /// follow by digit, and PerFile comes last, since 'f' follows '5'.
    /// </summary>
    public string StringLabel_Per100Page
    {
        get { return (string)GetValue(StringLabel_Per100PageProperty); }
        set { SetValue(StringLabel_Per100PageProperty, value); }
    }
    public string StringLabel_Per10Page
    {
        get { return (string)GetValue(StringLabel_Per10PageProperty); }
        set { SetValue(StringLabel_Per10PageProperty, value); }
    }
    public string StringLabel_Per20Page
    {
        get { return (string)GetValue(StringLabel_Per20PageProperty); }
        set { SetValue(StringLabel_Per20PageProperty, value); }
    }
    public string StringLabel_Per50Page
    {
        get { return (string)GetValue(StringLabel_Per50PageProperty); }
        set { SetValue(StringLabel_Per50PageProperty, value); }
    }
    public string StringLabel_PerFile
    {
        get { return (string)GetValue(StringLabel_PerFileProperty); }
        set { SetValue(StringLabel_PerFileProperty, value); }
    }
    /// <summary>
    /// As with every wrapper here, a null assignment is stored as a local value and overrides the
    /// metadata default. Reading it back returns null, not the default, until ClearValue is called
    /// on the identifier.
    /// </summary>
    public string StringLabel_PleaseWaitting
    {
        get { return (string)GetValue(StringLabel_PleaseWaittingProperty); }
        set { SetValue(StringLabel_PleaseWaittingProperty, value); }
    }
    public string StringLabel_PreviousLevel
    {
        get { return (string)GetValue(StringLabel_PreviousLevelProperty); }
        set { SetValue(StringLabel_PreviousLevelProperty, value); }
    }
    public string StringLabel_ProVersion
    {
        get { return (string)GetValue(StringLabel_ProVersionProperty); }
        set { SetValue(StringLabel_ProVersionProperty, value); }
    }
    public string StringLabel_ProVersionChangedInfo
    {
        get { return (string)GetValue(StringLabel_ProVersionChangedInfoProperty); }
        set { SetValue(StringLabel_ProVersionChangedInfoProperty, value); }
    }
    public string StringLabel_PSelectDefaultProVersion
    {
        get { return (string)GetValue(StringLabel_PSelectDefaultProVersionProperty); }
        set { SetValue(StringLabel_PSelectDefaultProVersionProperty, value); }
    }
    /// <summary>
    /// Recent7 comes before ReConnecting because the comparison ignores case: the fourth characters
    /// 'e' and 'o' decide it. An ordinal comparison would put ReConnecting first, since 'C' sorts
    /// before 'c'. Follow the case-insensitive rule when inserting a new name.
    /// </summary>
    public string StringLabel_Recent7
    {
        get { return (string)GetValue(StringLabel_Recent7Property); }
        set { SetValue(StringLabel_Recent7Property, value); }
    }
    public string StringLabel_ReConnecting
    {
        get { return (string)GetValue(StringLabel_ReConnectingProperty); }
        set { SetValue(StringLabel_ReConnectingProperty, value); }
    }
    public string StringLabel_Refresh
    {
        get { return (string)GetValue(StringLabel_RefreshProperty); }
        set { SetValue(StringLabel_RefreshProperty, value); }
    }
    public string StringLabel_ReLogin
    {
        get { return (string)GetValue(StringLabel_ReLoginProperty); }
        set { SetValue(StringLabel_ReLoginProperty, value); }
    }
    public string StringLabel_RemainWords
    {
        get { return (string)GetValue(StringLabel_RemainWordsProperty); }
        set { SetValue(StringLabel_RemainWordsProperty, value); }
    }
    /// <summary>
    /// RemenberPasswordOrNot holds only display text. Its accessors apply no masking or storage
    /// rules to the assigned value.
    /// </summary>
    public string StringLabel_RemenberPasswordOrNot
    {
        get { return (string)GetValue(StringLabel_RemenberPasswordOrNotProperty); }
        set { SetValue(StringLabel_RemenberPasswordOrNotProperty, value); }
    }
    public string StringLabel_Replace
    {
        get { return (string)GetValue(StringLabel_ReplaceProperty); }
        set { SetValue(StringLabel_ReplaceProperty, value); }
    }
    public string StringLabel_ReplaceAll
    {
        get { return (string)GetValue(StringLabel_ReplaceAllProperty); }
        set { SetValue(StringLabel_ReplaceAllProperty, value); }
    }
    public string StringLabel_ReplaceAs
    {
        get { return (string)GetValue(StringLabel_ReplaceAsProperty); }
        set { SetValue(StringLabel_ReplaceAsProperty, value); }
    }
    public string StringLabel_Reset
    {
        get { return (string)GetValue(StringLabel_ResetProperty); }
        set { SetValue(StringLabel_ResetProperty, value); }
    }
    public string StringLabel_Restarting
    {
        get { return (string)GetValue(StringLabel_RestartingProperty); }
        set { SetValue(StringLabel_RestartingProperty, value); }
    }
    public string StringLabel_RightLeft
    {
        get { return (string)GetValue(StringLabel_RightLeftProperty); }
        set { SetValue(StringLabel_RightLeftProperty, value); }
    }
    /// <summary>
    /// Save is read through the getter like every other label. The returned string is the current
    /// effective value, so a later assignment from any source takes effect on the next read.
    /// </summary>
    public string StringLabel_Save
    {
        get { return (string)GetValue(StringLabel_SaveProperty); }
        set { SetValue(StringLabel_SaveProperty, value); }
    }
    public string StringLabel_ScreenWordTips
    {
        get { return (string)GetValue(StringLabel_ScreenWordTipsProperty); }
        set { SetValue(StringLabel_ScreenWordTipsProperty, value); }
    }
    public string StringLabel_SearchTime
    {
        get { return (string)GetValue(StringLabel_SearchTimeProperty); }
        set { SetValue(StringLabel_SearchTimeProperty, value); }
    }
    public string StringLabel_SelectFirstMemory
    {
        get { return (string)GetValue(StringLabel_SelectFirstMemoryProperty); }
        set { SetValue(StringLabel_SelectFirstMemoryProperty, value); }
    }
    public string StringLabel_SelectPdf
    {
        get { return (string)GetValue(StringLabel_SelectPdfProperty); }
        set { SetValue(StringLabel_SelectPdfProperty, value); }
    }
    public string StringLabel_SelectSplit
    {
        get { return (string)GetValue(StringLabel_SelectSplitProperty); }
        set { SetValue(StringLabel_SelectSplitProperty, value); }
    }
    public string StringLabel_SelectYourDomain
    {
        get { return (string)GetValue(StringLabel_SelectYourDomainProperty); }
        set { SetValue(StringLabel_SelectYourDomainProperty, value); }
    }
    /// <summary>
    /// Sensior, ServerLogo and Set keep the case-insensitive order: "sen" before "ser" before
    /// "set". Each wrapper's identifier follows the same name-plus-Property convention, so the
    /// order of identifiers mirrors the order of wrappers.
    /// </summary>
    public string StringLabel_Sensior
    {
        get { return (string)GetValue(StringLabel_SensiorProperty); }
        set { SetValue(StringLabel_SensiorProperty, value); }
    }
    public string StringLabel_ServerLogo
    {
        get { return (string)GetValue(StringLabel_ServerLogoProperty); }
        set { SetValue(StringLabel_ServerLogoProperty, value); }
    }
    public string StringLabel_Set
    {
        get { return (string)GetValue(StringLabel_SetProperty); }
        set { SetValue(StringLabel_SetProperty, value); }
    }
    /// <summary>
    /// SetTranslateFilePathAsDeskTop sorts after Set because Set is a prefix of it. The same prefix
    /// rule places StringLogin before the StringLogin_ members and ReplaceAll after Replace.
    /// </summary>
    public string StringLabel_SetTranslateFilePathAsDeskTop
    {
        get { return (string)GetValue(StringLabel_SetTranslateFilePathAsDeskTopProperty); }
        set { SetValue(StringLabel_SetTranslateFilePathAsDeskTopProperty, value); }
    }
    /// <summary>
    /// SGHistoryFiles comes after SetTranslateFilePathAsDeskTop because, ignoring case, "se" sorts
    /// before "sg". An ordinal comparison would reverse this, since 'G' sorts before 'e'.
    /// </summary>
    public string StringLabel_SGHistoryFiles
    {
        get { return (string)GetValue(StringLabel_SGHistoryFilesProperty); }
        set { SetValue(StringLabel_SGHistoryFilesProperty, value); }
    }
    public string StringLabel_ShiftToTranslateSet
    {
        get { return (string)GetValue(StringLabel_ShiftToTranslateSetProperty); }
        set { SetValue(StringLabel_ShiftToTranslateSetProperty, value); }
    }
    public string StringLabel_ShowIndex
    {
        get { return (string)GetValue(StringLabel_ShowIndexProperty); }
        set { SetValue(StringLabel_ShowIndexProperty, value); }
    }
    public string StringLabel_ShowSamples
    {
        get { return (string)GetValue(StringLabel_ShowSamplesProperty); }
        set { SetValue(StringLabel_ShowSamplesProperty, value); }
    }
    /// <summary>
    /// A long name costs nothing extra at run time. The property system looks it up through the
    /// identifier object, not the string, so only binding paths and markup depend on the exact
    /// text.
    /// </summary>
    public string StringLabel_ShowSelectProVersionsAfterLogined
    {
        get { return (string)GetValue(StringLabel_ShowSelectProVersionsAfterLoginedProperty); }
        set { SetValue(StringLabel_ShowSelectProVersionsAfterLoginedProperty, value); }
    }
    public string StringLabel_SketchStyle
    {
        get { return (string)GetValue(StringLabel_SketchStyleProperty); }
        set { SetValue(StringLabel_SketchStyleProperty, value); }
    }
    public string StringLabel_SkipUpdate
    {
        get { return (string)GetValue(StringLabel_SkipUpdateProperty); }
        set { SetValue(StringLabel_SkipUpdateProperty, value); }
    }
    public string StringLabel_Source
    {
        get { return (string)GetValue(StringLabel_SourceProperty); }
        set { SetValue(StringLabel_SourceProperty, value); }
    }
    public string StringLabel_SourceFile
    {
        get { return (string)GetValue(StringLabel_SourceFileProperty); }
        set { SetValue(StringLabel_SourceFileProperty, value); }
    }
    public string StringLabel_SourceFileLocation
    {
        get { return (string)GetValue(StringLabel_SourceFileLocationProperty); }
        set { SetValue(StringLabel_SourceFileLocationProperty, value); }
    }
    public string StringLabel_SourceLang
    {
        get { return (string)GetValue(StringLabel_SourceLangProperty); }
        set { SetValue(StringLabel_SourceLangProperty, value); }
    }
    public string StringLabel_SplitSet
    {
        get { return (string)GetValue(StringLabel_SplitSetProperty); }
        set { SetValue(StringLabel_SplitSetProperty, value); }
    }
    public string StringLabel_SplitSetTip
    {
        get { return (string)GetValue(StringLabel_SplitSetTipProperty); }
        set { SetValue(StringLabel_SplitSetTipProperty, value); }
    }
    /// <summary>
    /// Status shows the pattern again: no backing field exists, so reading the value any other way
    /// than through GetValue on this identifier would miss updates made by bindings or styles.
    /// </summary>
    public string StringLabel_Status
    {
        get { return (string)GetValue(StringLabel_StatusProperty); }
        set { SetValue(StringLabel_StatusProperty, value); }
    }
    public string StringLabel_Target
    {
        get { return (string)GetValue(StringLabel_TargetProperty); }
        set { SetValue(StringLabel_TargetProperty, value); }
    }
    public string StringLabel_TargetFile
    {
        get { return (string)GetValue(StringLabel_TargetFileProperty); }
        set { SetValue(StringLabel_TargetFileProperty, value); }
    }
    public string StringLabel_TargetLang
    {
        get { return (string)GetValue(StringLabel_TargetLangProperty); }
        set { SetValue(StringLabel_TargetLangProperty, value); }
    }
    public string StringLabel_Text
    {
        get { return (string)GetValue(StringLabel_TextProperty); }
        set { SetValue(StringLabel_TextProperty, value); }
    }
    public string StringLabel_TextFilterMask
    {
        get { return (string)GetValue(StringLabel_TextFilterMaskProperty); }
        set { SetValue(StringLabel_TextFilterMaskProperty, value); }
    }
    public string StringLabel_TextMask
    {
        get { return (string)GetValue(StringLabel_TextMaskProperty); }
        set { SetValue(StringLabel_TextMaskProperty, value); }
    }
    /// <summary>
    /// Theme, like its neighbours, is typed string at the CLR level. A binding that writes a
    /// non-string value to it passes through the dependency property, not this setter, so the cast
    /// in the getter is the first point where a wrong type would surface.
    /// </summary>
    public string StringLabel_Theme
    {
        get { return (string)GetValue(StringLabel_ThemeProperty); }
        set { SetValue(StringLabel_ThemeProperty, value); }
    }
    public string StringLabel_TimeAsc
    {
        get { return (string)GetValue(StringLabel_TimeAscProperty); }
        set { SetValue(StringLabel_TimeAscProperty, value); }
    }
    public string StringLabel_TimeDesc
    {
        get { return (string)GetValue(StringLabel_TimeDescProperty); }
        set { SetValue(StringLabel_TimeDescProperty, value); }
    }
    public string StringLabel_TimeOrder
    {
        get { return (string)GetValue(StringLabel_TimeOrderProperty); }
        set { SetValue(StringLabel_TimeOrderProperty, value); }
    }
    public string StringLabel_Today
    {
        get { return (string)GetValue(StringLabel_TodayProperty); }
        set { SetValue(StringLabel_TodayProperty, value); }
    }
    public string StringLabel_TopLeft
    {
        get { return (string)GetValue(StringLabel_TopLeftProperty); }
        set { SetValue(StringLabel_TopLeftProperty, value); }
    }
    /// <summary>
    /// Total and TotalAdded are separate store entries. Because the store compares values before
    /// notifying, assigning both the same text still sends each property its own change
    /// notification only on its first change.
    /// </summary>
    public string StringLabel_Total
    {
        get { return (string)GetValue(StringLabel_TotalProperty); }
        set { SetValue(StringLabel_TotalProperty, value); }
    }
    public string StringLabel_TotalAdded
    {
        get { return (string)GetValue(StringLabel_TotalAddedProperty); }
        set { SetValue(StringLabel_TotalAddedProperty, value); }
    }
    public string StringLabel_ToWebPostEdit
    {
        get { return (string)GetValue(StringLabel_ToWebPostEditProperty); }
        set { SetValue(StringLabel_ToWebPostEditProperty, value); }
    }
    public string StringLabel_ToWindow
    {
        get { return (string)GetValue(StringLabel_ToWindowProperty); }
        set { SetValue(StringLabel_ToWindowProperty, value); }
    }
    /// <summary>
    /// Translate heads a run of Translate-prefixed labels. Each one inserted into the run should
    /// keep the sorted position, for example TranslateQuality after TranslateLocalType because 'q'
    /// follows 'l'.
    /// </summary>
    public string StringLabel_Translate
    {
        get { return (string)GetValue(StringLabel_TranslateProperty); }
        set { SetValue(StringLabel_TranslateProperty, value); }
    }
    public string StringLabel_TranslateAgain
    {
        get { return (string)GetValue(StringLabel_TranslateAgainProperty); }
        set { SetValue(StringLabel_TranslateAgainProperty, value); }
    }
    public string StringLabel_TranslateFile
    {
        get { return (string)GetValue(StringLabel_TranslateFileProperty); }
        set { SetValue(StringLabel_TranslateFileProperty, value); }
    }
    public string StringLabel_TranslateFilePath
    {
        get { return (string)GetValue(StringLabel_TranslateFilePathProperty); }
        set { SetValue(StringLabel_TranslateFilePathProperty, value); }
    }
    public string StringLabel_TranslateLocalType
    {
        get { return (string)GetValue(StringLabel_TranslateLocalTypeProperty); }
        set { SetValue(StringLabel_TranslateLocalTypeProperty, value); }
    }
    public string StringLabel_TranslateQuality
    {
        get { return (string)GetValue(StringLabel_TranslateQualityProperty); }
        set { SetValue(StringLabel_TranslateQualityProperty, value); }
    }
    public string StringLabel_TranslateSet
    {
        get { return (string)GetValue(StringLabel_TranslateSetProperty); }
        set { SetValue(StringLabel_TranslateSetProperty, value); }
    }
    public string StringLabel_TranslateSetTip
    {
        get { return (string)GetValue(StringLabel_TranslateSetTipProperty); }
        set { SetValue(StringLabel_TranslateSetTipProperty, value); }
    }
    /// <summary>
    /// UgVersion comes before UILang because, ignoring case, 'g' sorts before 'i'. An ordinal
    /// comparison would also put it first only by accident of the second letter, so the
    /// case-insensitive rule is the one to follow.
    /// </summary>
    public string StringLabel_UgVersion
    {
        get { return (string)GetValue(StringLabel_UgVersionProperty); }
        set { SetValue(StringLabel_UgVersionProperty, value); }
    }
    public string StringLabel_UILang
    {
        get { return (string)GetValue(StringLabel_UILangProperty); }
        set { SetValue(StringLabel_UILangProperty, value); }
    }
    public string StringLabel_UncheckedAll
    {
        get { return (string)GetValue(StringLabel_UncheckedAllProperty); }
        set { SetValue(StringLabel_UncheckedAllProperty, value); }
    }
    /// <summary>
    /// The Update-prefixed group runs on to Updating. UpdateVersionString comes before Updating
    /// because "updatev" sorts before "updati" ('e' before 'i'), and UpdateToRestart comes before
    /// UpdateVersion ('t' before 'v').
    /// </summary>
    public string StringLabel_UpdateAndRestart
    {
        get { return (string)GetValue(StringLabel_UpdateAndRestartProperty); }
        set { SetValue(StringLabel_UpdateAndRestartProperty, value); }
    }
    public string StringLabel_UpdateComplete
    {
        get { return (string)GetValue(StringLabel_UpdateCompleteProperty); }
        set { SetValue(StringLabel_UpdateCompleteProperty, value); }
    }
    public string StringLabel_UpdateDownload
    {
        get { return (string)GetValue(StringLabel_UpdateDownloadProperty); }
        set { SetValue(StringLabel_UpdateDownloadProperty, value); }
    }
    public string StringLabel_UpdateDownloading
    {
        get { return (string)GetValue(StringLabel_UpdateDownloadingProperty); }
        set { SetValue(StringLabel_UpdateDownloadingProperty, value); }
    }
    public string StringLabel_UpdateExplain
    {
        get { return (string)GetValue(StringLabel_UpdateExplainProperty); }
        set { SetValue(StringLabel_UpdateExplainProperty, value); }
    }
    public string StringLabel_UpdateFiles
    {
        get { return (string)GetValue(StringLabel_UpdateFilesProperty); }
        set { SetValue(StringLabel_UpdateFilesProperty, value); }
    }
    public string StringLabel_UpdateImmediately
    {
        get { return (string)GetValue(StringLabel_UpdateImmediatelyProperty); }
        set { SetValue(StringLabel_UpdateImmediatelyProperty, value); }
    }
    public string StringLabel_UpdateToRestart
    {
        get { return (string)GetValue(StringLabel_UpdateToRestartProperty); }
        set { SetValue(StringLabel_UpdateToRestartProperty, value); }
    }
    public string StringLabel_UpdateVersion
    {
        get { return (string)GetValue(StringLabel_UpdateVersionProperty); }
        set { SetValue(StringLabel_UpdateVersionProperty, value); }
    }
    public string StringLabel_UpdateVersionString
    {
        get { return (string)GetValue(StringLabel_UpdateVersionStringProperty); }
        set { SetValue(StringLabel_UpdateVersionStringProperty, value); }
    }
    public string StringLabel_Updating
    {
        get { return (string)GetValue(StringLabel_UpdatingProperty); }
        set { SetValue(StringLabel_UpdatingProperty, value); }
    }
    /// <summary>
    /// UserDataLocation, UserLogo, VersionUpdate, WrongDate and Yes close the StringLabel_ run. A
    /// new label after Yes would still belong inside this run, ahead of StringLogin.
    /// </summary>
    public string StringLabel_UserDataLocation
    {
        get { return (string)GetValue(StringLabel_UserDataLocationProperty); }
        set { SetValue(StringLabel_UserDataLocationProperty, value); }
    }
    public string StringLabel_UserLogo
    {
        get { return (string)GetValue(StringLabel_UserLogoProperty); }
        set { SetValue(StringLabel_UserLogoProperty, value); }
    }
    public string StringLabel_VersionUpdate
    {
        get { return (string)GetValue(StringLabel_VersionUpdateProperty); }
        set { SetValue(StringLabel_VersionUpdateProperty, value); }
    }
    public string StringLabel_WrongDate
    {
        get { return (string)GetValue(StringLabel_WrongDateProperty); }
        set { SetValue(StringLabel_WrongDateProperty, value); }
    }
    public string StringLabel_Yes
    {
        get { return (string)GetValue(StringLabel_YesProperty); }
        set { SetValue(StringLabel_YesProperty, value); }
    }
    /// <summary>
    /// StringLogin has no underscore suffix, yet it sorts ahead of the StringLogin_ members because
    /// it is their exact prefix. Its accessors match the label wrappers exactly.
    /// </summary>
    public string StringLogin
    {
        get { return (string)GetValue(StringLoginProperty); }
        set { SetValue(StringLoginProperty, value); }
    }
    public string StringLogin_AutoLogin
    {
        get { return (string)GetValue(StringLogin_AutoLoginProperty); }
        set { SetValue(StringLogin_AutoLoginProperty, value); }
    }
    /// <summary>
    /// StringLogin_DefaultPassword and StringLogin_DefaultUserName, like every member here, hold
    /// plain strings in the property store. These accessors neither validate nor transform what is
    /// assigned, so whatever is set is returned unchanged.
    /// </summary>
    public string StringLogin_DefaultPassword
    {
        get { return (string)GetValue(StringLogin_DefaultPasswordProperty); }
        set { SetValue(StringLogin_DefaultPasswordProperty, value); }
    }
    public string StringLogin_DefaultUserName
    {
        get { return (string)GetValue(StringLogin_DefaultUserNameProperty); }
        set { SetValue(StringLogin_DefaultUserNameProperty, value); }
    }
    public string StringLogin_Loading
    {
        get { return (string)GetValue(StringLogin_LoadingProperty); }
        set { SetValue(StringLogin_LoadingProperty, value); }
    }
    /// <summary>
    /// StringLogin_Register and StringLogin_RemenberPassword keep the sorted order: "reg" before
    /// "rem". StringLogin_Unlogin comes last in the StringLogin_ group.
    /// </summary>
    public string StringLogin_Register
    {
        get { return (string)GetValue(StringLogin_RegisterProperty); }
        set { SetValue(StringLogin_RegisterProperty, value); }
    }
    public string StringLogin_RemenberPassword
    {
        get { return (string)GetValue(StringLogin_RemenberPasswordProperty); }
        set { SetValue(StringLogin_RemenberPasswordProperty, value); }
    }
    public string StringLogin_Unlogin
    {
        get { return (string)GetValue(StringLogin_UnloginProperty); }
        set { SetValue(StringLogin_UnloginProperty, value); }
    }
    /// <summary>
    /// The StringMenu_ group starts here and keeps the same case-insensitive order, for example
    /// About, Account, Add, then BO, since "ab" and "ac" sort before "ad", and all of them before
    /// "bo".
    /// </summary>
    public string StringMenu_About
    {
        get { return (string)GetValue(StringMenu_AboutProperty); }
        set { SetValue(StringMenu_AboutProperty, value); }
    }
    public string StringMenu_Account
    {
        get { return (string)GetValue(StringMenu_AccountProperty); }
        set { SetValue(StringMenu_AccountProperty, value); }
    }
    public string StringMenu_Add
    {
        get { return (string)GetValue(StringMenu_AddProperty); }
        set { SetValue(StringMenu_AddProperty, value); }
    }
    /// <summary>
    /// StringMenu_BO and StringMenu_EN are wrappers like the rest. Bindings must use their names
    /// exactly as written, in upper case; the binding path lookup does not fold case.
    /// </summary>
    public string StringMenu_BO
    {
        get { return (string)GetValue(StringMenu_BOProperty); }
        set { SetValue(StringMenu_BOProperty, value); }
    }
    /// <summary>
    /// CancelTranslate, Chat, CheckUpdate and CloseDoubleLang show the order at the second and
    /// third characters: "ca" before "ch", then "cha" before "che", then "cl".
    /// </summary>
    public string StringMenu_CancelTranslate
    {
        get { return (string)GetValue(StringMenu_CancelTranslateProperty); }
        set { SetValue(StringMenu_CancelTranslateProperty, value); }
    }
    public string StringMenu_Chat
    {
        get { return (string)GetValue(StringMenu_ChatProperty); }
        set { SetValue(StringMenu_ChatProperty, value); }
    }
    public string StringMenu_CheckUpdate
    {
        get { return (string)GetValue(StringMenu_CheckUpdateProperty); }
        set { SetValue(StringMenu_CheckUpdateProperty, value); }
    }
    public string StringMenu_CloseDoubleLang
    {
        get { return (string)GetValue(StringMenu_CloseDoubleLangProperty); }
        set { SetValue(StringMenu_CloseDoubleLangProperty, value); }
    }
    public string StringMenu_Delete
    {
        get { return (string)GetValue(StringMenu_DeleteProperty); }
        set { SetValue(StringMenu_DeleteProperty, value); }
    }
    /// <summary>
    /// DoubleLang comes before DoubleLangSourceBefore and DoubleLangTargetBefore because it is
    /// their prefix. The two longer names then order by 's' before 't'.
    /// </summary>
    public string StringMenu_DoubleLang
    {
        get { return (string)GetValue(StringMenu_DoubleLangProperty); }
        set { SetValue(StringMenu_DoubleLangProperty, value); }
    }
    public string StringMenu_DoubleLangSourceBefore
    {
        get { return (string)GetValue(StringMenu_DoubleLangSourceBeforeProperty); }
        set { SetValue(StringMenu_DoubleLangSourceBeforeProperty, value); }
    }
    public string StringMenu_DoubleLangTargetBefore
    {
        get { return (string)GetValue(StringMenu_DoubleLangTargetBeforeProperty); }
        set { SetValue(StringMenu_DoubleLangTargetBeforeProperty, value); }
    }
    /// <summary>
    /// Six EBilingualType names combine CrossPage, CrossParagraph or CrossSentence with
    /// DestinationFirst or SourceFirst, and a seventh ends in None. Within each Cross pair,
    /// DestinationFirst sorts before SourceFirst, and CrossPage precedes CrossParagraph because
    /// "pag" sorts before "par".
    /// </summary>
    public string StringMenu_EBilingualTypeCrossPageAndDestinationFirst
    {
        get { return (string)GetValue(StringMenu_EBilingualTypeCrossPageAndDestinationFirstProperty); }
        set { SetValue(StringMenu_EBilingualTypeCrossPageAndDestinationFirstProperty, value); }
    }
    public string StringMenu_EBilingualTypeCrossPageAndSourceFirst
    {
        get { return (string)GetValue(StringMenu_EBilingualTypeCrossPageAndSourceFirstProperty); }
        set { SetValue(StringMenu_EBilingualTypeCrossPageAndSourceFirstProperty, value); }
    }
    public string StringMenu_EBilingualTypeCrossParagraphAndDestinationFirst
    {
        get { return (string)GetValue(StringMenu_EBilingualTypeCrossParagraphAndDestinationFirstProperty); }
        set { SetValue(StringMenu_EBilingualTypeCrossParagraphAndDestinationFirstProperty, value); }
    }
    public string StringMenu_EBilingualTypeCrossParagraphAndSourceFirst
    {
        get { return (string)GetValue(StringMenu_EBilingualTypeCrossParagraphAndSourceFirstProperty); }
        set { SetValue(StringMenu_EBilingualTypeCrossParagraphAndSourceFirstProperty, value); }
    }
    public string StringMenu_EBilingualTypeCrossSentenceAndDestinationFirst
    {
        get { return (string)GetValue(StringMenu_EBilingualTypeCrossSentenceAndDestinationFirstProperty); }
        set { SetValue(StringMenu_EBilingualTypeCrossSentenceAndDestinationFirstProperty, value); }
    }
    public string StringMenu_EBilingualTypeCrossSentenceAndSourceFirst
    {
        get { return (string)GetValue(StringMenu_EBilingualTypeCrossSentenceAndSourceFirstProperty); }
        set { SetValue(StringMenu_EBilingualTypeCrossSentenceAndSourceFirstProperty, value); }
    }
    public string StringMenu_EBilingualTypeNone
    {
        get { return (string)GetValue(StringMenu_EBilingualTypeNoneProperty); }
        set { SetValue(StringMenu_EBilingualTypeNoneProperty, value); }
    }
    /// <summary>
    /// Empty, EN, ExactMode, Exchange, Exit and Export follow EBilingualTypeNone because "eb" sorts
    /// before "em", "en" and "ex". Within the "ex" names, 'a', 'c', 'i' and 'p' then fix the order.
    /// </summary>
    public string StringMenu_Empty
    {
        get { return (string)GetValue(StringMenu_EmptyProperty); }
        set { SetValue(StringMenu_EmptyProperty, value); }
    }
    public string StringMenu_EN
    {
        get { return (string)GetValue(StringMenu_ENProperty); }
        set { SetValue(StringMenu_ENProperty, value); }
    }
    public string StringMenu_ExactMode
    {
        get { return (string)GetValue(StringMenu_ExactModeProperty); }
        set { SetValue(StringMenu_ExactModeProperty, value); }
    }
    public string StringMenu_Exchange
    {
        get { return (string)GetValue(StringMenu_ExchangeProperty); }
        set { SetValue(StringMenu_ExchangeProperty, value); }
    }
    public string StringMenu_Exit
    {
        get { return (string)GetValue(StringMenu_ExitProperty); }
        set { SetValue(StringMenu_ExitProperty, value); }
    }
    public string StringMenu_Export
    {
        get { return (string)GetValue(StringMenu_ExportProperty); }
        set { SetValue(StringMenu_ExportProperty, value); }
    }
    /// <summary>
    /// FilterData is the last wrapper in the class. A new menu label that sorts after it goes
    /// below, with its own identifier registered under the same name-plus-Property convention and
    /// the same string type, so the cast in the getter holds.
    /// </summary>
    public string StringMenu_FilterData
    {
        get { return (string)GetValue(StringMenu_FilterDataProperty); }
        set { SetValue(StringMenu_FilterDataProperty, value); }
    }
}
