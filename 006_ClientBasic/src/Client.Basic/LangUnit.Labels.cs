/*
 * Provides a set of string-valued properties on LangUnit whose values live in the WPF dependency
 * property system instead of in backing fields. Each property is a thin CLR wrapper: its getter
 * calls GetValue and its setter calls SetValue, each with a static identifier whose name is the
 * property name plus "Property". Because the values are stored this way, a value assigned through
 * a setter is seen by any WPF binding that reads the property, and that binding's target refreshes
 * without any extra event code. The wrappers share no state other than the property store
 * inherited from DependencyObject. The class sets no call order, but the property system requires
 * that every get and set happen on the thread that created the instance.
 */
using System.Windows;
namespace Client.Basic
{
    public partial class LangUnit : DependencyObject
    {
        /// <summary>
        /// Every property below has this same two-line shape and differs only in its name and the
        /// identifier it passes. To add one, declare a matching static identifier and copy this
        /// wrapper. Pairing a wrapper with the wrong identifier still compiles, but it then reads
        /// and writes another property's value.
        /// </summary>
        public string StringLabel_ChangeTranslateFilePath
        {
            // GetValue returns object, so the cast is a plain reference cast. A null value comes
            // back as null, and a stored value of any other type would throw InvalidCastException.
            // When no local value was set, GetValue returns the effective value from
            // lower-precedence sources, or the identifier's registered default.
            get { return (string)GetValue(StringLabel_ChangeTranslateFilePathProperty); }
            // SetValue stores a local value. A local value outranks style and inherited values and
            // stays in place until ClearValue removes it. Bindings that read this property are
            // told of the change only when the effective value actually differs, so setting the
            // same string twice raises no second notification.
            set { SetValue(StringLabel_ChangeTranslateFilePathProperty, value); }
        }

        /// <summary>
        /// WPF bindings and XAML reach the value through GetValue and SetValue directly and skip
        /// these CLR wrappers. Validation, logging or side effects placed in a wrapper therefore
        /// run only for code that calls the property by name. Such logic belongs in property
        /// metadata callbacks.
        /// </summary>
        public string StringLabel_CheckedAll
        {
            get { return (string)GetValue(StringLabel_CheckedAllProperty); }
            set { SetValue(StringLabel_CheckedAllProperty, value); }
        }

        /// <summary>
        /// DependencyObject ties each instance to the Dispatcher thread that created it. Calling
        /// this getter or setter from a worker thread makes GetValue or SetValue throw
        /// InvalidOperationException, so background code has to marshal through the Dispatcher
        /// before it touches any of these properties.
        /// </summary>
        public string StringLabel_CheckLanguage
        {
            // The result is never trimmed or checked for empty here. An empty string or null goes
            // straight to the caller or the bound control, so any fallback text has to come from
            // the registered default or from the code that assigns the value.
            get { return (string)GetValue(StringLabel_CheckLanguageProperty); }
            set { SetValue(StringLabel_CheckLanguageProperty, value); }
        }

        /// <summary>
        /// Nothing in this wrapper guards the value. The setter accepts null and any string length,
        /// and it stores the string exactly as given.
        /// </summary>
        public string StringLabel_CheckWords
        {
            get { return (string)GetValue(StringLabel_CheckWordsProperty); }
            set { SetValue(StringLabel_CheckWordsProperty, value); }
        }

        /// <summary>
        /// Clear and the Close pair below are independent entries. Writing one never changes
        /// another, because each wrapper passes its own identifier.
        /// </summary>
        public string StringLabel_Clear
        {
            get { return (string)GetValue(StringLabel_ClearProperty); }
            set { SetValue(StringLabel_ClearProperty, value); }
        }

        /// <summary>
        /// StringLabel_Close reads StringLabel_CloseProperty, and StringLabel_CloseS reads
        /// StringLabel_CloseSProperty. Because the names are so similar, check which one a binding
        /// refers to before you change either.
        /// </summary>
        public string StringLabel_Close
        {
            get { return (string)GetValue(StringLabel_CloseProperty); }
            set { SetValue(StringLabel_CloseProperty, value); }
        }
         
        public string StringLabel_CloseS
        {
            get { return (string)GetValue(StringLabel_CloseSProperty); }
            set { SetValue(StringLabel_CloseSProperty, value); }
        }

        /// <summary>
        /// The property name is used as it stands. Its identifier must keep the same stem so that
        /// code and XAML referring to either name keep resolving.
        /// </summary>
        public string StringLabel_CloudAndHistoryFile
        {
            get { return (string)GetValue(StringLabel_CloudAndHistoryFileProperty); }
            set { SetValue(StringLabel_CloudAndHistoryFileProperty, value); }
        }

