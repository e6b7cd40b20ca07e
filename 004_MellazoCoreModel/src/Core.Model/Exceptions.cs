/*
 * Declares the model's error types. Each derives directly from Exception, is marked
 * [Serializable], and has a parameterless constructor, a message-only constructor and the
 * protected constructor that formatters call when rebuilding an instance. They share no other
 * base, so catching one never catches another, and handlers tell failures apart only by type.
 * SourceLanguageIsWrongException alone carries extra data, which it writes and reads itself.
 */
using System;
using System.Runtime.Serialization;

namespace Core.Model
{
    /// <summary>
    /// Message-only type. Its three constructors set the pattern that every class below repeats,
    /// except the last.
    /// </summary>
    [Serializable]
    public class CorpusAnalyzeException : Exception
    {
        /// <summary>
        /// Leaves Message at Exception's default text, which names the type.
        /// </summary>
        public CorpusAnalyzeException()
        {
        }

        /// <summary>
        /// Sets only Message. InnerException stays null because no constructor here takes a cause.
        /// </summary>
        public CorpusAnalyzeException(string message) : base(message)
        {
        }

        /// <summary>
        /// Needed with [Serializable] so deserialization can restore Message and stack data.
        /// </summary>
        protected CorpusAnalyzeException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Adds no fields, so any context has to go into the message string.
    /// </summary>
    [Serializable]
    public class DataCenterRequestException : Exception
    {
        public DataCenterRequestException()
        {
        }

        public DataCenterRequestException(string message) : base(message)
        {
        }

        protected DataCenterRequestException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Not a base of the Pdf or File exceptions below, so a handler for this type misses them.
    /// </summary>
    [Serializable]
    public class DocumentHandlingException : Exception
    {
        public DocumentHandlingException()
        {
        }

        public DocumentHandlingException(string message) : base(message)
        {
        }

        protected DocumentHandlingException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Derives from Exception, not from DongleValidateException or MachineCodeOverLimitException,
    /// so a catch for either of those misses it.
    /// </summary>
    [Serializable]
    public class DongleValidateAndMachineCodeOverLimitException : Exception
    {
        public DongleValidateAndMachineCodeOverLimitException()
        {
        }

        public DongleValidateAndMachineCodeOverLimitException(string message) : base(message)
        {
        }

        protected DongleValidateAndMachineCodeOverLimitException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Catching this type does not catch DongleValidateAndMachineCodeOverLimitException. To handle
    /// both, name both.
    /// </summary>
    [Serializable]
    public class DongleValidateException : Exception
    {
        public DongleValidateException()
        {
        }

        public DongleValidateException(string message) : base(message)
        {
        }

        protected DongleValidateException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Carries no date. Whatever the handler needs must go into the message.
    /// </summary>
    [Serializable]
    public class DueDateIsExpiredException : Exception
    {
        public DueDateIsExpiredException()
        {
        }

        public DueDateIsExpiredException(string message) : base(message)
        {
        }

        protected DueDateIsExpiredException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Stores no engine value. Only the message can say which engine was involved.
    /// </summary>
    [Serializable]
    public class EngineTypeNotSupportTranslateException : Exception
    {
        public EngineTypeNotSupportTranslateException()
        {
        }

        public EngineTypeNotSupportTranslateException(string message) : base(message)
        {
        }

        protected EngineTypeNotSupportTranslateException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Separate from WordsIsNotEnoughException, so a handler for one does not see the other.
    /// </summary>
    [Serializable]
    public class FileHasNoWordsException : Exception
    {
        public FileHasNoWordsException()
        {
        }

        public FileHasNoWordsException(string message) : base(message)
        {
        }

        protected FileHasNoWordsException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Stores no file name or extension. Put them in the message if handlers need them.
    /// </summary>
    [Serializable]
    public class FileTypeIsNotSupportedException : Exception
    {
        public FileTypeIsNotSupportedException()
        {
        }

        public FileTypeIsNotSupportedException(string message) : base(message)
        {
        }

        protected FileTypeIsNotSupportedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Independent of DongleValidateAndMachineCodeOverLimitException. Neither is a base of the
    /// other.
    /// </summary>
    [Serializable]
    public class MachineCodeOverLimitException : Exception
    {
        public MachineCodeOverLimitException()
        {
        }

