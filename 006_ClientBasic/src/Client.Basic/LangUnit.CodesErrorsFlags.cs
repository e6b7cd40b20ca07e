/*
 * Exposes a large set of display strings as WPF dependency properties on one DependencyObject, so
 * that bindings can read them and refresh when a string is replaced. Every property is a thin CLR
 * wrapper: the getter casts GetValue of a matching static key to string, and the setter passes the
 * value to SetValue, so the per-instance value store holds the state, not the wrapper. The
 * properties form groups by prefix: StringCode_, StringError_, StringFlags_ and StringLabel_.
 * Alongside them, an instance keeps a flag set by its constructor and a public list of three
 * replacement strings.
 */
using System;
using System.Collections.Generic;

using System.Windows.Markup;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Ink;
namespace Client.Basic;

public partial class LangUnit : DependencyObject
{
    #region lang value

    /// <summary>
    /// Flag captured at construction; the parameterless constructor leaves it at false, so the two
    /// constructors differ only in this value.
    /// </summary>
    bool isSG;
    /// <summary>
    /// Records the caller's choice in isSG. As with any DependencyObject, the new instance is tied
    /// to the Dispatcher of the thread that runs this constructor, so later reads and writes of the
    /// properties must happen on that thread.
    /// </summary>
    public LangUnit(bool _isSg)
    {
        isSG = _isSg;
    }

    /// <summary>
    /// A XAML object element without arguments can only create the type through a public
    /// parameterless constructor. Instances made this way have isSG false.
    /// </summary>
    public LangUnit() { }


    Uri _Source;

    /// <summary>
    /// Plain public field, filled with three entries per instance. Callers may add or remove
    /// entries at run time, but because it is not a dependency property, such changes raise no
    /// notification to bindings.
    /// </summary>
    public List<string> ReplaceStrs = new List<string>()
    {
        "TELBEZO",
        "云译通",
        "zenbevo",
    };

    /// <summary>
    /// The getter returns the effective value for this instance. A local value set through the
    /// setter wins; otherwise the default registered with StringCode_AllProperty is returned. The
    /// key is static, but the stored text is held per instance.
    /// </summary>
    public string StringCode_All
    {
        get
        {
            // Casting a null object to string succeeds, so a stored null reads back as null. Any
            // other non-string value under this key would throw InvalidCastException here.
            return (string)(GetValue(StringCode_AllProperty));
        }
        set
        {
            // SetValue stores a local value and notifies listeners on the key, so a binding whose
            // source path is StringCode_All refreshes its target.
            SetValue(StringCode_AllProperty, value);
        }
    }


    /// <summary>
    /// Held under its own key, so this text is independent of StringCode_All even though the two
    /// names share a prefix.
    /// </summary>
    public string StringCode_AllTranslateQuality
    {
        get
        {
            return (string)(GetValue(StringCode_AllTranslateQualityProperty));
        }
        set
        {
            SetValue(StringCode_AllTranslateQualityProperty, value);
        }
    }

    /// <summary>
    /// The binding engine reads and writes through StringCode_BatchTipsHeaderProperty directly, not
    /// through this wrapper. Logic added to the getter or setter would run for code callers but be
    /// skipped by bindings.
    /// </summary>
    public string StringCode_BatchTipsHeader
    {
        get
        {
            return (string)(GetValue(StringCode_BatchTipsHeaderProperty));
        }
        set
        {
            SetValue(StringCode_BatchTipsHeaderProperty, value);
        }
    }

    /// <summary>
    /// Getter and setter must name the same key. If one accessor pointed at a different Property
    /// field, reads and writes would silently diverge.
    /// </summary>
    public string StringCode_BatchTipsNullFileInclude
    {
        get
        {
            return (string)(GetValue(StringCode_BatchTipsNullFileIncludeProperty));
        }
        set
        {
            SetValue(StringCode_BatchTipsNullFileIncludeProperty, value);
        }
    }

    /// <summary>
    /// Either accessor throws InvalidOperationException when called from a thread other than the
    /// one that created the instance, because DependencyObject checks access in GetValue and
    /// SetValue.
    /// </summary>
    public string StringCode_CheckPasswordLength
    {
        get
        {
            return (string)(GetValue(StringCode_CheckPasswordLengthProperty));
        }
        set
        {
            SetValue(StringCode_CheckPasswordLengthProperty, value);
        }
    }

    /// <summary>
    /// Assigning the text that is already stored raises no change notification, so bound targets
    /// are not refreshed for a repeated identical value.
    /// </summary>
    public string StringCode_CheckPasswordRule
    {
        get
        {
            return (string)(GetValue(StringCode_CheckPasswordRuleProperty));
        }
        set
        {
            SetValue(StringCode_CheckPasswordRuleProperty, value);
        }
    }

    /// <summary>
    /// A local value set here overrides the key's default. ClearValue(StringCode_ComputerProperty)
    /// removes it, and the getter falls back to the default again.
    /// </summary>
    public string StringCode_Computer
    {
        get
        {
            return (string)(GetValue(StringCode_ComputerProperty));
        }
        set
        {
            SetValue(StringCode_ComputerProperty, value);
        }
    }

    /// <summary>
    /// Any change or coerce callback registered with this key runs synchronously inside SetValue,
    /// before the setter returns.
    /// </summary>
    public string StringCode_ContainsBadFiles
    {
        get
        {
            return (string)(GetValue(StringCode_ContainsBadFilesProperty));
        }
        set
        {
            SetValue(StringCode_ContainsBadFilesProperty, value);
        }
    }

    /// <summary>
    /// Until something assigns this property, the getter returns whatever default value the key was
    /// registered with.
    /// </summary>
    public string StringCode_DateTo
    {
        get
        {
            return (string)(GetValue(StringCode_DateToProperty));
        }
        set
        {
            SetValue(StringCode_DateToProperty, value);
        }
    }

    /// <summary>
    /// Bindings locate this property by the CLR name StringCode_DemoFileType. Renaming it without
    /// updating binding paths leaves those bindings unresolved at run time, and they fail without
    /// throwing.
    /// </summary>
    public string StringCode_DemoFileType
    {
        get
        {
            return (string)(GetValue(StringCode_DemoFileTypeProperty));
        }
        set
        {
            SetValue(StringCode_DemoFileTypeProperty, value);
        }
    }

    /// <summary>
    /// Values are per instance: two LangUnit objects can hold different text for this key at the
    /// same time.
    /// </summary>
    public string StringCode_DeskTop
    {
        get
        {
            return (string)(GetValue(StringCode_DeskTopProperty));
        }
        set
        {
            SetValue(StringCode_DeskTopProperty, value);
        }
    }