        /// <summary>
        /// StringLabel_Collapsed and StringLabel_CollapsedAll keep separate values. A change to one
        /// leaves the other's value unchanged.
        /// </summary>
        public string StringLabel_Collapsed
        {
            get { return (string)GetValue(StringLabel_CollapsedProperty); }
            set { SetValue(StringLabel_CollapsedProperty, value); }
        }

        public string StringLabel_CollapsedAll
        {
            get { return (string)GetValue(StringLabel_CollapsedAllProperty); }
            set { SetValue(StringLabel_CollapsedAllProperty, value); }
        }

        /// <summary>
        /// The identifier names stay tied to these wrapper names. Renaming a wrapper without
        /// renaming its identifier, or the reverse, breaks the pattern that code and XAML rely on
        /// to find the value.
        /// </summary>
        public string StringLabel_CollegeBaseVersion
        {
            get { return (string)GetValue(StringLabel_CollegeBaseVersionProperty); }
            set { SetValue(StringLabel_CollegeBaseVersionProperty, value); }
        }

        public string StringLabel_CollegeFlagshipVersion
        {
            get { return (string)GetValue(StringLabel_CollegeFlagshipVersionProperty); }
            set { SetValue(StringLabel_CollegeFlagshipVersionProperty, value); }
        }

        public string StringLabel_Color
        {
            get { return (string)GetValue(StringLabel_ColorProperty); }
            set { SetValue(StringLabel_ColorProperty, value); }
        }

        public string StringLabel_CompleteAction
        {
            get { return (string)GetValue(StringLabel_CompleteActionProperty); }
            set { SetValue(StringLabel_CompleteActionProperty, value); }
        }

        /// <summary>
        /// The name is spelled here as StringLabel_ConnecttingServer, and the identifier uses the
        /// same spelling. Any binding path or code that refers to this property has to use that
        /// exact spelling.
        /// </summary>
        public string StringLabel_ConnecttingServer
        {
            get { return (string)GetValue(StringLabel_ConnecttingServerProperty); }
            set { SetValue(StringLabel_ConnecttingServerProperty, value); }
        }

        /// <summary>
        /// This entry pairs with StringLabel_ConnecttingUpdateServerProperty, which is separate
        /// from the StringLabel_ConnecttingServer identifier above. The two values can therefore
        /// differ.
        /// </summary>
        public string StringLabel_ConnecttingUpdateServer
        {
            get { return (string)GetValue(StringLabel_ConnecttingUpdateServerProperty); }
            set { SetValue(StringLabel_ConnecttingUpdateServerProperty, value); }
        }

        /// <summary>
        /// The Converter group that starts here has one wrapper per name, and each wrapper passes
        /// its own identifier. No value is shared or derived between them.
        /// </summary>
        public string StringLabel_ConverterAuto
        {
            get { return (string)GetValue(StringLabel_ConverterAutoProperty); }
            set { SetValue(StringLabel_ConverterAutoProperty, value); }
        }

        public string StringLabel_ConverterDocx
        {
            get { return (string)GetValue(StringLabel_ConverterDocxProperty); }
            set { SetValue(StringLabel_ConverterDocxProperty, value); }
        }

        public string StringLabel_ConverterImage
        {
            get { return (string)GetValue(StringLabel_ConverterImageProperty); }
            set { SetValue(StringLabel_ConverterImageProperty, value); }
        }

        public string StringLabel_ConverterOdt
        {
            get { return (string)GetValue(StringLabel_ConverterOdtProperty); }
            set { SetValue(StringLabel_ConverterOdtProperty, value); }
        }

        public string StringLabel_ConverterPdf
        {
            get { return (string)GetValue(StringLabel_ConverterPdfProperty); }
            set { SetValue(StringLabel_ConverterPdfProperty, value); }
        }

        public string StringLabel_ConverterPptx
        {
            get { return (string)GetValue(StringLabel_ConverterPptxProperty); }
            set { SetValue(StringLabel_ConverterPptxProperty, value); }
        }

        /// <summary>
        /// StringLabel_ConverterText and StringLabel_ConverterTxt below are two distinct
        /// properties, each with its own identifier. Setting one leaves the other at its previous
        /// or default value.
        /// </summary>
        public string StringLabel_ConverterText
        {
            get { return (string)GetValue(StringLabel_ConverterTextProperty); }
            set { SetValue(StringLabel_ConverterTextProperty, value); }
        }

        public string StringLabel_ConverterTxt
        {
            get { return (string)GetValue(StringLabel_ConverterTxtProperty); }
            set { SetValue(StringLabel_ConverterTxtProperty, value); }
        }