        public MachineCodeOverLimitException(string message) : base(message)
        {
        }

        protected MachineCodeOverLimitException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Separate from MemoryLibAlreadyExistException, so catching one lets the other propagate.
    /// </summary>
    [Serializable]
    public class MemoryItemAlreadyExistException : Exception
    {
        public MemoryItemAlreadyExistException()
        {
        }

        public MemoryItemAlreadyExistException(string message) : base(message)
        {
        }

        protected MemoryItemAlreadyExistException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Holds no reference to the existing entry. The type alone signals the duplicate.
    /// </summary>
    [Serializable]
    public class MemoryLibAlreadyExistException : Exception
    {
        public MemoryLibAlreadyExistException()
        {
        }

        public MemoryLibAlreadyExistException(string message) : base(message)
        {
        }

        protected MemoryLibAlreadyExistException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// One of four Pdf types with no common Pdf base. Catching all of them means listing each one.
    /// </summary>
    [Serializable]
    public class NotEditablePdfException : Exception
    {
        public NotEditablePdfException()
        {
        }

        public NotEditablePdfException(string message) : base(message)
        {
        }

        protected NotEditablePdfException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Adds nothing beyond its type and the serialization support shared by the whole set.
    /// </summary>
    [Serializable]
    public class NotSupportOcrException : Exception
    {
        public NotSupportOcrException()
        {
        }

        public NotSupportOcrException(string message) : base(message)
        {
        }

        protected NotSupportOcrException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Carries no page counts. Any numbers must travel in the message.
    /// </summary>
    [Serializable]
    public class PagesIsNotEnoughException : Exception
    {
        public PagesIsNotEnoughException()
        {
        }

        public PagesIsNotEnoughException(string message) : base(message)
        {
        }

        protected PagesIsNotEnoughException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// First of four Password types. None derives from another, so each needs its own catch.
    /// </summary>
    [Serializable]
    public class PasswordIsNullException : Exception
    {
        public PasswordIsNullException()
        {
        }

        public PasswordIsNullException(string message) : base(message)
        {
        }

        protected PasswordIsNullException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Distinct from UserNameOrPasswordIsWrongException, so catching this does not catch that one.
    /// </summary>
    [Serializable]
    public class PasswordIsWrongException : Exception
    {
        public PasswordIsWrongException()
        {
        }

        public PasswordIsWrongException(string message) : base(message)
        {
        }

        protected PasswordIsWrongException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Holds no length bounds. Any limits shown to the user must come from the message.
    /// </summary>
    [Serializable]
    public class PasswordLengthException : Exception
    {
        public PasswordLengthException()
        {
        }

        public PasswordLengthException(string message) : base(message)
        {
        }

        protected PasswordLengthException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// The parameterless constructor yields the framework's default message naming this type.
    /// </summary>
    [Serializable]
    public class PasswordMustHasOneCharException : Exception
    {
        public PasswordMustHasOneCharException()
        {
        }

        public PasswordMustHasOneCharException(string message) : base(message)
        {
        }

        protected PasswordMustHasOneCharException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Not a base of PdfIsEncryptedException or PdfOperateException. All three derive straight from
    /// Exception.
    /// </summary>
    [Serializable]
    public class PdfInvalidException : Exception
    {
        public PdfInvalidException()
        {
        }

        public PdfInvalidException(string message) : base(message)
        {
        }

        protected PdfInvalidException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// The protected constructor lets it be rebuilt after crossing a serialization boundary.
    /// </summary>
    [Serializable]
    public class PdfIsEncryptedException : Exception
    {
        public PdfIsEncryptedException()
        {
        }

        public PdfIsEncryptedException(string message) : base(message)
        {
        }

        protected PdfIsEncryptedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Stores no page or file reference, only a message.
    /// </summary>
    [Serializable]
    public class PdfOperateException : Exception
    {
        public PdfOperateException()
        {
        }

        public PdfOperateException(string message) : base(message)
        {
        }

        protected PdfOperateException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Handlers tell it apart from UserNotLoginedException purely by type.
    /// </summary>
    [Serializable]
    public class SessionDoNotExistException : Exception
    {
        public SessionDoNotExistException()
        {
        }

        public SessionDoNotExistException(string message) : base(message)
        {
        }