    /// <summary>
    /// Stored separately from StringCode_InputNewPassword, so updating one prompt never changes the
    /// other.
    /// </summary>
    public string StringCode_EnsureNewPassword
    {
        get
        {
            // No fallback or formatting happens on read; the stored string is returned exactly as
            // it was set.
            return (string)(GetValue(StringCode_EnsureNewPasswordProperty));
        }
        set
        {
            SetValue(StringCode_EnsureNewPasswordProperty, value);
        }
    }

    /// <summary>
    /// A stored null reads back as null here, so callers composing a prompt from it need to expect
    /// that case.
    /// </summary>
    public string StringCode_InputNewPassword
    {
        get
        {
            return (string)(GetValue(StringCode_InputNewPasswordProperty));
        }
        set
        {
            SetValue(StringCode_InputNewPasswordProperty, value);
        }
    }

    /// <summary>
    /// This is the third password prompt in a row, each under its own key. Swapping the key names
    /// in one accessor would show one prompt in place of another.
    /// </summary>
    public string StringCode_InputOldPassword
    {
        get
        {
            return (string)(GetValue(StringCode_InputOldPasswordProperty));
        }
        set
        {
            SetValue(StringCode_InputOldPasswordProperty, value);
        }
    }

    /// <summary>
    /// A write from a background thread must be marshalled through the instance's Dispatcher, for
    /// example Dispatcher.Invoke, or SetValue throws.
    /// </summary>
    public string StringCode_NoMoreTips
    {
        get
        {
            return (string)(GetValue(StringCode_NoMoreTipsProperty));
        }
        set
        {
            SetValue(StringCode_NoMoreTipsProperty, value);
        }
    }

    /// <summary>
    /// The is-same text here and the not-same text below sit under different keys. Swapping the
    /// keys in one accessor would display the opposite message.
    /// </summary>
    public string StringCode_OldAndNewPasswordIsSame
    {
        get
        {
            return (string)(GetValue(StringCode_OldAndNewPasswordIsSameProperty));
        }
        set
        {
            SetValue(StringCode_OldAndNewPasswordIsSameProperty, value);
        }
    }

    /// <summary>
    /// Holds only the not-same text; it is not derived from, or kept in step with, the is-same
    /// property above.
    /// </summary>
    public string StringCode_OldAndNewPasswordNotSame
    {
        get
        {
            return (string)(GetValue(StringCode_OldAndNewPasswordNotSameProperty));
        }
        set
        {
            SetValue(StringCode_OldAndNewPasswordNotSameProperty, value);
        }
    }

    /// <summary>
    /// The 7 belongs to the identifier only. No number is computed or inserted here; the text is
    /// stored as given.
    /// </summary>
    public string StringCode_Recent7
    {
        get
        {
            return (string)(GetValue(StringCode_Recent7Property));
        }
        set
        {
            SetValue(StringCode_Recent7Property, value);
        }
    }

    /// <summary>
    /// Code and bindings must use the spelling Successed exactly, since that is the identifier.
    /// </summary>
    public string StringCode_Successed
    {
        get
        {
            return (string)(GetValue(StringCode_SuccessedProperty));
        }
        set
        {
            SetValue(StringCode_SuccessedProperty, value);
        }
    }

    /// <summary>
    /// The getter returns the raw stored text. Filling in any placeholder the text contains is left
    /// to the caller.
    /// </summary>
    public string StringCode_TranslatedWith
    {
        get
        {
            return (string)(GetValue(StringCode_TranslatedWithProperty));
        }
        set
        {
            SetValue(StringCode_TranslatedWithProperty, value);
        }
    }

    /// <summary>
    /// The StringError_ group follows the same wrapper pattern. These properties only hold message
    /// text; nothing here throws or catches exceptions, despite the Exception suffix on many names.
    /// </summary>
    public string StringError_AccountLoginedOnOtherPlace
    {
        get
        {
            return (string)(GetValue(StringError_AccountLoginedOnOtherPlaceProperty));
        }
        set
        {
            SetValue(StringError_AccountLoginedOnOtherPlaceProperty, value);
        }
    }

    /// <summary>
    /// Reading this before any assignment yields the key's default, so a message shown early may be
    /// the default rather than assigned text.
    /// </summary>
    public string StringError_ChatAddressError
    {
        get
        {
            return (string)(GetValue(StringError_ChatAddressErrorProperty));
        }
        set
        {
            SetValue(StringError_ChatAddressErrorProperty, value);
        }
    }

    /// <summary>
    /// Both accessors go through StringError_ClientManagerDisConnectedProperty, and the key field
    /// must keep this exact casing for the code to compile.
    /// </summary>
    public string StringError_ClientManagerDisConnected
    {
        get
        {
            return (string)(GetValue(StringError_ClientManagerDisConnectedProperty));
        }
        set
        {
            SetValue(StringError_ClientManagerDisConnectedProperty, value);
        }
    }

    /// <summary>
    /// An assigned value stays until it is replaced or cleared. Nothing in the wrapper resets it
    /// when another property changes.
    /// </summary>
    public string StringError_CommunicationException
    {
        get
        {
            return (string)(GetValue(StringError_CommunicationExceptionProperty));
        }
        set
        {
            SetValue(StringError_CommunicationExceptionProperty, value);
        }
    }

    /// <summary>
    /// The getter can return null if null was assigned, so a dialog built from this text must
    /// handle that case.
    /// </summary>
    public string StringError_ConfirmToRestart
    {
        get
        {
            return (string)(GetValue(StringError_ConfirmToRestartProperty));
        }
        set
        {
            SetValue(StringError_ConfirmToRestartProperty, value);
        }
    }

    /// <summary>
    /// Kept under a key distinct from the Cancel variant below. Each can be set independently, and
    /// neither is derived from the other.
    /// </summary>
    public string StringError_TELBEZOHasRun
    {
        get
        {
            return (string)(GetValue(StringError_TELBEZOHasRunProperty));
        }
        set
        {
            SetValue(StringError_TELBEZOHasRunProperty, value);
        }
    }

    /// <summary>
    /// Setting this property does not touch the previous one, even though the two names differ only
    /// by the Cancel suffix.
    /// </summary>
    public string StringError_TELBEZOHasRunCancel
    {
        get
        {
            return (string)(GetValue(StringError_TELBEZOHasRunCancelProperty));
        }
        set
        {
            SetValue(StringError_TELBEZOHasRunCancelProperty, value);
        }
    }