        public string StringLabel_ConverterXlsx
        {
            get { return (string)GetValue(StringLabel_ConverterXlsxProperty); }
            set { SetValue(StringLabel_ConverterXlsxProperty, value); }
        }

        public string StringLabel_Cool
        {
            get { return (string)GetValue(StringLabel_CoolProperty); }
            set { SetValue(StringLabel_CoolProperty, value); }
        }

        /// <summary>
        /// StringLabel_Count and StringLabel_CountToMemory are independent. Each holds its own
        /// string with no link between them.
        /// </summary>
        public string StringLabel_Count
        {
            get { return (string)GetValue(StringLabel_CountProperty); }
            set { SetValue(StringLabel_CountProperty, value); }
        }

        public string StringLabel_CountToMemory
        {
            get { return (string)GetValue(StringLabel_CountToMemoryProperty); }
            set { SetValue(StringLabel_CountToMemoryProperty, value); }
        }

        /// <summary>
        /// The name is used exactly as written, and the getter and setter both pass the identifier
        /// with the matching stem.
        /// </summary>
        public string StringLabel_TELBEZOFile
        {
            get { return (string)GetValue(StringLabel_TELBEZOFileProperty); }
            set { SetValue(StringLabel_TELBEZOFileProperty, value); }
        }

        public string StringLabel_CurrentRemain
        {
            get { return (string)GetValue(StringLabel_CurrentRemainProperty); }
            set { SetValue(StringLabel_CurrentRemainProperty, value); }
        }

        public string StringLabel_CustomColor
        {
            get { return (string)GetValue(StringLabel_CustomColorProperty); }
            set { SetValue(StringLabel_CustomColorProperty, value); }
        }

        public string StringLabel_CustomDateRange
        {
            get { return (string)GetValue(StringLabel_CustomDateRangeProperty); }
            set { SetValue(StringLabel_CustomDateRangeProperty, value); }
        }

        public string StringLabel_CustomLocation
        {
            get { return (string)GetValue(StringLabel_CustomLocationProperty); }
            set { SetValue(StringLabel_CustomLocationProperty, value); }
        }

        /// <summary>
        /// Delete, DeleteCurrentColor and the Del*Record entries that follow each read and write
        /// their own identifier. They form a naming group only and have no shared logic.
        /// </summary>
        public string StringLabel_Delete
        {
            get { return (string)GetValue(StringLabel_DeleteProperty); }
            set { SetValue(StringLabel_DeleteProperty, value); }
        }

        public string StringLabel_DeleteCurrentColor
        {
            get { return (string)GetValue(StringLabel_DeleteCurrentColorProperty); }
            set { SetValue(StringLabel_DeleteCurrentColorProperty, value); }
        }

        public string StringLabel_DelExportRecord
        {
            get { return (string)GetValue(StringLabel_DelExportRecordProperty); }
            set { SetValue(StringLabel_DelExportRecordProperty, value); }
        }

        public string StringLabel_DelRecord
        {
            get { return (string)GetValue(StringLabel_DelRecordProperty); }
            set { SetValue(StringLabel_DelRecordProperty, value); }
        }

        public string StringLabel_DelTranslateRecord
        {
            get { return (string)GetValue(StringLabel_DelTranslateRecordProperty); }
            set { SetValue(StringLabel_DelTranslateRecordProperty, value); }
        }

        public string StringLabel_DesktopLocation
        {
            get { return (string)GetValue(StringLabel_DesktopLocationProperty); }
            set { SetValue(StringLabel_DesktopLocationProperty, value); }
        }

        public string StringLabel_Display
        {
            get { return (string)GetValue(StringLabel_DisplayProperty); }
            set { SetValue(StringLabel_DisplayProperty, value); }
        }

        public string StringLabel_Doc
        {
            get { return (string)GetValue(StringLabel_DocProperty); }
            set { SetValue(StringLabel_DocProperty, value); }
        }

        public string StringLabel_Done
        {
            get { return (string)GetValue(StringLabel_DoneProperty); }
            set { SetValue(StringLabel_DoneProperty, value); }
        }

        /// <summary>
        /// Any placeholder tokens inside the stored string are neither checked nor filled in here.
        /// The getter returns the string exactly as it was last set or registered.
        /// </summary>
        public string StringLabel_DoubleLangOrNot
        {
            get { return (string)GetValue(StringLabel_DoubleLangOrNotProperty); }
            set { SetValue(StringLabel_DoubleLangOrNotProperty, value); }
        }

        public string StringLabel_DoubleLangWarningWithNotSupport
        {
            get { return (string)GetValue(StringLabel_DoubleLangWarningWithNotSupportProperty); }
            set { SetValue(StringLabel_DoubleLangWarningWithNotSupportProperty, value); }
        }

