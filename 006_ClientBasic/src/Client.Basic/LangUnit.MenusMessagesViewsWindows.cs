using System.Windows;
namespace Client.Basic;

/// <summary>
/// The LangUnit class.
/// </summary>
public partial class LangUnit : DependencyObject
{
    /// <summary>
    /// Gets or sets the StringMenu_FindAndReplace.
    /// </summary>
    /// <value>The StringMenu_FindAndReplace.</value>
    public string StringMenu_FindAndReplace
    {
        // Like every property in this class, this only forwards to GetValue and SetValue on its
        // field. Data binding and XAML go through the field, so any check or side effect placed
        // here would not run for them.
        get { return (string)GetValue(StringMenu_FindAndReplaceProperty); }
        // Setting the same text again changes nothing and notifies no binding. Only a different
        // string, or null after a non-null value, counts as a change.
        set { SetValue(StringMenu_FindAndReplaceProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_Han.
    /// </summary>
    /// <value>The StringMenu_Han.</value>
    public string StringMenu_Han
    {
        get { return (string)GetValue(StringMenu_HanProperty); }
        set { SetValue(StringMenu_HanProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_HideFloatMenu.
    /// </summary>
    /// <value>The StringMenu_HideFloatMenu.</value>
    public string StringMenu_HideFloatMenu
    {
        get { return (string)GetValue(StringMenu_HideFloatMenuProperty); }
        set { SetValue(StringMenu_HideFloatMenuProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_HistoryFile.
    /// </summary>
    /// <value>The StringMenu_HistoryFile.</value>
    public string StringMenu_HistoryFile
    {
        get { return (string)GetValue(StringMenu_HistoryFileProperty); }
        set { SetValue(StringMenu_HistoryFileProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_Insert.
    /// </summary>
    /// <value>The StringMenu_Insert.</value>
    public string StringMenu_Insert
    {
        get { return (string)GetValue(StringMenu_InsertProperty); }
        set { SetValue(StringMenu_InsertProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_KO.
    /// </summary>
    /// <value>The StringMenu_KO.</value>
    public string StringMenu_KO
    {
        get { return (string)GetValue(StringMenu_KOProperty); }
        set { SetValue(StringMenu_KOProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_Language.
    /// </summary>
    /// <value>The StringMenu_Language.</value>
    public string StringMenu_Language
    {
        get { return (string)GetValue(StringMenu_LanguageProperty); }
        set { SetValue(StringMenu_LanguageProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_LocalExportRecords.
    /// </summary>
    /// <value>The StringMenu_LocalExportRecords.</value>
    public string StringMenu_LocalExportRecords
    {
        get { return (string)GetValue(StringMenu_LocalExportRecordsProperty); }
        set { SetValue(StringMenu_LocalExportRecordsProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_LocalRecords.
    /// </summary>
    /// <value>The StringMenu_LocalRecords.</value>
    public string StringMenu_LocalRecords
    {
        get { return (string)GetValue(StringMenu_LocalRecordsProperty); }
        set { SetValue(StringMenu_LocalRecordsProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_LocalTranslatedRecords.
    /// </summary>
    /// <value>The StringMenu_LocalTranslatedRecords.</value>
    public string StringMenu_LocalTranslatedRecords
    {
        get { return (string)GetValue(StringMenu_LocalTranslatedRecordsProperty); }
        set { SetValue(StringMenu_LocalTranslatedRecordsProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_Logout.
    /// </summary>
    /// <value>The StringMenu_Logout.</value>
    public string StringMenu_Logout
    {
        get { return (string)GetValue(StringMenu_LogoutProperty); }
        set { SetValue(StringMenu_LogoutProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_Merge.
    /// </summary>
    /// <value>The StringMenu_Merge.</value>
    public string StringMenu_Merge
    {
        get { return (string)GetValue(StringMenu_MergeProperty); }
        set { SetValue(StringMenu_MergeProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_ModifyPassword.
    /// </summary>
    /// <value>The StringMenu_ModifyPassword.</value>
    public string StringMenu_ModifyPassword
    {
        get { return (string)GetValue(StringMenu_ModifyPasswordProperty); }
        set { SetValue(StringMenu_ModifyPasswordProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_More.
    /// </summary>
    /// <value>The StringMenu_More.</value>
    public string StringMenu_More
    {
        get { return (string)GetValue(StringMenu_MoreProperty); }
        set { SetValue(StringMenu_MoreProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_MoveDown.
    /// </summary>
    /// <value>The StringMenu_MoveDown.</value>
    public string StringMenu_MoveDown
    {
        get { return (string)GetValue(StringMenu_MoveDownProperty); }
        set { SetValue(StringMenu_MoveDownProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_MoveUp.
    /// </summary>
    /// <value>The StringMenu_MoveUp.</value>
    public string StringMenu_MoveUp
    {
        get { return (string)GetValue(StringMenu_MoveUpProperty); }
        set { SetValue(StringMenu_MoveUpProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_MyMemory.
    /// </summary>
    /// <value>The StringMenu_MyMemory.</value>
    public string StringMenu_MyMemory
    {
        get { return (string)GetValue(StringMenu_MyMemoryProperty); }
        set { SetValue(StringMenu_MyMemoryProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_NormalMode.
    /// </summary>
    /// <value>The StringMenu_NormalMode.</value>
    public string StringMenu_NormalMode
    {
        get { return (string)GetValue(StringMenu_NormalModeProperty); }
        set { SetValue(StringMenu_NormalModeProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_OCRMode.
    /// </summary>
    /// <value>The StringMenu_OCRMode.</value>
    public string StringMenu_OCRMode
    {
        get { return (string)GetValue(StringMenu_OCRModeProperty); }
        set { SetValue(StringMenu_OCRModeProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_OpenExportFile.
    /// </summary>
    /// <value>The StringMenu_OpenExportFile.</value>
    public string StringMenu_OpenExportFile
    {
        get { return (string)GetValue(StringMenu_OpenExportFileProperty); }
        set { SetValue(StringMenu_OpenExportFileProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_OpenTransFileDir.
    /// </summary>
    /// <value>The StringMenu_OpenTransFileDir.</value>
    public string StringMenu_OpenTransFileDir
    {
        get { return (string)GetValue(StringMenu_OpenTransFileDirProperty); }
        set { SetValue(StringMenu_OpenTransFileDirProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_OpenTranslatePath.
    /// </summary>
    /// <value>The StringMenu_OpenTranslatePath.</value>
    public string StringMenu_OpenTranslatePath
    {
        get { return (string)GetValue(StringMenu_OpenTranslatePathProperty); }
        set { SetValue(StringMenu_OpenTranslatePathProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_Redo.
    /// </summary>
    /// <value>The StringMenu_Redo.</value>
    public string StringMenu_Redo
    {
        get { return (string)GetValue(StringMenu_RedoProperty); }
        set { SetValue(StringMenu_RedoProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_Reset.
    /// </summary>
    /// <value>The StringMenu_Reset.</value>
    public string StringMenu_Reset
    {
        get { return (string)GetValue(StringMenu_ResetProperty); }
        set { SetValue(StringMenu_ResetProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_Save.
    /// </summary>
    /// <value>The StringMenu_Save.</value>
    public string StringMenu_Save
    {
        get { return (string)GetValue(StringMenu_SaveProperty); }
        set { SetValue(StringMenu_SaveProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_SetLang.
    /// </summary>
    /// <value>The StringMenu_SetLang.</value>
    public string StringMenu_SetLang
    {
        get { return (string)GetValue(StringMenu_SetLangProperty); }
        set { SetValue(StringMenu_SetLangProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_Settings.
    /// </summary>
    /// <value>The StringMenu_Settings.</value>
    public string StringMenu_Settings
    {
        get { return (string)GetValue(StringMenu_SettingsProperty); }
        set { SetValue(StringMenu_SettingsProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_ShowFloatMenu.
    /// </summary>
    /// <value>The StringMenu_ShowFloatMenu.</value>
    public string StringMenu_ShowFloatMenu
    {
        get { return (string)GetValue(StringMenu_ShowFloatMenuProperty); }
        set { SetValue(StringMenu_ShowFloatMenuProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_ShowLogin.
    /// </summary>
    /// <value>The StringMenu_ShowLogin.</value>
    public string StringMenu_ShowLogin
    {
        get { return (string)GetValue(StringMenu_ShowLoginProperty); }
        set { SetValue(StringMenu_ShowLoginProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_Split.
    /// </summary>
    /// <value>The StringMenu_Split.</value>
    public string StringMenu_Split
    {
        get { return (string)GetValue(StringMenu_SplitProperty); }
        set { SetValue(StringMenu_SplitProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_Submit.
    /// </summary>
    /// <value>The StringMenu_Submit.</value>
    public string StringMenu_Submit
    {
        get { return (string)GetValue(StringMenu_SubmitProperty); }
        set { SetValue(StringMenu_SubmitProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_System.
    /// </summary>
    /// <value>The StringMenu_System.</value>
    public string StringMenu_System
    {
        get { return (string)GetValue(StringMenu_SystemProperty); }
        set { SetValue(StringMenu_SystemProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_TextTranslate.
    /// </summary>
    /// <value>The StringMenu_TextTranslate.</value>
    public string StringMenu_TextTranslate
    {
        get { return (string)GetValue(StringMenu_TextTranslateProperty); }
        set { SetValue(StringMenu_TextTranslateProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_TH.
    /// </summary>
    /// <value>The StringMenu_TH.</value>
    public string StringMenu_TH
    {
        get { return (string)GetValue(StringMenu_THProperty); }
        set { SetValue(StringMenu_THProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_TranslateMode.
    /// </summary>
    /// <value>The StringMenu_TranslateMode.</value>
    public string StringMenu_TranslateMode
    {
        get { return (string)GetValue(StringMenu_TranslateModeProperty); }
        set { SetValue(StringMenu_TranslateModeProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_TranslateReport.
    /// </summary>
    /// <value>The StringMenu_TranslateReport.</value>
    public string StringMenu_TranslateReport
    {
        get { return (string)GetValue(StringMenu_TranslateReportProperty); }
        set { SetValue(StringMenu_TranslateReportProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_UG.
    /// </summary>
    /// <value>The StringMenu_UG.</value>
    public string StringMenu_UG
    {
        get { return (string)GetValue(StringMenu_UGProperty); }
        set { SetValue(StringMenu_UGProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_Undo.
    /// </summary>
    /// <value>The StringMenu_Undo.</value>
    public string StringMenu_Undo
    {
        get { return (string)GetValue(StringMenu_UndoProperty); }
        set { SetValue(StringMenu_UndoProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMenu_ZS.
    /// </summary>
    /// <value>The StringMenu_ZS.</value>
    public string StringMenu_ZS
    {
        get { return (string)GetValue(StringMenu_ZSProperty); }
        set { SetValue(StringMenu_ZSProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_AddMemoryLib.
    /// </summary>
    /// <value>The StringMsg_AddMemoryLib.</value>
    public string StringMsg_AddMemoryLib
    {
        get { return (string)GetValue(StringMsg_AddMemoryLibProperty); }
        set { SetValue(StringMsg_AddMemoryLibProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_AddSuccessed.
    /// </summary>
    /// <value>The StringMsg_AddSuccessed.</value>
    public string StringMsg_AddSuccessed
    {
        // The name is spelled as it is. Binding paths refer to it by string, so renaming it
        // without updating them breaks them only at runtime.
        get { return (string)GetValue(StringMsg_AddSuccessedProperty); }
        set { SetValue(StringMsg_AddSuccessedProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_AddToMemoryLibSuccessed.
    /// </summary>
    /// <value>The StringMsg_AddToMemoryLibSuccessed.</value>
    public string StringMsg_AddToMemoryLibSuccessed
    {
        get { return (string)GetValue(StringMsg_AddToMemoryLibSuccessedProperty); }
        set { SetValue(StringMsg_AddToMemoryLibSuccessedProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_AutoSpitFileInfo.
    /// </summary>
    /// <value>The StringMsg_AutoSpitFileInfo.</value>
    public string StringMsg_AutoSpitFileInfo
    {
        get { return (string)GetValue(StringMsg_AutoSpitFileInfoProperty); }
        set { SetValue(StringMsg_AutoSpitFileInfoProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_BackTransting.
    /// </summary>
    /// <value>The StringMsg_BackTransting.</value>
    public string StringMsg_BackTransting
    {
        get { return (string)GetValue(StringMsg_BackTranstingProperty); }
        set { SetValue(StringMsg_BackTranstingProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_Cancel.
    /// </summary>
    /// <value>The StringMsg_Cancel.</value>
    public string StringMsg_Cancel
    {
        get { return (string)GetValue(StringMsg_CancelProperty); }
        set { SetValue(StringMsg_CancelProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_Canceling.
    /// </summary>
    /// <value>The StringMsg_Canceling.</value>
    public string StringMsg_Canceling
    {
        get { return (string)GetValue(StringMsg_CancelingProperty); }
        set { SetValue(StringMsg_CancelingProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_CancelTranslateSuccessed.
    /// </summary>
    /// <value>The StringMsg_CancelTranslateSuccessed.</value>
    public string StringMsg_CancelTranslateSuccessed
    {
        get { return (string)GetValue(StringMsg_CancelTranslateSuccessedProperty); }
        set { SetValue(StringMsg_CancelTranslateSuccessedProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_ChangeLangNotExcute.
    /// </summary>
    /// <value>The StringMsg_ChangeLangNotExcute.</value>
    public string StringMsg_ChangeLangNotExcute
    {
        get { return (string)GetValue(StringMsg_ChangeLangNotExcuteProperty); }
        set { SetValue(StringMsg_ChangeLangNotExcuteProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_ChangeSourceLangFailed.
    /// </summary>
    /// <value>The StringMsg_ChangeSourceLangFailed.</value>
    public string StringMsg_ChangeSourceLangFailed
    {
        get { return (string)GetValue(StringMsg_ChangeSourceLangFailedProperty); }
        set { SetValue(StringMsg_ChangeSourceLangFailedProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_ChangeTargetLangFailed.
    /// </summary>
    /// <value>The StringMsg_ChangeTargetLangFailed.</value>
    public string StringMsg_ChangeTargetLangFailed
    {
        get { return (string)GetValue(StringMsg_ChangeTargetLangFailedProperty); }
        set { SetValue(StringMsg_ChangeTargetLangFailedProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_CheckTranslateLangResult.
    /// </summary>
    /// <value>The StringMsg_CheckTranslateLangResult.</value>
    public string StringMsg_CheckTranslateLangResult
    {
        get { return (string)GetValue(StringMsg_CheckTranslateLangResultProperty); }
        set { SetValue(StringMsg_CheckTranslateLangResultProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_ConfirmExitTELBEZO.
    /// </summary>
    /// <value>The StringMsg_ConfirmExitTELBEZO.</value>
    public string StringMsg_ConfirmExitTELBEZO
    {
        // Use the name exactly as it stands. The wrapper name and its field name must match for
        // markup that resolves the property by name.
        get { return (string)GetValue(StringMsg_ConfirmExitTELBEZOProperty); }
        set { SetValue(StringMsg_ConfirmExitTELBEZOProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_ConfirmExitTELBEZOWhenTranslating.
    /// </summary>
    /// <value>The StringMsg_ConfirmExitTELBEZOWhenTranslating.</value>
    public string StringMsg_ConfirmExitTELBEZOWhenTranslating
    {
        // This is a separate dependency property from the one above. Setting one of the pair never
        // changes the other.
        get { return (string)GetValue(StringMsg_ConfirmExitTELBEZOWhenTranslatingProperty); }
        set { SetValue(StringMsg_ConfirmExitTELBEZOWhenTranslatingProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_Continue.
    /// </summary>
    /// <value>The StringMsg_Continue.</value>
    public string StringMsg_Continue
    {
        get { return (string)GetValue(StringMsg_ContinueProperty); }
        set { SetValue(StringMsg_ContinueProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_DeleteSuccessed.
    /// </summary>
    /// <value>The StringMsg_DeleteSuccessed.</value>
    public string StringMsg_DeleteSuccessed
    {
        get { return (string)GetValue(StringMsg_DeleteSuccessedProperty); }
        set { SetValue(StringMsg_DeleteSuccessedProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_DongleEncryptException.
    /// </summary>
    /// <value>The StringMsg_DongleEncryptException.</value>
    public string StringMsg_DongleEncryptException
    {
        // Reading this requires the dispatcher thread that owns the instance, since GetValue
        // checks access. Text needed on a worker thread must be read on the owning thread first.
        get { return (string)GetValue(StringMsg_DongleEncryptExceptionProperty); }
        // Writing null here stores null as the local value. It does not restore a default, so a
        // binding to it would show null.
        set { SetValue(StringMsg_DongleEncryptExceptionProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_DonglePasswordIsWrongException.
    /// </summary>
    /// <value>The StringMsg_DonglePasswordIsWrongException.</value>
    public string StringMsg_DonglePasswordIsWrongException
    {
        get { return (string)GetValue(StringMsg_DonglePasswordIsWrongExceptionProperty); }
        set { SetValue(StringMsg_DonglePasswordIsWrongExceptionProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_DongleValidateException.
    /// </summary>
    /// <value>The StringMsg_DongleValidateException.</value>
    public string StringMsg_DongleValidateException
    {
        get { return (string)GetValue(StringMsg_DongleValidateExceptionProperty); }
        set { SetValue(StringMsg_DongleValidateExceptionProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_DontChangeDefaultColorName.
    /// </summary>
    /// <value>The StringMsg_DontChangeDefaultColorName.</value>
    public string StringMsg_DontChangeDefaultColorName
    {
        get { return (string)GetValue(StringMsg_DontChangeDefaultColorNameProperty); }
        set { SetValue(StringMsg_DontChangeDefaultColorNameProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_DontDeleteColor.
    /// </summary>
    /// <value>The StringMsg_DontDeleteColor.</value>
    public string StringMsg_DontDeleteColor
    {
        get { return (string)GetValue(StringMsg_DontDeleteColorProperty); }
        set { SetValue(StringMsg_DontDeleteColorProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_DropLargeFile.
    /// </summary>
    /// <value>The StringMsg_DropLargeFile.</value>
    public string StringMsg_DropLargeFile
    {
        get { return (string)GetValue(StringMsg_DropLargeFileProperty); }
        set { SetValue(StringMsg_DropLargeFileProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_DropNullFile.
    /// </summary>
    /// <value>The StringMsg_DropNullFile.</value>
    public string StringMsg_DropNullFile
    {
        get { return (string)GetValue(StringMsg_DropNullFileProperty); }
        set { SetValue(StringMsg_DropNullFileProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_Ensure.
    /// </summary>
    /// <value>The StringMsg_Ensure.</value>
    public string StringMsg_Ensure
    {
        get { return (string)GetValue(StringMsg_EnsureProperty); }
        set { SetValue(StringMsg_EnsureProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_EnsureDeleteColor.
    /// </summary>
    /// <value>The StringMsg_EnsureDeleteColor.</value>
    public string StringMsg_EnsureDeleteColor
    {
        get { return (string)GetValue(StringMsg_EnsureDeleteColorProperty); }
        set { SetValue(StringMsg_EnsureDeleteColorProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_EnsureReplace.
    /// </summary>
    /// <value>The StringMsg_EnsureReplace.</value>
    public string StringMsg_EnsureReplace
    {
        get { return (string)GetValue(StringMsg_EnsureReplaceProperty); }
        set { SetValue(StringMsg_EnsureReplaceProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_EnsureSaveColorName.
    /// </summary>
    /// <value>The StringMsg_EnsureSaveColorName.</value>
    public string StringMsg_EnsureSaveColorName
    {
        get { return (string)GetValue(StringMsg_EnsureSaveColorNameProperty); }
        set { SetValue(StringMsg_EnsureSaveColorNameProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_EnterNullText.
    /// </summary>
    /// <value>The StringMsg_EnterNullText.</value>
    public string StringMsg_EnterNullText
    {
        get { return (string)GetValue(StringMsg_EnterNullTextProperty); }
        set { SetValue(StringMsg_EnterNullTextProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_EnterSameText.
    /// </summary>
    /// <value>The StringMsg_EnterSameText.</value>
    public string StringMsg_EnterSameText
    {
        get { return (string)GetValue(StringMsg_EnterSameTextProperty); }
        set { SetValue(StringMsg_EnterSameTextProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_ExchangeSuccessed.
    /// </summary>
    /// <value>The StringMsg_ExchangeSuccessed.</value>
    public string StringMsg_ExchangeSuccessed
    {
        get { return (string)GetValue(StringMsg_ExchangeSuccessedProperty); }
        set { SetValue(StringMsg_ExchangeSuccessedProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_ExitTELBEZO.
    /// </summary>
    /// <value>The StringMsg_ExitTELBEZO.</value>
    public string StringMsg_ExitTELBEZO
    {
        get { return (string)GetValue(StringMsg_ExitTELBEZOProperty); }
        set { SetValue(StringMsg_ExitTELBEZOProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_ExportSuccessed.
    /// </summary>
    /// <value>The StringMsg_ExportSuccessed.</value>
    public string StringMsg_ExportSuccessed
    {
        get { return (string)GetValue(StringMsg_ExportSuccessedProperty); }
        set { SetValue(StringMsg_ExportSuccessedProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_HasExistsColorName.
    /// </summary>
    /// <value>The StringMsg_HasExistsColorName.</value>
    public string StringMsg_HasExistsColorName
    {
        get { return (string)GetValue(StringMsg_HasExistsColorNameProperty); }
        set { SetValue(StringMsg_HasExistsColorNameProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_InputPasswordForModify.
    /// </summary>
    /// <value>The StringMsg_InputPasswordForModify.</value>
    public string StringMsg_InputPasswordForModify
    {
        get { return (string)GetValue(StringMsg_InputPasswordForModifyProperty); }
        set { SetValue(StringMsg_InputPasswordForModifyProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_IsLastedVersion.
    /// </summary>
    /// <value>The StringMsg_IsLastedVersion.</value>
    public string StringMsg_IsLastedVersion
    {
        get { return (string)GetValue(StringMsg_IsLastedVersionProperty); }
        set { SetValue(StringMsg_IsLastedVersionProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_LoginedTips.
    /// </summary>
    /// <value>The StringMsg_LoginedTips.</value>
    public string StringMsg_LoginedTips
    {
        get { return (string)GetValue(StringMsg_LoginedTipsProperty); }
        set { SetValue(StringMsg_LoginedTipsProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_MainWindowIsOpen.
    /// </summary>
    /// <value>The StringMsg_MainWindowIsOpen.</value>
    public string StringMsg_MainWindowIsOpen
    {
        get { return (string)GetValue(StringMsg_MainWindowIsOpenProperty); }
        set { SetValue(StringMsg_MainWindowIsOpenProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_ModifyPasswordSuccessed.
    /// </summary>
    /// <value>The StringMsg_ModifyPasswordSuccessed.</value>
    public string StringMsg_ModifyPasswordSuccessed
    {
        get { return (string)GetValue(StringMsg_ModifyPasswordSuccessedProperty); }
        set { SetValue(StringMsg_ModifyPasswordSuccessedProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_ModifySuccessed.
    /// </summary>
    /// <value>The StringMsg_ModifySuccessed.</value>
    public string StringMsg_ModifySuccessed
    {
        get { return (string)GetValue(StringMsg_ModifySuccessedProperty); }
        set { SetValue(StringMsg_ModifySuccessedProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_NoMatch.
    /// </summary>
    /// <value>The StringMsg_NoMatch.</value>
    public string StringMsg_NoMatch
    {
        // The cast passes null through, so callers that format or concatenate this text get null
        // when nothing has been assigned.
        get { return (string)GetValue(StringMsg_NoMatchProperty); }
        set { SetValue(StringMsg_NoMatchProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_NotSupportFileType.
    /// </summary>
    /// <value>The StringMsg_NotSupportFileType.</value>
    public string StringMsg_NotSupportFileType
    {
        get { return (string)GetValue(StringMsg_NotSupportFileTypeProperty); }
        set { SetValue(StringMsg_NotSupportFileTypeProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_PleaseWait.
    /// </summary>
    /// <value>The StringMsg_PleaseWait.</value>
    public string StringMsg_PleaseWait
    {
        get { return (string)GetValue(StringMsg_PleaseWaitProperty); }
        set { SetValue(StringMsg_PleaseWaitProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_Quit.
    /// </summary>
    /// <value>The StringMsg_Quit.</value>
    public string StringMsg_Quit
    {
        get { return (string)GetValue(StringMsg_QuitProperty); }
        set { SetValue(StringMsg_QuitProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_ReplaceAllSuccessed.
    /// </summary>
    /// <value>The StringMsg_ReplaceAllSuccessed.</value>
    public string StringMsg_ReplaceAllSuccessed
    {
        get { return (string)GetValue(StringMsg_ReplaceAllSuccessedProperty); }
        set { SetValue(StringMsg_ReplaceAllSuccessedProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_ReplaceSuccessed.
    /// </summary>
    /// <value>The StringMsg_ReplaceSuccessed.</value>
    public string StringMsg_ReplaceSuccessed
    {
        get { return (string)GetValue(StringMsg_ReplaceSuccessedProperty); }
        set { SetValue(StringMsg_ReplaceSuccessedProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_SaveColorNullName.
    /// </summary>
    /// <value>The StringMsg_SaveColorNullName.</value>
    public string StringMsg_SaveColorNullName
    {
        get { return (string)GetValue(StringMsg_SaveColorNullNameProperty); }
        set { SetValue(StringMsg_SaveColorNullNameProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_SaveFailed.
    /// </summary>
    /// <value>The StringMsg_SaveFailed.</value>
    public string StringMsg_SaveFailed
    {
        get { return (string)GetValue(StringMsg_SaveFailedProperty); }
        set { SetValue(StringMsg_SaveFailedProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_SelectDefaultDomainType.
    /// </summary>
    /// <value>The StringMsg_SelectDefaultDomainType.</value>
    public string StringMsg_SelectDefaultDomainType
    {
        get { return (string)GetValue(StringMsg_SelectDefaultDomainTypeProperty); }
        set { SetValue(StringMsg_SelectDefaultDomainTypeProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_SelectMemoryLib.
    /// </summary>
    /// <value>The StringMsg_SelectMemoryLib.</value>
    public string StringMsg_SelectMemoryLib
    {
        get { return (string)GetValue(StringMsg_SelectMemoryLibProperty); }
        set { SetValue(StringMsg_SelectMemoryLibProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_SelectNoItems.
    /// </summary>
    /// <value>The StringMsg_SelectNoItems.</value>
    public string StringMsg_SelectNoItems
    {
        get { return (string)GetValue(StringMsg_SelectNoItemsProperty); }
        set { SetValue(StringMsg_SelectNoItemsProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_Tip.
    /// </summary>
    /// <value>The StringMsg_Tip.</value>
    public string StringMsg_Tip
    {
        get { return (string)GetValue(StringMsg_TipProperty); }
        set { SetValue(StringMsg_TipProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_Translating.
    /// </summary>
    /// <value>The StringMsg_Translating.</value>
    public string StringMsg_Translating
    {
        get { return (string)GetValue(StringMsg_TranslatingProperty); }
        set { SetValue(StringMsg_TranslatingProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_Warnning.
    /// </summary>
    /// <value>The StringMsg_Warnning.</value>
    public string StringMsg_Warnning
    {
        get { return (string)GetValue(StringMsg_WarnningProperty); }
        set { SetValue(StringMsg_WarnningProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringMsg_WordsToMuch.
    /// </summary>
    /// <value>The StringMsg_WordsToMuch.</value>
    public string StringMsg_WordsToMuch
    {
        get { return (string)GetValue(StringMsg_WordsToMuchProperty); }
        set { SetValue(StringMsg_WordsToMuchProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringView_AutoDetective.
    /// </summary>
    /// <value>The StringView_AutoDetective.</value>
    public string StringView_AutoDetective
    {
        get { return (string)GetValue(StringView_AutoDetectiveProperty); }
        set { SetValue(StringView_AutoDetectiveProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringView_Copy.
    /// </summary>
    /// <value>The StringView_Copy.</value>
    public string StringView_Copy
    {
        get { return (string)GetValue(StringView_CopyProperty); }
        set { SetValue(StringView_CopyProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringView_CopySuccessed.
    /// </summary>
    /// <value>The StringView_CopySuccessed.</value>
    public string StringView_CopySuccessed
    {
        get { return (string)GetValue(StringView_CopySuccessedProperty); }
        set { SetValue(StringView_CopySuccessedProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringView_CopyTips.
    /// </summary>
    /// <value>The StringView_CopyTips.</value>
    public string StringView_CopyTips
    {
        get { return (string)GetValue(StringView_CopyTipsProperty); }
        set { SetValue(StringView_CopyTipsProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringView_Download.
    /// </summary>
    /// <value>The StringView_Download.</value>
    public string StringView_Download
    {
        get { return (string)GetValue(StringView_DownloadProperty); }
        set { SetValue(StringView_DownloadProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringView_DownoadTips.
    /// </summary>
    /// <value>The StringView_DownoadTips.</value>
    public string StringView_DownoadTips
    {
        get { return (string)GetValue(StringView_DownoadTipsProperty); }
        set { SetValue(StringView_DownoadTipsProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringView_InsertTips.
    /// </summary>
    /// <value>The StringView_InsertTips.</value>
    public string StringView_InsertTips
    {
        get { return (string)GetValue(StringView_InsertTipsProperty); }
        set { SetValue(StringView_InsertTipsProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringView_OpenFileLocation.
    /// </summary>
    /// <value>The StringView_OpenFileLocation.</value>
    public string StringView_OpenFileLocation
    {
        get { return (string)GetValue(StringView_OpenFileLocationProperty); }
        set { SetValue(StringView_OpenFileLocationProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringView_Share.
    /// </summary>
    /// <value>The StringView_Share.</value>
    public string StringView_Share
    {
        get { return (string)GetValue(StringView_ShareProperty); }
        set { SetValue(StringView_ShareProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringView_ShareTips.
    /// </summary>
    /// <value>The StringView_ShareTips.</value>
    public string StringView_ShareTips
    {
        get { return (string)GetValue(StringView_ShareTipsProperty); }
        set { SetValue(StringView_ShareTipsProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringView_SourceTextTips.
    /// </summary>
    /// <value>The StringView_SourceTextTips.</value>
    public string StringView_SourceTextTips
    {
        get { return (string)GetValue(StringView_SourceTextTipsProperty); }
        set { SetValue(StringView_SourceTextTipsProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringView_SourceTextTipsShort.
    /// </summary>
    /// <value>The StringView_SourceTextTipsShort.</value>
    public string StringView_SourceTextTipsShort
    {
        get { return (string)GetValue(StringView_SourceTextTipsShortProperty); }
        set { SetValue(StringView_SourceTextTipsShortProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringView_TranslateStatusCanceled.
    /// </summary>
    /// <value>The StringView_TranslateStatusCanceled.</value>
    public string StringView_TranslateStatusCanceled
    {
        // Canceled and Canceling below are distinct properties, each with its own stored value.
        // Updating one status text leaves the others unchanged.
        get { return (string)GetValue(StringView_TranslateStatusCanceledProperty); }
        set { SetValue(StringView_TranslateStatusCanceledProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringView_TranslateStatusCanceling.
    /// </summary>
    /// <value>The StringView_TranslateStatusCanceling.</value>
    public string StringView_TranslateStatusCanceling
    {
        get { return (string)GetValue(StringView_TranslateStatusCancelingProperty); }
        set { SetValue(StringView_TranslateStatusCancelingProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringView_TranslateStatusFailed.
    /// </summary>
    /// <value>The StringView_TranslateStatusFailed.</value>
    public string StringView_TranslateStatusFailed
    {
        get { return (string)GetValue(StringView_TranslateStatusFailedProperty); }
        set { SetValue(StringView_TranslateStatusFailedProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringView_TranslateStatusReady.
    /// </summary>
    /// <value>The StringView_TranslateStatusReady.</value>
    public string StringView_TranslateStatusReady
    {
        get { return (string)GetValue(StringView_TranslateStatusReadyProperty); }
        set { SetValue(StringView_TranslateStatusReadyProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringView_TranslateStatusSuccessed.
    /// </summary>
    /// <value>The StringView_TranslateStatusSuccessed.</value>
    public string StringView_TranslateStatusSuccessed
    {
        // The name is spelled as it is, and binding paths that use it must match it character for
        // character.
        get { return (string)GetValue(StringView_TranslateStatusSuccessedProperty); }
        set { SetValue(StringView_TranslateStatusSuccessedProperty, value); }
    }


    /// <summary>
    /// Gets or sets the StringView_TranslateStatusTranslating.
    /// </summary>
    /// <value>The StringView_TranslateStatusTranslating.</value>
    public string StringView_TranslateStatusTranslating
    {
        // Local values set through this setter take precedence over values from styles or
        // triggers. A style setter on this property has no visible effect once code has assigned
        // it.
        get { return (string)GetValue(StringView_TranslateStatusTranslatingProperty); }
        set { SetValue(StringView_TranslateStatusTranslatingProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringWindow_About.
    /// </summary>
    /// <value>The StringWindow_About.</value>
    public string StringWindow_About
    {
        get { return (string)GetValue(StringWindow_AboutProperty); }
        set { SetValue(StringWindow_AboutProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringWindow_AddMemoryLib.
    /// </summary>
    /// <value>The StringWindow_AddMemoryLib.</value>
    public string StringWindow_AddMemoryLib
    {
        get { return (string)GetValue(StringWindow_AddMemoryLibProperty); }
        set { SetValue(StringWindow_AddMemoryLibProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringWindow_AddSentencePair.
    /// </summary>
    /// <value>The StringWindow_AddSentencePair.</value>
    public string StringWindow_AddSentencePair
    {
        get { return (string)GetValue(StringWindow_AddSentencePairProperty); }
        set { SetValue(StringWindow_AddSentencePairProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringWindow_FindAndReplace.
    /// </summary>
    /// <value>The StringWindow_FindAndReplace.</value>
    public string StringWindow_FindAndReplace
    {
        get { return (string)GetValue(StringWindow_FindAndReplaceProperty); }
        set { SetValue(StringWindow_FindAndReplaceProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringWindow_FirstMemoryLib.
    /// </summary>
    /// <value>The StringWindow_FirstMemoryLib.</value>
    public string StringWindow_FirstMemoryLib
    {
        get { return (string)GetValue(StringWindow_FirstMemoryLibProperty); }
        set { SetValue(StringWindow_FirstMemoryLibProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringWindow_GetChatAddress.
    /// </summary>
    /// <value>The StringWindow_GetChatAddress.</value>
    public string StringWindow_GetChatAddress
    {
        get { return (string)GetValue(StringWindow_GetChatAddressProperty); }
        set { SetValue(StringWindow_GetChatAddressProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringWindow_ModifyPassword.
    /// </summary>
    /// <value>The StringWindow_ModifyPassword.</value>
    public string StringWindow_ModifyPassword
    {
        get { return (string)GetValue(StringWindow_ModifyPasswordProperty); }
        set { SetValue(StringWindow_ModifyPasswordProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringWindow_MyMemoriesAndFiles.
    /// </summary>
    /// <value>The StringWindow_MyMemoriesAndFiles.</value>
    public string StringWindow_MyMemoriesAndFiles
    {
        get { return (string)GetValue(StringWindow_MyMemoriesAndFilesProperty); }
        set { SetValue(StringWindow_MyMemoriesAndFilesProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringWindow_SelectFilePath.
    /// </summary>
    /// <value>The StringWindow_SelectFilePath.</value>
    public string StringWindow_SelectFilePath
    {
        get { return (string)GetValue(StringWindow_SelectFilePathProperty); }
        set { SetValue(StringWindow_SelectFilePathProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringWindow_SelectPdf.
    /// </summary>
    /// <value>The StringWindow_SelectPdf.</value>
    public string StringWindow_SelectPdf
    {
        get { return (string)GetValue(StringWindow_SelectPdfProperty); }
        set { SetValue(StringWindow_SelectPdfProperty, value); }
    }

    /// <summary>
    /// Gets or sets the StringWindow_SetLang.
    /// </summary>
    /// <value>The StringWindow_SetLang.</value>
    public string StringWindow_SetLang
    {
        get { return (string)GetValue(StringWindow_SetLangProperty); }
        set { SetValue(StringWindow_SetLangProperty, value); }
    }


    /// <summary>
    /// Gets or sets the StringWindow_Settings.
    /// </summary>
    /// <value>The StringWindow_Settings.</value>
    public string StringWindow_Settings
    {
        // As with every wrapper here, assignment must happen on the owning dispatcher thread. A
        // call from any other thread throws InvalidOperationException before the value is stored.
        get { return (string)GetValue(StringWindow_SettingsProperty); }
        set { SetValue(StringWindow_SettingsProperty, value); }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="LangUnit"/> class.
    /// </summary>
    /// <param name="langUri">The langUri.</param>
    public LangUnit(System.Uri langUri)
    {
        // The constructor assigns only Source and sets none of the string properties, so each one
        // returns its effective value until something sets it. langUri is passed on as given, with
        // no null check here.
        Source = langUri;
    }

    /// <summary>
    /// Gets or sets the IsZero flag.
    /// </summary>
    /// <value>The IsZero flag.</value>
    public bool IsZero { get; set; }
}