    /// <summary>
    /// The change notification from SetValue reaches only listeners on this key. Code that copied
    /// the string earlier keeps the old text.
    /// </summary>
    public string StringError_DocumentHandlingException
    {
        get
        {
            return (string)(GetValue(StringError_DocumentHandlingExceptionProperty));
        }
        set
        {
            SetValue(StringError_DocumentHandlingExceptionProperty, value);
        }
    }

    /// <summary>
    /// The setter replaces the whole string. There is no partial update, so editing part of the
    /// text takes a read, a change and a write by the caller.
    /// </summary>
    public string StringError_DongleIsNotFoundException
    {
        get
        {
            return (string)(GetValue(StringError_DongleIsNotFoundExceptionProperty));
        }
        set
        {
            SetValue(StringError_DongleIsNotFoundExceptionProperty, value);
        }
    }

    /// <summary>
    /// The cast runs on every read, so a non-string stored under this key fails at the first read
    /// rather than at the write.
    /// </summary>
    public string StringError_DueDateIsExpiredException
    {
        get
        {
            return (string)(GetValue(StringError_DueDateIsExpiredExceptionProperty));
        }
        set
        {
            SetValue(StringError_DueDateIsExpiredExceptionProperty, value);
        }
    }

    /// <summary>
    /// A bound target refreshes only if its binding source is this same LangUnit instance. A second
    /// instance keeps its own copy of the text.
    /// </summary>
    public string StringError_EndpointNotFoundException
    {
        get
        {
            return (string)(GetValue(StringError_EndpointNotFoundExceptionProperty));
        }
        set
        {
            SetValue(StringError_EndpointNotFoundExceptionProperty, value);
        }
    }

    /// <summary>
    /// The export failure text here and the import failure text further down use separate keys, so
    /// each may be set without affecting the other.
    /// </summary>
    public string StringError_ExportFileFailed
    {
        get
        {
            return (string)(GetValue(StringError_ExportFileFailedProperty));
        }
        set
        {
            SetValue(StringError_ExportFileFailedProperty, value);
        }
    }

    /// <summary>
    /// Writing through this typed setter can only store a string or null, which keeps the getter's
    /// cast from failing.
    /// </summary>
    public string StringError_FaultException
    {
        get
        {
            return (string)(GetValue(StringError_FaultExceptionProperty));
        }
        set
        {
            SetValue(StringError_FaultExceptionProperty, value);
        }
    }

    /// <summary>
    /// As with the other error texts, the value is plain data; this class does not decide when the
    /// message applies.
    /// </summary>
    public string StringError_FileHasNoWordsException
    {
        get
        {
            return (string)(GetValue(StringError_FileHasNoWordsExceptionProperty));
        }
        set
        {
            SetValue(StringError_FileHasNoWordsExceptionProperty, value);
        }
    }

    /// <summary>
    /// Long identifiers like this must match exactly between the CLR property, its key field and
    /// any binding path.
    /// </summary>
    public string StringError_FileTypeIsNotSupportedException
    {
        get
        {
            return (string)(GetValue(StringError_FileTypeIsNotSupportedExceptionProperty));
        }
        set
        {
            SetValue(StringError_FileTypeIsNotSupportedExceptionProperty, value);
        }
    }

    /// <summary>
    /// Assigning here raises a change for this key alone; the other error texts in the group are
    /// unaffected.
    /// </summary>
    public string StringError_ImportFileFailed
    {
        get
        {
            return (string)(GetValue(StringError_ImportFileFailedProperty));
        }
        set
        {
            SetValue(StringError_ImportFileFailedProperty, value);
        }
    }

    /// <summary>
    /// If the text is replaced while a bound element shows it, the binding updates that element in
    /// place.
    /// </summary>
    public string StringError_MachineCodeOverLimitException
    {
        get
        {
            return (string)(GetValue(StringError_MachineCodeOverLimitExceptionProperty));
        }
        set
        {
            SetValue(StringError_MachineCodeOverLimitExceptionProperty, value);
        }
    }

    /// <summary>
    /// The item text here and the lib text below differ in name only by Item versus Lib. A mix-up
    /// in either accessor would swap the two messages.
    /// </summary>
    public string StringError_MemoryItemAlreadyExistException
    {
        get
        {
            return (string)(GetValue(StringError_MemoryItemAlreadyExistExceptionProperty));
        }
        set
        {
            SetValue(StringError_MemoryItemAlreadyExistExceptionProperty, value);
        }
    }

    /// <summary>
    /// Stored under its own key, so replacing this text leaves the item-level message above
    /// unchanged.
    /// </summary>
    public string StringError_MemoryLibAlreadyExistException
    {
        get
        {
            return (string)(GetValue(StringError_MemoryLibAlreadyExistExceptionProperty));
        }
        set
        {
            SetValue(StringError_MemoryLibAlreadyExistExceptionProperty, value);
        }
    }

    /// <summary>
    /// Calling ClearValue on this key, rather than assigning null, returns the getter to the
    /// registered default.
    /// </summary>
    public string StringError_NotSupportOcrException
    {
        get
        {
            return (string)(GetValue(StringError_NotSupportOcrExceptionProperty));
        }
        set
        {
            SetValue(StringError_NotSupportOcrExceptionProperty, value);
        }
    }

    /// <summary>
    /// NoWebExpoloer is the identifier as spelled, and code and bindings must use it unchanged.
    /// </summary>
    public string StringError_NoWebExpoloer
    {
        get
        {
            return (string)(GetValue(StringError_NoWebExpoloerProperty));
        }
        set
        {
            SetValue(StringError_NoWebExpoloerProperty, value);
        }
    }

    /// <summary>
    /// This and the next four password texts each use their own key. None is computed from another,
    /// so each must be assigned separately for its message to change.
    /// </summary>
    public string StringError_PasswordHasInvalidCharException
    {
        get
        {
            return (string)(GetValue(StringError_PasswordHasInvalidCharExceptionProperty));
        }
        set
        {
            SetValue(StringError_PasswordHasInvalidCharExceptionProperty, value);
        }
    }

    /// <summary>
    /// A stored null reads back as null; the getter does not substitute a default text.
    /// </summary>
    public string StringError_PasswordIsNullException
    {
        get
        {
            return (string)(GetValue(StringError_PasswordIsNullExceptionProperty));
        }
        set
        {
            SetValue(StringError_PasswordIsNullExceptionProperty, value);
        }
    }