        /// <summary>
        /// The Drag group here uses one identifier per wrapper. Bindings to different Drag entries
        /// can show different text at the same time.
        /// </summary>
        public string StringLabel_DragFile
        {
            get { return (string)GetValue(StringLabel_DragFileProperty); }
            set { SetValue(StringLabel_DragFileProperty, value); }
        }

        public string StringLabel_DragHereToKnow
        {
            get { return (string)GetValue(StringLabel_DragHereToKnowProperty); }
            set { SetValue(StringLabel_DragHereToKnowProperty, value); }
        }

        public string StringLabel_DragHereToTranslate
        {
            get { return (string)GetValue(StringLabel_DragHereToTranslateProperty); }
            set { SetValue(StringLabel_DragHereToTranslateProperty, value); }
        }

        public string StringLabel_DragSelectFile
        {
            get { return (string)GetValue(StringLabel_DragSelectFileProperty); }
            set { SetValue(StringLabel_DragSelectFileProperty, value); }
        }

        public string StringLabel_DragSourceFile
        {
            get { return (string)GetValue(StringLabel_DragSourceFileProperty); }
            set { SetValue(StringLabel_DragSourceFileProperty, value); }
        }

        public string StringLabel_DragTargetFile
        {
            get { return (string)GetValue(StringLabel_DragTargetFileProperty); }
            set { SetValue(StringLabel_DragTargetFileProperty, value); }
        }

        public string StringLabel_Due
        {
            get { return (string)GetValue(StringLabel_DueProperty); }
            set { SetValue(StringLabel_DueProperty, value); }
        }

        public string StringLabel_EditQuery
        {
            get { return (string)GetValue(StringLabel_EditQueryProperty); }
            set { SetValue(StringLabel_EditQueryProperty, value); }
        }

        public string StringLabel_EnsureNewPassword
        {
            get { return (string)GetValue(StringLabel_EnsureNewPasswordProperty); }
            set { SetValue(StringLabel_EnsureNewPasswordProperty, value); }
        }

        /// <summary>
        /// The ES and ESMF prefixed entries from here on follow the same wrapper pattern. Their
        /// names are used as they stand, and each pairs with its own identifier carrying the same
        /// name.
        /// </summary>
        public string StringLabel_ESBlurColor
        {
            get { return (string)GetValue(StringLabel_ESBlurColorProperty); }
            set { SetValue(StringLabel_ESBlurColorProperty, value); }
        }

        public string StringLabel_ESCloseColor
        {
            get { return (string)GetValue(StringLabel_ESCloseColorProperty); }
            set { SetValue(StringLabel_ESCloseColorProperty, value); }
        }

        public string StringLabel_ESMainColor
        {
            get { return (string)GetValue(StringLabel_ESMainColorProperty); }
            set { SetValue(StringLabel_ESMainColorProperty, value); }
        }

        public string StringLabel_ESMaskText
        {
            get { return (string)GetValue(StringLabel_ESMaskTextProperty); }
            set { SetValue(StringLabel_ESMaskTextProperty, value); }
        }

        public string StringLabel_ESMenuForground
        {
            get { return (string)GetValue(StringLabel_ESMenuForgroundProperty); }
            set { SetValue(StringLabel_ESMenuForgroundProperty, value); }
        }

        public string StringLabel_ESMenuOverBack
        {
            get { return (string)GetValue(StringLabel_ESMenuOverBackProperty); }
            set { SetValue(StringLabel_ESMenuOverBackProperty, value); }
        }

        public string StringLabel_ESMFDarkBack
        {
            get { return (string)GetValue(StringLabel_ESMFDarkBackProperty); }
            set { SetValue(StringLabel_ESMFDarkBackProperty, value); }
        }

        public string StringLabel_ESMFDarkText
        {
            get { return (string)GetValue(StringLabel_ESMFDarkTextProperty); }
            set { SetValue(StringLabel_ESMFDarkTextProperty, value); }
        }

        public string StringLabel_ESMFDarkTitle
        {
            get { return (string)GetValue(StringLabel_ESMFDarkTitleProperty); }
            set { SetValue(StringLabel_ESMFDarkTitleProperty, value); }
        }

        public string StringLabel_ESMFDoubleNo
        {
            get { return (string)GetValue(StringLabel_ESMFDoubleNoProperty); }
            set { SetValue(StringLabel_ESMFDoubleNoProperty, value); }
        }

        public string StringLabel_ESMFMenuBack
        {
            get { return (string)GetValue(StringLabel_ESMFMenuBackProperty); }
            set { SetValue(StringLabel_ESMFMenuBackProperty, value); }
        }