        protected SessionDoNotExistException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Stores no location or session data. The type is the whole signal.
    /// </summary>
    [Serializable]
    public class UserLoginedOnOtherPlaceException : Exception
    {
        public UserLoginedOnOtherPlaceException()
        {
        }

        public UserLoginedOnOtherPlaceException(string message) : base(message)
        {
        }

        protected UserLoginedOnOtherPlaceException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Four UserName types start here with no shared base, so grouping them in one catch means
    /// listing each.
    /// </summary>
    [Serializable]
    public class UserNameDoNotExistException : Exception
    {
        public UserNameDoNotExistException()
        {
        }

        public UserNameDoNotExistException(string message) : base(message)
        {
        }

        protected UserNameDoNotExistException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Separate from PasswordIsNullException. Neither is caught by a handler for the other.
    /// </summary>
    [Serializable]
    public class UserNameIsNullException : Exception
    {
        public UserNameIsNullException()
        {
        }

        public UserNameIsNullException(string message) : base(message)
        {
        }

        protected UserNameIsNullException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Holds no reason or expiry. Only the message can carry such detail.
    /// </summary>
    [Serializable]
    public class UserNameLockedException : Exception
    {
        public UserNameLockedException()
        {
        }

        public UserNameLockedException(string message) : base(message)
        {
        }

        protected UserNameLockedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Independent of both PasswordIsWrongException and UserNameDoNotExistException, despite the
    /// overlapping names.
    /// </summary>
    [Serializable]
    public class UserNameOrPasswordIsWrongException : Exception
    {
        public UserNameOrPasswordIsWrongException()
        {
        }

        public UserNameOrPasswordIsWrongException(string message) : base(message)
        {
        }

        protected UserNameOrPasswordIsWrongException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Message-only type with the same serialization constructor as the rest.
    /// </summary>
    [Serializable]
    public class UserNotLoginedException : Exception
    {
        public UserNotLoginedException()
        {
        }

        public UserNotLoginedException(string message) : base(message)
        {
        }

        protected UserNotLoginedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Carries no word count. The required and found numbers must go in the message.
    /// </summary>
    [Serializable]
    public class WordsIsNotEnoughException : Exception
    {
        public WordsIsNotEnoughException()
        {
        }

        public WordsIsNotEnoughException(string message) : base(message)
        {
        }

        protected WordsIsNotEnoughException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Unrelated to WrongDomainTypeException by inheritance, so each must be caught on its own.
    /// </summary>
    [Serializable]
    public class WrongAppTypeException : Exception
    {
        public WrongAppTypeException()
        {
        }

        public WrongAppTypeException(string message) : base(message)
        {
        }

        protected WrongAppTypeException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Stores no domain value. Only the message can name the expected or actual type.
    /// </summary>
    [Serializable]
    public class WrongDomainTypeException : Exception
    {
        public WrongDomainTypeException()
        {
        }

        public WrongDomainTypeException(string message) : base(message)
        {
        }

        protected WrongDomainTypeException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// The one type here with state: DetectedLanguageType, which also becomes the message.
    /// </summary>
    [Serializable]
    public class SourceLanguageIsWrongException : Exception
    {
        /// <summary>
        /// Leaves DetectedLanguageType at 0 and Message at the default text.
        /// </summary>
        public SourceLanguageIsWrongException()
        {
        }

        /// <summary>
        /// The message is just the member's name, or its number if the value is undefined. Changing
        /// the property later does not update the message.
        /// </summary>
        public SourceLanguageIsWrongException(LanguageType detectedLanguageType) : base(detectedLanguageType.ToString())
        {
            DetectedLanguageType = detectedLanguageType;
        }

        /// <summary>
        /// Reads back the int stored under "DetectedLanguageType". Data written without that key
        /// makes GetInt32 throw SerializationException.
        /// </summary>
        protected SourceLanguageIsWrongException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            DetectedLanguageType = (LanguageType)info.GetInt32(nameof(DetectedLanguageType));
        }

        /// <summary>
        /// 检测到的源语言
        /// </summary>
        public LanguageType DetectedLanguageType { get; set; }

        /// <summary>
        /// Base data goes first so Message and the stack survive. The int written here must match
        /// the GetInt32 read above.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(nameof(DetectedLanguageType), (int)DetectedLanguageType);
        }
    }
}