    /// <summary>
    /// A thread check runs before the lookup, so reading from a worker thread throws rather than
    /// returning text.
    /// </summary>
    public string StringError_PasswordIsWrongException
    {
        get
        {
            return (string)(GetValue(StringError_PasswordIsWrongExceptionProperty));
        }
        set
        {
            SetValue(StringError_PasswordIsWrongExceptionProperty, value);
        }
    }

    /// <summary>
    /// The text is returned as stored. If the message needs a length value, inserting it is left to
    /// the caller.
    /// </summary>
    public string StringError_PasswordLengthException
    {
        get
        {
            return (string)(GetValue(StringError_PasswordLengthExceptionProperty));
        }
        set
        {
            SetValue(StringError_PasswordLengthExceptionProperty, value);
        }
    }

    /// <summary>
    /// Another independent key in the password group; setting it changes no other password text.
    /// </summary>
    public string StringError_PasswordMustHasOneCharException
    {
        get
        {
            return (string)(GetValue(StringError_PasswordMustHasOneCharExceptionProperty));
        }
        set
        {
            SetValue(StringError_PasswordMustHasOneCharExceptionProperty, value);
        }
    }

    /// <summary>
    /// The encrypted-PDF text here and the PDF-operation text below use distinct keys and can be
    /// set independently.
    /// </summary>
    public string StringError_PdfIsEncryptedException
    {
        get
        {
            return (string)(GetValue(StringError_PdfIsEncryptedExceptionProperty));
        }
        set
        {
            SetValue(StringError_PdfIsEncryptedExceptionProperty, value);
        }
    }

    /// <summary>
    /// A write here notifies listeners on this key only, leaving the encrypted-PDF message above as
    /// it was.
    /// </summary>
    public string StringError_PdfOperateException
    {
        get
        {
            return (string)(GetValue(StringError_PdfOperateExceptionProperty));
        }
        set
        {
            SetValue(StringError_PdfOperateExceptionProperty, value);
        }
    }

    /// <summary>
    /// Holds message text only; no connection state is read or changed by either accessor.
    /// </summary>
    public string StringError_ServerConnectedFailed
    {
        get
        {
            return (string)(GetValue(StringError_ServerConnectedFailedProperty));
        }
        set
        {
            SetValue(StringError_ServerConnectedFailedProperty, value);
        }
    }

    /// <summary>
    /// Until assigned, the getter yields the key's registered default for this instance.
    /// </summary>
    public string StringError_SessionDoNotExistException
    {
        get
        {
            return (string)(GetValue(StringError_SessionDoNotExistExceptionProperty));
        }
        set
        {
            SetValue(StringError_SessionDoNotExistExceptionProperty, value);
        }
    }

    /// <summary>
    /// Despite the SG in the name, neither this accessor nor any other accessor here reads the isSG
    /// field set by the constructor.
    /// </summary>
    public string StringError_SGHasRun
    {
        get
        {
            return (string)(GetValue(StringError_SGHasRunProperty));
        }
        set
        {
            SetValue(StringError_SGHasRunProperty, value);
        }
    }

    /// <summary>
    /// STSDB is part of the identifier as it stands and must match exactly in the key field name.
    /// </summary>
    public string StringError_STSDBException
    {
        get
        {
            return (string)(GetValue(StringError_STSDBExceptionProperty));
        }
        set
        {
            SetValue(StringError_STSDBExceptionProperty, value);
        }
    }

    /// <summary>
    /// The timeout text here and StringError_WcfTimeOut further down are separate keys; assigning
    /// one does not alter the other.
    /// </summary>
    public string StringError_TranslateTimeOut
    {
        get
        {
            return (string)(GetValue(StringError_TranslateTimeOutProperty));
        }
        set
        {
            SetValue(StringError_TranslateTimeOutProperty, value);
        }
    }

    /// <summary>
    /// Setting the same text again is a no-op for notification purposes, so bound targets see no
    /// refresh.
    /// </summary>
    public string StringError_UnHandleError
    {
        get
        {
            return (string)(GetValue(StringError_UnHandleErrorProperty));
        }
        set
        {
            SetValue(StringError_UnHandleErrorProperty, value);
        }
    }

    /// <summary>
    /// UpdateError and UpdateFailed below are distinct keys, so each message must be assigned on
    /// its own.
    /// </summary>
    public string StringError_UpdateError
    {
        get
        {
            return (string)(GetValue(StringError_UpdateErrorProperty));
        }
        set
        {
            SetValue(StringError_UpdateErrorProperty, value);
        }
    }

    /// <summary>
    /// Stored independently of StringError_UpdateError above, even though the two names are close.
    /// </summary>
    public string StringError_UpdateFailed
    {
        get
        {
            return (string)(GetValue(StringError_UpdateFailedProperty));
        }
        set
        {
            SetValue(StringError_UpdateFailedProperty, value);
        }
    }

    /// <summary>
    /// This and the following user-name texts each read and write only their own key.
    /// </summary>
    public string StringError_UserNameDoNotExistException
    {
        get
        {
            return (string)(GetValue(StringError_UserNameDoNotExistExceptionProperty));
        }
        set
        {
            SetValue(StringError_UserNameDoNotExistExceptionProperty, value);
        }
    }

    /// <summary>
    /// Null, if assigned, reads back as null, because the cast passes a null object through.
    /// </summary>
    public string StringError_UserNameIsNullException
    {
        get
        {
            return (string)(GetValue(StringError_UserNameIsNullExceptionProperty));
        }
        set
        {
            SetValue(StringError_UserNameIsNullExceptionProperty, value);
        }
    }

    /// <summary>
    /// A local value written here takes precedence over the key's default until ClearValue is
    /// called.
    /// </summary>
    public string StringError_UserNameLockedException
    {
        get
        {
            return (string)(GetValue(StringError_UserNameLockedExceptionProperty));
        }
        set
        {
            SetValue(StringError_UserNameLockedExceptionProperty, value);
        }
    }

    /// <summary>
    /// Combined user-name-or-password text, held apart from the separate user-name and password
    /// messages in this group.
    /// </summary>
    public string StringError_UserNameOrPasswordIsWrongException
    {
        get
        {
            return (string)(GetValue(StringError_UserNameOrPasswordIsWrongExceptionProperty));
        }
        set
        {
            SetValue(StringError_UserNameOrPasswordIsWrongExceptionProperty, value);
        }
    }