        public string StringLabel_ESMFSelectedBack
        {
            get { return (string)GetValue(StringLabel_ESMFSelectedBackProperty); }
            set { SetValue(StringLabel_ESMFSelectedBackProperty, value); }
        }

        public string StringLabel_ESMFText
        {
            get { return (string)GetValue(StringLabel_ESMFTextProperty); }
            set { SetValue(StringLabel_ESMFTextProperty, value); }
        }

        public string StringLabel_ESMFTitleText
        {
            get { return (string)GetValue(StringLabel_ESMFTitleTextProperty); }
            set { SetValue(StringLabel_ESMFTitleTextProperty, value); }
        }

        /// <summary>
        /// The identifier keeps the same spelling as the wrapper,
        /// StringLabel_ESSqureMenuEageProperty, so the two must be renamed together if either
        /// changes.
        /// </summary>
        public string StringLabel_ESSqureMenuEage
        {
            get { return (string)GetValue(StringLabel_ESSqureMenuEageProperty); }
            set { SetValue(StringLabel_ESSqureMenuEageProperty, value); }
        }

        public string StringLabel_ESText
        {
            get { return (string)GetValue(StringLabel_ESTextProperty); }
            set { SetValue(StringLabel_ESTextProperty, value); }
        }

        public string StringLabel_ESWhiteText
        {
            get { return (string)GetValue(StringLabel_ESWhiteTextProperty); }
            set { SetValue(StringLabel_ESWhiteTextProperty, value); }
        }

        public string StringLabel_ESWindowEnsureBack
        {
            get { return (string)GetValue(StringLabel_ESWindowEnsureBackProperty); }
            set { SetValue(StringLabel_ESWindowEnsureBackProperty, value); }
        }

        public string StringLabel_ESWindowHeaderBack
        {
            get { return (string)GetValue(StringLabel_ESWindowHeaderBackProperty); }
            set { SetValue(StringLabel_ESWindowHeaderBackProperty, value); }
        }

        public string StringLabel_ESWindowNormalBack
        {
            get { return (string)GetValue(StringLabel_ESWindowNormalBackProperty); }
            set { SetValue(StringLabel_ESWindowNormalBackProperty, value); }
        }

        public string StringLabel_ExactTranslateShort
        {
            get { return (string)GetValue(StringLabel_ExactTranslateShortProperty); }
            set { SetValue(StringLabel_ExactTranslateShortProperty, value); }
        }

        public string StringLabel_Excel
        {
            get { return (string)GetValue(StringLabel_ExcelProperty); }
            set { SetValue(StringLabel_ExcelProperty, value); }
        }

        /// <summary>
        /// Like the rest of the file, this setter replaces the local value outright. A style or
        /// inherited value for the same property has no effect until ClearValue removes the local
        /// one.
        /// </summary>
        public string StringLabel_ExChangeLang
        {
            get { return (string)GetValue(StringLabel_ExChangeLangProperty); }
            set { SetValue(StringLabel_ExChangeLangProperty, value); }
        }

        /// <summary>
        /// StringLabel_Expand and StringLabel_ExpandAll are separate entries, matching the
        /// Collapsed and CollapsedAll pair above.
        /// </summary>
        public string StringLabel_Expand
        {
            get { return (string)GetValue(StringLabel_ExpandProperty); }
            set { SetValue(StringLabel_ExpandProperty, value); }
        }

        public string StringLabel_ExpandAll
        {
            get { return (string)GetValue(StringLabel_ExpandAllProperty); }
            set { SetValue(StringLabel_ExpandAllProperty, value); }
        }

        /// <summary>
        /// Export and the ExportColorFile, ExportFilePath and ExportLocalType entries below each
        /// read and write their own identifier. Updating one does not propagate to the others.
        /// </summary>
        public string StringLabel_Export
        {
            get { return (string)GetValue(StringLabel_ExportProperty); }
            set { SetValue(StringLabel_ExportProperty, value); }
        }

        public string StringLabel_ExportColorFile
        {
            get { return (string)GetValue(StringLabel_ExportColorFileProperty); }
            set { SetValue(StringLabel_ExportColorFileProperty, value); }
        }

        public string StringLabel_ExportFilePath
        {
            get { return (string)GetValue(StringLabel_ExportFilePathProperty); }
            set { SetValue(StringLabel_ExportFilePathProperty, value); }
        }

        public string StringLabel_ExportLocalType
        {
            get { return (string)GetValue(StringLabel_ExportLocalTypeProperty); }
            set { SetValue(StringLabel_ExportLocalTypeProperty, value); }
        }

        public string StringLabel_FileHasNotExists
        {
            get { return (string)GetValue(StringLabel_FileHasNotExistsProperty); }
            set { SetValue(StringLabel_FileHasNotExistsProperty, value); }
        }

        public string StringLabel_FileLibCount
        {
            get { return (string)GetValue(StringLabel_FileLibCountProperty); }
            set { SetValue(StringLabel_FileLibCountProperty, value); }
        }

        public string StringLabel_FileLibName
        {
            get { return (string)GetValue(StringLabel_FileLibNameProperty); }
            set { SetValue(StringLabel_FileLibNameProperty, value); }
        }

        public string StringLabel_FileLibTime
        {
            get { return (string)GetValue(StringLabel_FileLibTimeProperty); }
            set { SetValue(StringLabel_FileLibTimeProperty, value); }
        }

        public string StringLabel_FileLocation
        {
            get { return (string)GetValue(StringLabel_FileLocationProperty); }
            set { SetValue(StringLabel_FileLocationProperty, value); }
        }

        public string StringLabel_FilesTranslateComplete
        {
            get { return (string)GetValue(StringLabel_FilesTranslateCompleteProperty); }
            set { SetValue(StringLabel_FilesTranslateCompleteProperty, value); }
        }

        public string StringLabel_FileTooLarge
        {
            get { return (string)GetValue(StringLabel_FileTooLargeProperty); }
            set { SetValue(StringLabel_FileTooLargeProperty, value); }
        }

        public string StringLabel_Filter
        {
            get { return (string)GetValue(StringLabel_FilterProperty); }
            set { SetValue(StringLabel_FilterProperty, value); }
        }

        public string StringLabel_FinancialVersion
        {
            get { return (string)GetValue(StringLabel_FinancialVersionProperty); }
            set { SetValue(StringLabel_FinancialVersionProperty, value); }
        }

        /// <summary>
        /// StringLabel_Find, StringLabel_FindAndReplace, StringLabel_FindNext and
        /// StringLabel_FindPrevious each keep an independent value.
        /// </summary>
        public string StringLabel_Find
        {
            get { return (string)GetValue(StringLabel_FindProperty); }
            set { SetValue(StringLabel_FindProperty, value); }
        }

        public string StringLabel_FindAndReplace
        {
            get { return (string)GetValue(StringLabel_FindAndReplaceProperty); }
            set { SetValue(StringLabel_FindAndReplaceProperty, value); }
        }

        public string StringLabel_FindNext
        {
            get { return (string)GetValue(StringLabel_FindNextProperty); }
            set { SetValue(StringLabel_FindNextProperty, value); }
        }

        public string StringLabel_FindPrevious
        {
            get { return (string)GetValue(StringLabel_FindPreviousProperty); }
            set { SetValue(StringLabel_FindPreviousProperty, value); }
        }

        public string StringLabel_FirstPage
        {
            get { return (string)GetValue(StringLabel_FirstPageProperty); }
            set { SetValue(StringLabel_FirstPageProperty, value); }
        }

        public string StringLabel_ForeignTradeEBVersion
        {
            get { return (string)GetValue(StringLabel_ForeignTradeEBVersionProperty); }
            set { SetValue(StringLabel_ForeignTradeEBVersionProperty, value); }
        }

        public string StringLabel_ForeignVersion
        {
            get { return (string)GetValue(StringLabel_ForeignVersionProperty); }
            set { SetValue(StringLabel_ForeignVersionProperty, value); }
        }

        public string StringLabel_Good
        {
            get { return (string)GetValue(StringLabel_GoodProperty); }
            set { SetValue(StringLabel_GoodProperty, value); }
        }

        public string StringLabel_Great
        {
            get { return (string)GetValue(StringLabel_GreatProperty); }
            set { SetValue(StringLabel_GreatProperty, value); }
        }

        public string StringLabel_HasFoundCount
        {
            get { return (string)GetValue(StringLabel_HasFoundCountProperty); }
            set { SetValue(StringLabel_HasFoundCountProperty, value); }
        }

        public string StringLabel_Help
        {
            get { return (string)GetValue(StringLabel_HelpProperty); }
            set { SetValue(StringLabel_HelpProperty, value); }
        }

        public string StringLabel_HistoryFile
        {
            get { return (string)GetValue(StringLabel_HistoryFileProperty); }
            set { SetValue(StringLabel_HistoryFileProperty, value); }
        }

        /// <summary>
        /// StringLabel_HistoryFile2 uses StringLabel_HistoryFile2Property, not the identifier of
        /// StringLabel_HistoryFile above. The two properties therefore hold unrelated values.
        /// </summary>
        public string StringLabel_HistoryFile2
        {
            get { return (string)GetValue(StringLabel_HistoryFile2Property); }
            set { SetValue(StringLabel_HistoryFile2Property, value); }
        }