    /// <summary>
    /// Either accessor throws when called off the creating thread, as with every property on this
    /// object.
    /// </summary>
    public string StringError_UserNotLoginedException
    {
        get
        {
            return (string)(GetValue(StringError_UserNotLoginedExceptionProperty));
        }
        set
        {
            SetValue(StringError_UserNotLoginedExceptionProperty, value);
        }
    }

    /// <summary>
    /// The second timeout text, independent of StringError_TranslateTimeOut above.
    /// </summary>
    public string StringError_WcfTimeOut
    {
        get
        {
            return (string)(GetValue(StringError_WcfTimeOutProperty));
        }
        set
        {
            SetValue(StringError_WcfTimeOutProperty, value);
        }
    }

    /// <summary>
    /// The getter performs no check on the text's content; whatever string was set is returned.
    /// </summary>
    public string StringError_WordsIsNotEnoughException
    {
        get
        {
            return (string)(GetValue(StringError_WordsIsNotEnoughExceptionProperty));
        }
        set
        {
            SetValue(StringError_WordsIsNotEnoughExceptionProperty, value);
        }
    }

    /// <summary>
    /// AppType and DomainType texts here and below are separate keys with their own values.
    /// </summary>
    public string StringError_WrongAppTypeException
    {
        get
        {
            return (string)(GetValue(StringError_WrongAppTypeExceptionProperty));
        }
        set
        {
            SetValue(StringError_WrongAppTypeExceptionProperty, value);
        }
    }

    /// <summary>
    /// Last entry of the StringError_ group; the pattern continues unchanged into the StringFlags_
    /// group.
    /// </summary>
    public string StringError_WrongDomainTypeException
    {
        get
        {
            return (string)(GetValue(StringError_WrongDomainTypeExceptionProperty));
        }
        set
        {
            SetValue(StringError_WrongDomainTypeExceptionProperty, value);
        }
    }

    /// <summary>
    /// The StringFlags_ group uses the same wrapper pattern. Each suffix is only part of the
    /// property name and of its key field's name.
    /// </summary>
    public string StringFlags_AR
    {
        get
        {
            return (string)(GetValue(StringFlags_ARProperty));
        }
        set
        {
            SetValue(StringFlags_ARProperty, value);
        }
    }

    /// <summary>
    /// Reads go through StringFlags_BEProperty alone; nothing here validates the suffix against any
    /// list.
    /// </summary>
    public string StringFlags_BE
    {
        get
        {
            return (string)(GetValue(StringFlags_BEProperty));
        }
        set
        {
            SetValue(StringFlags_BEProperty, value);
        }
    }

    /// <summary>
    /// Per-instance text, so different LangUnit objects can carry different values for this key.
    /// </summary>
    public string StringFlags_BG
    {
        get
        {
            return (string)(GetValue(StringFlags_BGProperty));
        }
        set
        {
            SetValue(StringFlags_BGProperty, value);
        }
    }

    public string StringFlags_BO
    {
        get
        {
            return (string)(GetValue(StringFlags_BOProperty));
        }
        set
        {
            SetValue(StringFlags_BOProperty, value);
        }
    }

    /// <summary>
    /// Bindings go straight to StringFlags_CSProperty, so logic added to this wrapper would be
    /// bypassed by them.
    /// </summary>
    public string StringFlags_CS
    {
        get
        {
            return (string)(GetValue(StringFlags_CSProperty));
        }
        set
        {
            SetValue(StringFlags_CSProperty, value);
        }
    }

    public string StringFlags_DA
    {
        get
        {
            return (string)(GetValue(StringFlags_DAProperty));
        }
        set
        {
            SetValue(StringFlags_DAProperty, value);
        }
    }

    /// <summary>
    /// Assigning identical text raises no change notification for this key.
    /// </summary>
    public string StringFlags_DE
    {
        get
        {
            return (string)(GetValue(StringFlags_DEProperty));
        }
        set
        {
            SetValue(StringFlags_DEProperty, value);
        }
    }

    public string StringFlags_EL
    {
        get
        {
            return (string)(GetValue(StringFlags_ELProperty));
        }
        set
        {
            SetValue(StringFlags_ELProperty, value);
        }
    }

    /// <summary>
    /// Until set, the getter returns the key's registered default.
    /// </summary>
    public string StringFlags_EN
    {
        get
        {
            return (string)(GetValue(StringFlags_ENProperty));
        }
        set
        {
            SetValue(StringFlags_ENProperty, value);
        }
    }

    public string StringFlags_ES
    {
        get
        {
            return (string)(GetValue(StringFlags_ESProperty));
        }
        set
        {
            SetValue(StringFlags_ESProperty, value);
        }
    }

    /// <summary>
    /// A stored null reads back as null through the cast.
    /// </summary>
    public string StringFlags_FA
    {
        get
        {
            return (string)(GetValue(StringFlags_FAProperty));
        }
        set
        {
            SetValue(StringFlags_FAProperty, value);
        }
    }

    public string StringFlags_FI
    {
        get
        {
            return (string)(GetValue(StringFlags_FIProperty));
        }
        set
        {
            SetValue(StringFlags_FIProperty, value);
        }
    }

    /// <summary>
    /// The getter and setter both name StringFlags_FRProperty; keeping them paired is what makes
    /// reads return the last write.
    /// </summary>
    public string StringFlags_FR
    {
        get
        {
            return (string)(GetValue(StringFlags_FRProperty));
        }
        set
        {
            SetValue(StringFlags_FRProperty, value);
        }
    }

    public string StringFlags_HE
    {
        get
        {
            return (string)(GetValue(StringFlags_HEProperty));
        }
        set
        {
            SetValue(StringFlags_HEProperty, value);
        }
    }

    /// <summary>
    /// The thread check in GetValue applies here too, so reads from a worker thread throw.
    /// </summary>
    public string StringFlags_HI
    {
        get
        {
            return (string)(GetValue(StringFlags_HIProperty));
        }
        set
        {
            SetValue(StringFlags_HIProperty, value);
        }
    }

    public string StringFlags_ID
    {
        get
        {
            return (string)(GetValue(StringFlags_IDProperty));
        }
        set
        {
            SetValue(StringFlags_IDProperty, value);
        }
    }

    /// <summary>
    /// A value written here persists until it is replaced or ClearValue is called on
    /// StringFlags_ITProperty.
    /// </summary>
    public string StringFlags_IT
    {
        get
        {
            return (string)(GetValue(StringFlags_ITProperty));
        }
        set
        {
            SetValue(StringFlags_ITProperty, value);
        }
    }

    public string StringFlags_JA
    {
        get
        {
            return (string)(GetValue(StringFlags_JAProperty));
        }
        set
        {
            SetValue(StringFlags_JAProperty, value);
        }
    }

    /// <summary>
    /// Change callbacks, if any are registered with this key, run during SetValue before the setter
    /// returns.
    /// </summary>
    public string StringFlags_KM
    {
        get
        {
            return (string)(GetValue(StringFlags_KMProperty));
        }
        set
        {
            SetValue(StringFlags_KMProperty, value);
        }
    }

    public string StringFlags_KO
    {
        get
        {
            return (string)(GetValue(StringFlags_KOProperty));
        }
        set
        {
            SetValue(StringFlags_KOProperty, value);
        }
    }

    /// <summary>
    /// Text is stored exactly as given; no trimming or case change happens in either accessor.
    /// </summary>
    public string StringFlags_LO
    {
        get
        {
            return (string)(GetValue(StringFlags_LOProperty));
        }
        set
        {
            SetValue(StringFlags_LOProperty, value);
        }
    }

    public string StringFlags_MN
    {
        get
        {
            return (string)(GetValue(StringFlags_MNProperty));
        }
        set
        {
            SetValue(StringFlags_MNProperty, value);
        }
    }

    /// <summary>
    /// A rename of this property requires the same change in every binding path that names it.
    /// </summary>
    public string StringFlags_MS
    {
        get
        {
            return (string)(GetValue(StringFlags_MSProperty));
        }
        set
        {
            SetValue(StringFlags_MSProperty, value);
        }
    }

    public string StringFlags_MY
    {
        get
        {
            return (string)(GetValue(StringFlags_MYProperty));
        }
        set
        {
            SetValue(StringFlags_MYProperty, value);
        }
    }

    /// <summary>
    /// Separate key from every other flag entry, so setting it changes only this text.
    /// </summary>
    public string StringFlags_NL
    {
        get
        {
            return (string)(GetValue(StringFlags_NLProperty));
        }
        set
        {
            SetValue(StringFlags_NLProperty, value);
        }
    }

    public string StringFlags_NO
    {
        get
        {
            return (string)(GetValue(StringFlags_NOProperty));
        }
        set
        {
            SetValue(StringFlags_NOProperty, value);
        }
    }

    /// <summary>
    /// Getter returns the stored string or the key's default; it never computes a value.
    /// </summary>
    public string StringFlags_PL
    {
        get
        {
            return (string)(GetValue(StringFlags_PLProperty));
        }
        set
        {
            SetValue(StringFlags_PLProperty, value);
        }
    }

    public string StringFlags_PT
    {
        get
        {
            return (string)(GetValue(StringFlags_PTProperty));
        }
        set
        {
            SetValue(StringFlags_PTProperty, value);
        }
    }

    /// <summary>
    /// The setter can be used from code or a binding; both paths end in a value stored under
    /// StringFlags_RUProperty.
    /// </summary>
    public string StringFlags_RU
    {
        get
        {
            return (string)(GetValue(StringFlags_RUProperty));
        }
        set
        {
            SetValue(StringFlags_RUProperty, value);
        }
    }

    public string StringFlags_SR
    {
        get
        {
            return (string)(GetValue(StringFlags_SRProperty));
        }
        set
        {
            SetValue(StringFlags_SRProperty, value);
        }
    }

    /// <summary>
    /// Another independent key in the flag group, with the same thread and cast rules as its
    /// neighbours.
    /// </summary>
    public string StringFlags_TA
    {
        get
        {
            return (string)(GetValue(StringFlags_TAProperty));
        }
        set
        {
            SetValue(StringFlags_TAProperty, value);
        }
    }

    public string StringFlags_TH
    {
        get
        {
            return (string)(GetValue(StringFlags_THProperty));
        }
        set
        {
            SetValue(StringFlags_THProperty, value);
        }
    }

    /// <summary>
    /// A non-string value under this key would fail the getter's cast with InvalidCastException.
    /// </summary>
    public string StringFlags_TR
    {
        get
        {
            return (string)(GetValue(StringFlags_TRProperty));
        }
        set
        {
            SetValue(StringFlags_TRProperty, value);
        }
    }

    public string StringFlags_UG
    {
        get
        {
            return (string)(GetValue(StringFlags_UGProperty));
        }
        set
        {
            SetValue(StringFlags_UGProperty, value);
        }
    }

    /// <summary>
    /// Local values set here outrank the key's default until they are cleared.
    /// </summary>
    public string StringFlags_UR
    {
        get
        {
            return (string)(GetValue(StringFlags_URProperty));
        }
        set
        {
            SetValue(StringFlags_URProperty, value);
        }
    }

    public string StringFlags_VI
    {
        get
        {
            return (string)(GetValue(StringFlags_VIProperty));
        }
        set
        {
            SetValue(StringFlags_VIProperty, value);
        }
    }

    /// <summary>
    /// ZS here and ZT below are distinct keys that differ only in their last letter, so swapping
    /// them in an accessor would swap the texts.
    /// </summary>
    public string StringFlags_ZS
    {
        get
        {
            return (string)(GetValue(StringFlags_ZSProperty));
        }
        set
        {
            SetValue(StringFlags_ZSProperty, value);
        }
    }

    /// <summary>
    /// Last entry of the StringFlags_ group, stored apart from StringFlags_ZS.
    /// </summary>
    public string StringFlags_ZT
    {
        get
        {
            return (string)(GetValue(StringFlags_ZTProperty));
        }
        set
        {
            SetValue(StringFlags_ZTProperty, value);
        }
    }

    /// <summary>
    /// The StringLabel_ group follows the same pattern; each label is held as a per-instance value
    /// under its own key.
    /// </summary>
    public string StringLabel_AboutAllowContent
    {
        get
        {
            return (string)(GetValue(StringLabel_AboutAllowContentProperty));
        }
        set
        {
            SetValue(StringLabel_AboutAllowContentProperty, value);
        }
    }

    /// <summary>
    /// The KR variant below uses a separate key, so this label and StringLabel_AboutBasicKR can
    /// hold different text at once.
    /// </summary>
    public string StringLabel_AboutBasic
    {
        get
        {
            return (string)(GetValue(StringLabel_AboutBasicProperty));
        }
        set
        {
            SetValue(StringLabel_AboutBasicProperty, value);
        }
    }