        public string StringLabel_ID
        {
            get { return (string)GetValue(StringLabel_IDProperty); }
            set { SetValue(StringLabel_IDProperty, value); }
        }

        public string StringLabel_Image
        {
            get { return (string)GetValue(StringLabel_ImageProperty); }
            set { SetValue(StringLabel_ImageProperty, value); }
        }

        public string StringLabel_ImageFile
        {
            get { return (string)GetValue(StringLabel_ImageFileProperty); }
            set { SetValue(StringLabel_ImageFileProperty, value); }
        }

        public string StringLabel_ImportColorFile
        {
            get { return (string)GetValue(StringLabel_ImportColorFileProperty); }
            set { SetValue(StringLabel_ImportColorFileProperty, value); }
        }

        public string StringLabel_ImportFile
        {
            get { return (string)GetValue(StringLabel_ImportFileProperty); }
            set { SetValue(StringLabel_ImportFileProperty, value); }
        }

        public string StringLabel_ImportSuccessed
        {
            get { return (string)GetValue(StringLabel_ImportSuccessedProperty); }
            set { SetValue(StringLabel_ImportSuccessedProperty, value); }
        }

        public string StringLabel_InternationalProjectVersion
        {
            get { return (string)GetValue(StringLabel_InternationalProjectVersionProperty); }
            set { SetValue(StringLabel_InternationalProjectVersionProperty, value); }
        }

        public string StringLabel_IsCaseLetter
        {
            get { return (string)GetValue(StringLabel_IsCaseLetterProperty); }
            set { SetValue(StringLabel_IsCaseLetterProperty, value); }
        }

        public string StringLabel_Jump
        {
            get { return (string)GetValue(StringLabel_JumpProperty); }
            set { SetValue(StringLabel_JumpProperty, value); }
        }

        public string StringLabel_LastPage
        {
            get { return (string)GetValue(StringLabel_LastPageProperty); }
            set { SetValue(StringLabel_LastPageProperty, value); }
        }

        public string StringLabel_Latest
        {
            get { return (string)GetValue(StringLabel_LatestProperty); }
            set { SetValue(StringLabel_LatestProperty, value); }
        }

        public string StringLabel_LegalContractVersion
        {
            get { return (string)GetValue(StringLabel_LegalContractVersionProperty); }
            set { SetValue(StringLabel_LegalContractVersionProperty, value); }
        }

        /// <summary>
        /// If this property is ever the target of a OneWay binding, calling the setter replaces
        /// that binding with a local value. The property then stops following its source.
        /// </summary>
        public string StringLabel_LineNumber
        {
            get { return (string)GetValue(StringLabel_LineNumberProperty); }
            set { SetValue(StringLabel_LineNumberProperty, value); }
        }

        public string StringLabel_LocalExportFileCount
        {
            get { return (string)GetValue(StringLabel_LocalExportFileCountProperty); }
            set { SetValue(StringLabel_LocalExportFileCountProperty, value); }
        }

        public string StringLabel_LocalLogo
        {
            get { return (string)GetValue(StringLabel_LocalLogoProperty); }
            set { SetValue(StringLabel_LocalLogoProperty, value); }
        }

        public string StringLabel_LocalRecords
        {
            get { return (string)GetValue(StringLabel_LocalRecordsProperty); }
            set { SetValue(StringLabel_LocalRecordsProperty, value); }
        }

        public string StringLabel_LocalTransFileCount
        {
            get { return (string)GetValue(StringLabel_LocalTransFileCountProperty); }
            set { SetValue(StringLabel_LocalTransFileCountProperty, value); }
        }

        public string StringLabel_Login
        {
            get { return (string)GetValue(StringLabel_LoginProperty); }
            set { SetValue(StringLabel_LoginProperty, value); }
        }

        public string StringLabel_MainColor
        {
            get { return (string)GetValue(StringLabel_MainColorProperty); }
            set { SetValue(StringLabel_MainColorProperty, value); }
        }

        public string StringLabel_MainContextMenu
        {
            get { return (string)GetValue(StringLabel_MainContextMenuProperty); }
            set { SetValue(StringLabel_MainContextMenuProperty, value); }
        }

        /// <summary>
        /// The name is spelled StringLabel_MemoryItermsModifyTime and must be referred to with that
        /// exact spelling.
        /// </summary>
        public string StringLabel_MemoryItermsModifyTime
        {
            get { return (string)GetValue(StringLabel_MemoryItermsModifyTimeProperty); }
            set { SetValue(StringLabel_MemoryItermsModifyTimeProperty, value); }
        }

        public string StringLabel_MemoryLibCount
        {
            get { return (string)GetValue(StringLabel_MemoryLibCountProperty); }
            set { SetValue(StringLabel_MemoryLibCountProperty, value); }
        }

        public string StringLabel_MemoryLibName
        {
            get { return (string)GetValue(StringLabel_MemoryLibNameProperty); }
            set { SetValue(StringLabel_MemoryLibNameProperty, value); }
        }

        /// <summary>
        /// The spelling StringLabel_MemoryLibTraslateDirection is shared by the wrapper and its
        /// identifier, so code and XAML must use it unchanged.
        /// </summary>
        public string StringLabel_MemoryLibTraslateDirection
        {
            get { return (string)GetValue(StringLabel_MemoryLibTraslateDirectionProperty); }
            set { SetValue(StringLabel_MemoryLibTraslateDirectionProperty, value); }
        }

        public string StringLabel_MenuStartLocation
        {
            get { return (string)GetValue(StringLabel_MenuStartLocationProperty); }
            set { SetValue(StringLabel_MenuStartLocationProperty, value); }
        }

        public string StringLabel_MFMenuStyle
        {
            get { return (string)GetValue(StringLabel_MFMenuStyleProperty); }
            set { SetValue(StringLabel_MFMenuStyleProperty, value); }
        }

        public string StringLabel_ModifyRecently
        {
            get { return (string)GetValue(StringLabel_ModifyRecentlyProperty); }
            set { SetValue(StringLabel_ModifyRecentlyProperty, value); }
        }

        public string StringLabel_ModifyTime
        {
            get { return (string)GetValue(StringLabel_ModifyTimeProperty); }
            set { SetValue(StringLabel_ModifyTimeProperty, value); }
        }

        public string StringLabel_MoreDots
        {
            get { return (string)GetValue(StringLabel_MoreDotsProperty); }
            set { SetValue(StringLabel_MoreDotsProperty, value); }
        }

        public string StringLabel_MyMemories
        {
            get { return (string)GetValue(StringLabel_MyMemoriesProperty); }
            set { SetValue(StringLabel_MyMemoriesProperty, value); }
        }

        public string StringLabel_MyMemoriesDescribe
        {
            get { return (string)GetValue(StringLabel_MyMemoriesDescribeProperty); }
            set { SetValue(StringLabel_MyMemoriesDescribeProperty, value); }
        }

        public string StringLabel_NeedEnsure
        {
            get { return (string)GetValue(StringLabel_NeedEnsureProperty); }
            set { SetValue(StringLabel_NeedEnsureProperty, value); }
        }

        public string StringLabel_NewPassword
        {
            get { return (string)GetValue(StringLabel_NewPasswordProperty); }
            set { SetValue(StringLabel_NewPasswordProperty, value); }
        }

        public string StringLabel_NewShort
        {
            get { return (string)GetValue(StringLabel_NewShortProperty); }
            set { SetValue(StringLabel_NewShortProperty, value); }
        }

        /// <summary>
        /// StringLabel_No, StringLabel_NoDisplay, StringLabel_NoLogo and StringLabel_None are four
        /// distinct properties with separate identifiers, despite their shared prefix.
        /// </summary>
        public string StringLabel_No
        {
            get { return (string)GetValue(StringLabel_NoProperty); }
            set { SetValue(StringLabel_NoProperty, value); }
        }

        public string StringLabel_NoDisplay
        {
            get { return (string)GetValue(StringLabel_NoDisplayProperty); }
            set { SetValue(StringLabel_NoDisplayProperty, value); }
        }

        public string StringLabel_NoLogo
        {
            get { return (string)GetValue(StringLabel_NoLogoProperty); }
            set { SetValue(StringLabel_NoLogoProperty, value); }
        }

        public string StringLabel_None
        {
            get { return (string)GetValue(StringLabel_NoneProperty); }
            set { SetValue(StringLabel_NoneProperty, value); }
        }

        public string StringLabel_NormalStyle
        {
            get { return (string)GetValue(StringLabel_NormalStyleProperty); }
            set { SetValue(StringLabel_NormalStyleProperty, value); }
        }

        public string StringLabel_NormalTranslateShort
        {
            get { return (string)GetValue(StringLabel_NormalTranslateShortProperty); }
            set { SetValue(StringLabel_NormalTranslateShortProperty, value); }
        }

        /// <summary>
        /// The last wrapper follows the same rules as the rest. Values must be read and written on
        /// the owning thread, null passes through unchanged, and a stored non-string value makes
        /// the getter throw.
        /// </summary>
        public string StringLabel_NormalVersion
        {
            get { return (string)GetValue(StringLabel_NormalVersionProperty); }
            set { SetValue(StringLabel_NormalVersionProperty, value); }
        }        
    }
}