    /// <summary>
    /// Setting this KR label leaves StringLabel_AboutBasic unchanged, and the reverse holds too.
    /// </summary>
    public string StringLabel_AboutBasicKR
    {
        get
        {
            return (string)(GetValue(StringLabel_AboutBasicKRProperty));
        }
        set
        {
            SetValue(StringLabel_AboutBasicKRProperty, value);
        }
    }

    /// <summary>
    /// Independent of the KR label that follows; neither falls back to the other when unset.
    /// </summary>
    public string StringLabel_AboutCompany
    {
        get
        {
            return (string)(GetValue(StringLabel_AboutCompanyProperty));
        }
        set
        {
            SetValue(StringLabel_AboutCompanyProperty, value);
        }
    }

    /// <summary>
    /// When never assigned, this returns its own key's default, not the text of
    /// StringLabel_AboutCompany.
    /// </summary>
    public string StringLabel_AboutCompanyKR
    {
        get
        {
            return (string)(GetValue(StringLabel_AboutCompanyKRProperty));
        }
        set
        {
            SetValue(StringLabel_AboutCompanyKRProperty, value);
        }
    }

    /// <summary>
    /// The text is returned as stored; the getter does not build or check any address from it.
    /// </summary>
    public string StringLabel_AboutCompanyWebSite
    {
        get
        {
            return (string)(GetValue(StringLabel_AboutCompanyWebSiteProperty));
        }
        set
        {
            SetValue(StringLabel_AboutCompanyWebSiteProperty, value);
        }
    }

    /// <summary>
    /// KR counterpart of the label above, under its own key and assigned separately.
    /// </summary>
    public string StringLabel_AboutCompanyWebSiteKR
    {
        get
        {
            return (string)(GetValue(StringLabel_AboutCompanyWebSiteKRProperty));
        }
        set
        {
            SetValue(StringLabel_AboutCompanyWebSiteKRProperty, value);
        }
    }

    /// <summary>
    /// Long text passes through the wrapper unchanged; length is not limited here.
    /// </summary>
    public string StringLabel_AboutLicenseContent
    {
        get
        {
            return (string)(GetValue(StringLabel_AboutLicenseContentProperty));
        }
        set
        {
            SetValue(StringLabel_AboutLicenseContentProperty, value);
        }
    }

    /// <summary>
    /// Holds label text only; no version number is read or computed by this property.
    /// </summary>
    public string StringLabel_AboutVersion
    {
        get
        {
            return (string)(GetValue(StringLabel_AboutVersionProperty));
        }
        set
        {
            SetValue(StringLabel_AboutVersionProperty, value);
        }
    }

    /// <summary>
    /// This label and the KR label below are stored apart and must each be assigned.
    /// </summary>
    public string StringLabel_AboutViewLicense
    {
        get
        {
            return (string)(GetValue(StringLabel_AboutViewLicenseProperty));
        }
        set
        {
            SetValue(StringLabel_AboutViewLicenseProperty, value);
        }
    }

    /// <summary>
    /// Changing this label notifies only listeners on StringLabel_AboutViewLicenseKRProperty.
    /// </summary>
    public string StringLabel_AboutViewLicenseKR
    {
        get
        {
            return (string)(GetValue(StringLabel_AboutViewLicenseKRProperty));
        }
        set
        {
            SetValue(StringLabel_AboutViewLicenseKRProperty, value);
        }
    }

    public string StringLabel_AboutWeb
    {
        get
        {
            return (string)(GetValue(StringLabel_AboutWebProperty));
        }
        set
        {
            SetValue(StringLabel_AboutWebProperty, value);
        }
    }

    /// <summary>
    /// Short label, same wrapper rules: a per-instance value with a thread check on each access.
    /// </summary>
    public string StringLabel_Add
    {
        get
        {
            return (string)(GetValue(StringLabel_AddProperty));
        }
        set
        {
            SetValue(StringLabel_AddProperty, value);
        }
    }

    public string StringLabel_AddLocalBackImage
    {
        get
        {
            return (string)(GetValue(StringLabel_AddLocalBackImageProperty));
        }
        set
        {
            SetValue(StringLabel_AddLocalBackImageProperty, value);
        }
    }

    /// <summary>
    /// The lowercase or is part of the identifier and must be written this way in code and binding
    /// paths.
    /// </summary>
    public string StringLabel_AddorModifySentence
    {
        get
        {
            return (string)(GetValue(StringLabel_AddorModifySentenceProperty));
        }
        set
        {
            SetValue(StringLabel_AddorModifySentenceProperty, value);
        }
    }

    public string StringLabel_AddSentencePair
    {
        get
        {
            return (string)(GetValue(StringLabel_AddSentencePairProperty));
        }
        set
        {
            SetValue(StringLabel_AddSentencePairProperty, value);
        }
    }

    /// <summary>
    /// Stored separately from the other Add labels nearby; each is assigned on its own.
    /// </summary>
    public string StringLabel_AddToMemory
    {
        get
        {
            return (string)(GetValue(StringLabel_AddToMemoryProperty));
        }
        set
        {
            SetValue(StringLabel_AddToMemoryProperty, value);
        }
    }

    /// <summary>
    /// The after-translate label here and the before-translate label further down use different
    /// keys.
    /// </summary>
    public string StringLabel_AfterTranslate
    {
        get
        {
            return (string)(GetValue(StringLabel_AfterTranslateProperty));
        }
        set
        {
            SetValue(StringLabel_AfterTranslateProperty, value);
        }
    }

    /// <summary>
    /// Distinct from StringCode_All at the top, even though both names end in All.
    /// </summary>
    public string StringLabel_All
    {
        get
        {
            return (string)(GetValue(StringLabel_AllProperty));
        }
        set
        {
            SetValue(StringLabel_AllProperty, value);
        }
    }

    public string StringLabel_AllFileTypes
    {
        get
        {
            return (string)(GetValue(StringLabel_AllFileTypesProperty));
        }
        set
        {
            SetValue(StringLabel_AllFileTypesProperty, value);
        }
    }

    /// <summary>
    /// Writing identical text again raises no change, so bound targets see no refresh.
    /// </summary>
    public string StringLabel_AllLanguage
    {
        get
        {
            return (string)(GetValue(StringLabel_AllLanguageProperty));
        }
        set
        {
            SetValue(StringLabel_AllLanguageProperty, value);
        }
    }

    public string StringLabel_AllLocalTypes
    {
        get
        {
            return (string)(GetValue(StringLabel_AllLocalTypesProperty));
        }
        set
        {
            SetValue(StringLabel_AllLocalTypesProperty, value);
        }
    }

    /// <summary>
    /// Returns null if null was stored, because of how the cast treats a null object.
    /// </summary>
    public string StringLabel_AllReplace
    {
        get
        {
            return (string)(GetValue(StringLabel_AllReplaceProperty));
        }
        set
        {
            SetValue(StringLabel_AllReplaceProperty, value);
        }
    }

    public string StringLabel_AllTime
    {
        get
        {
            return (string)(GetValue(StringLabel_AllTimeProperty));
        }
        set
        {
            SetValue(StringLabel_AllTimeProperty, value);
        }
    }

    /// <summary>
    /// Holds only the label string; assigning it starts or stops nothing.
    /// </summary>
    public string StringLabel_Ani
    {
        get
        {
            return (string)(GetValue(StringLabel_AniProperty));
        }
        set
        {
            SetValue(StringLabel_AniProperty, value);
        }
    }

    public string StringLabel_AttchEffect
    {
        get
        {
            return (string)(GetValue(StringLabel_AttchEffectProperty));
        }
        set
        {
            SetValue(StringLabel_AttchEffectProperty, value);
        }
    }

    /// <summary>
    /// Long identifier that must match exactly across the property, its key field and any binding
    /// path.
    /// </summary>
    public string StringLabel_AutoModifyFileItemToMemory
    {
        get
        {
            return (string)(GetValue(StringLabel_AutoModifyFileItemToMemoryProperty));
        }
        set
        {
            SetValue(StringLabel_AutoModifyFileItemToMemoryProperty, value);
        }
    }

    public string StringLabel_AutoRun
    {
        get
        {
            return (string)(GetValue(StringLabel_AutoRunProperty));
        }
        set
        {
            SetValue(StringLabel_AutoRunProperty, value);
        }
    }

    /// <summary>
    /// Separate key from StringLabel_AutoRun above; setting one leaves the other as it was.
    /// </summary>
    public string StringLabel_AutoRunFailed
    {
        get
        {
            return (string)(GetValue(StringLabel_AutoRunFailedProperty));
        }
        set
        {
            SetValue(StringLabel_AutoRunFailedProperty, value);
        }
    }

    public string StringLabel_AutoToSentence
    {
        get
        {
            return (string)(GetValue(StringLabel_AutoToSentenceProperty));
        }
        set
        {
            SetValue(StringLabel_AutoToSentenceProperty, value);
        }
    }

    /// <summary>
    /// Until assigned, this reads the key's default value for this instance.
    /// </summary>
    public string StringLabel_AutoToTranslateSet
    {
        get
        {
            return (string)(GetValue(StringLabel_AutoToTranslateSetProperty));
        }
        set
        {
            SetValue(StringLabel_AutoToTranslateSetProperty, value);
        }
    }

    public string StringLabel_Background
    {
        get
        {
            return (string)(GetValue(StringLabel_BackgroundProperty));
        }
        set
        {
            SetValue(StringLabel_BackgroundProperty, value);
        }
    }

    public string StringLabel_Basic
    {
        get
        {
            return (string)(GetValue(StringLabel_BasicProperty));
        }
        set
        {
            SetValue(StringLabel_BasicProperty, value);
        }
    }

    /// <summary>
    /// Counterpart of StringLabel_AfterTranslate, stored under its own key.
    /// </summary>
    public string StringLabel_BeforeTranslate
    {
        get
        {
            return (string)(GetValue(StringLabel_BeforeTranslateProperty));
        }
        set
        {
            SetValue(StringLabel_BeforeTranslateProperty, value);
        }
    }

    public string StringLabel_BiologicalMedicineVersion
    {
        get
        {
            return (string)(GetValue(StringLabel_BiologicalMedicineVersionProperty));
        }
        set
        {
            SetValue(StringLabel_BiologicalMedicineVersionProperty, value);
        }
    }

    /// <summary>
    /// BottomLeft and BottomRight below differ only in their last word, so a key mix-up would swap
    /// the two labels.
    /// </summary>
    public string StringLabel_BottomLeft
    {
        get
        {
            return (string)(GetValue(StringLabel_BottomLeftProperty));
        }
        set
        {
            SetValue(StringLabel_BottomLeftProperty, value);
        }
    }

    public string StringLabel_BottomRight
    {
        get
        {
            return (string)(GetValue(StringLabel_BottomRightProperty));
        }
        set
        {
            SetValue(StringLabel_BottomRightProperty, value);
        }
    }

    /// <summary>
    /// Holds text only; the getter makes no check against any edition or mode of the program.
    /// </summary>
    public string StringLabel_BoVersion
    {
        get
        {
            return (string)(GetValue(StringLabel_BoVersionProperty));
        }
        set
        {
            SetValue(StringLabel_BoVersionProperty, value);
        }
    }

    public string StringLabel_Browser
    {
        get
        {
            return (string)(GetValue(StringLabel_BrowserProperty));
        }
        set
        {
            SetValue(StringLabel_BrowserProperty, value);
        }
    }

    /// <summary>
    /// Both accessors go through StringLabel_CanChangeWithProVersionProperty; a mismatch between
    /// them would split reads from writes.
    /// </summary>
    public string StringLabel_CanChangeWithProVersion
    {
        get
        {
            return (string)(GetValue(StringLabel_CanChangeWithProVersionProperty));
        }
        set
        {
            SetValue(StringLabel_CanChangeWithProVersionProperty, value);
        }
    }

    /// <summary>
    /// The label text is static data; this property does not read the keyboard state.
    /// </summary>
    public string StringLabel_CapsLockedOpen
    {
        get
        {
            return (string)(GetValue(StringLabel_CapsLockedOpenProperty));
        }
        set
        {
            SetValue(StringLabel_CapsLockedOpenProperty, value);
        }
    }

    /// <summary>
    /// A local value written here stays until it is replaced or cleared.
    /// </summary>
    public string StringLabel_Center
    {
        get
        {
            return (string)(GetValue(StringLabel_CenterProperty));
        }
        set
        {
            SetValue(StringLabel_CenterProperty, value);
        }
    }

    /// <summary>
    /// Last property of the group. It stores a string only, so assigning it changes bound text and
    /// no layout value.
    /// </summary>
    public string StringLabel_ChangeMenuWidth
    {
        get
        {
            return (string)(GetValue(StringLabel_ChangeMenuWidthProperty));
        }
        set
        {
            SetValue(StringLabel_ChangeMenuWidthProperty, value);
        }
    }
    #endregion

}
