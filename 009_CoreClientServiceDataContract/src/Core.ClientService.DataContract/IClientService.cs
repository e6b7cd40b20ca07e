/*
 * Declares the client-facing remote service contract as a NetRpc interface. It covers login and
 * session setup, domain and language selection, file translation, PDF and Word operations,
 * memory-library and file-library management, corpus import, and text translation. The
 * interface-level attributes register thirty model exception types with fault codes and define one
 * API key, sid. Most methods carry SecurityApiKey("sid"); the four without it are LoginTestAsync,
 * LoginAsync, GetUserTypeAsync and TranslateTextsNoLoginAsync. Each method's FaultException list
 * names the exceptions a caller should be ready to handle from that call. Long-running calls take
 * an upload stream, a progress callback and a CancellationToken, while the bare PDF and Word
 * operations return a Task with no value.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

using Newtonsoft.Json;

using NetRpc;

using Core.ClientService.Model;

namespace Core.ClientService.DataContract
{
    // Registers thirty exception types for the whole contract, each with status 202 and its own
    // error code, numbered 1 to 30 without gaps or repeats. When adding an exception type, give it
    // the next unused code (31) so no two types share a code. Renumbering an existing entry
    // changes the code that callers already matching on it receive.
    [FaultExceptionDefine(typeof(Core.Model.WordsIsNotEnoughException), 202, 1)]
    [FaultExceptionDefine(typeof(Core.Model.DueDateIsExpiredException), 202, 2)]
    [FaultExceptionDefine(typeof(Core.Model.FileHasNoWordsException), 202, 3)]
    [FaultExceptionDefine(typeof(Core.Model.DocumentHandlingException), 202, 4)]
    [FaultExceptionDefine(typeof(Core.Model.SourceLanguageIsWrongException), 202, 5)]
    [FaultExceptionDefine(typeof(Core.Model.PdfIsEncryptedException), 202, 6)]
    [FaultExceptionDefine(typeof(Core.Model.DataCenterRequestException), 202, 7)]
    [FaultExceptionDefine(typeof(Core.Model.PdfOperateException), 202, 8)]
    [FaultExceptionDefine(typeof(Core.Model.EngineTypeNotSupportTranslateException), 202, 9)]
    [FaultExceptionDefine(typeof(Core.Model.PagesIsNotEnoughException), 202, 10)]
    [FaultExceptionDefine(typeof(Core.Model.NotEditablePdfException), 202, 11)]
    [FaultExceptionDefine(typeof(Core.Model.NotSupportOcrException), 202, 12)]
    [FaultExceptionDefine(typeof(Core.Model.UserNameIsNullException), 202, 13)]
    [FaultExceptionDefine(typeof(Core.Model.PasswordIsNullException), 202, 14)]
    [FaultExceptionDefine(typeof(Core.Model.UserNameDoNotExistException), 202, 15)]
    [FaultExceptionDefine(typeof(Core.Model.UserNameOrPasswordIsWrongException), 202, 16)]
    [FaultExceptionDefine(typeof(Core.Model.UserNameLockedException), 202, 17)]
    [FaultExceptionDefine(typeof(Core.Model.WrongDomainTypeException), 202, 18)]
    [FaultExceptionDefine(typeof(Core.Model.DongleValidateAndMachineCodeOverLimitException), 202, 19)]
    [FaultExceptionDefine(typeof(Core.Model.MachineCodeOverLimitException), 202, 20)]
    [FaultExceptionDefine(typeof(Core.Model.WrongAppTypeException), 202, 21)]
    [FaultExceptionDefine(typeof(Core.Model.SessionDoNotExistException), 202, 22)]
    [FaultExceptionDefine(typeof(Core.Model.UserNotLoginedException), 202, 23)]
    [FaultExceptionDefine(typeof(Core.Model.UserLoginedOnOtherPlaceException), 202, 24)]
    [FaultExceptionDefine(typeof(Core.Model.PasswordMustHasOneCharException), 202, 25)]
    [FaultExceptionDefine(typeof(Core.Model.PasswordLengthException), 202, 26)]
    [FaultExceptionDefine(typeof(Core.Model.PasswordIsWrongException), 202, 27)]
    [FaultExceptionDefine(typeof(Core.Model.FileTypeIsNotSupportedException), 202, 28)]
    [FaultExceptionDefine(typeof(Core.Model.PdfInvalidException), 202, 29)]
    [FaultExceptionDefine(typeof(Core.Model.DongleValidateException), 202, 30)]

    [HttpRoute("Client", true)]
    [SecurityApiKeyDefine("sid", "sid", "")]
    public interface IClientService
    {
        // Test variant of login that declares seven of LoginAsync's faults but not the dongle,
        // machine-code or session ones. GrpcIgnore keeps it off the gRPC surface, so it is reached
        // only through the other transports. It carries no sid key because it is one of the calls
        // a client makes before it has a session.
        [FaultException(typeof(Core.Model.WordsIsNotEnoughException), 400, 0)]
        [FaultException(typeof(Core.Model.PasswordIsNullException), 400, 0)]
        [FaultException(typeof(Core.Model.UserNameDoNotExistException), 400, 0)]
        [FaultException(typeof(Core.Model.UserNameOrPasswordIsWrongException), 400, 0)]
        [FaultException(typeof(Core.Model.UserNameLockedException), 400, 0)]
        [FaultException(typeof(Core.Model.WrongDomainTypeException), 400, 0)]
        [FaultException(typeof(Core.Model.WrongAppTypeException), 400, 0)]
        [GrpcIgnore]
        Task<ClientLoginResult> LoginTestAsync(LoginTestParam param);

        // Main login entry point; it has no SecurityApiKey, so it can be called before a sid
        // exists. Beyond the credential faults shared with LoginTestAsync, it also declares dongle
        // validation, machine-code limit and missing-session faults. A client handling login
        // errors must therefore cover all eleven listed types.
        [FaultException(typeof(Core.Model.WordsIsNotEnoughException), 400, 0)]
        [FaultException(typeof(Core.Model.PasswordIsNullException), 400, 0)]
        [FaultException(typeof(Core.Model.UserNameDoNotExistException), 400, 0)]
        [FaultException(typeof(Core.Model.UserNameOrPasswordIsWrongException), 400, 0)]
        [FaultException(typeof(Core.Model.UserNameLockedException), 400, 0)]
        [FaultException(typeof(Core.Model.WrongDomainTypeException), 400, 0)]
        [FaultException(typeof(Core.Model.DongleValidateAndMachineCodeOverLimitException), 400, 0)]
        [FaultException(typeof(Core.Model.DongleValidateException), 400, 0)]
        [FaultException(typeof(Core.Model.MachineCodeOverLimitException), 400, 0)]
        [FaultException(typeof(Core.Model.WrongAppTypeException), 400, 0)]
        [FaultException(typeof(Core.Model.SessionDoNotExistException), 400, 0)]
        Task<ClientLoginResult> LoginAsync(LoginParam param);

        // Looks up a user's type by name alone, with no sid. Its only declared fault is the
        // unknown-user case, so a caller can use it to tell whether a name exists before logging
        // in.
        [FaultException(typeof(Core.Model.UserNameDoNotExistException), 400, 0)]
        Task<UserTypeResult> GetUserTypeAsync(string userName);

        // Lists the available domain types, with lang defaulting to null when omitted. Unlike
        // GetUserDomainTypesAsync, it declares no login or session faults, even though it still
        // carries the sid key.
        [SecurityApiKey("sid")]
        Task<IList<DomainTypeItem>> GetDomainTypesListAsync(string lang = null);

        // Takes no arguments, so the user whose domain types are returned is identified only by
        // the sid sent with the call. Its faults are the three session faults: not logged in,
        // logged in elsewhere, and session missing.
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.SessionDoNotExistException), 400, 0)]
        [SecurityApiKey("sid")]
        Task<IList<DomainTypeItem>> GetUserDomainTypesAsync();

        // Sets the current domain type for the session's user and declares the same three session
        // faults as GetUserDomainTypesAsync.
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.SessionDoNotExistException), 400, 0)]
        [SecurityApiKey("sid")]
        Task SetUserCurrentDomainTypeAsync(Core.Model.DomainType domainType);

        // Sets a domain type but declares only WrongDomainTypeException, unlike
        // SetUserCurrentDomainTypeAsync, which declares the session faults. Callers catching
        // errors from the two setters need different handlers.
        [SecurityApiKey("sid")]
        [FaultException(typeof(Core.Model.WrongDomainTypeException), 400, 0)]
        Task SetDomainTypeAsync(Core.Model.DomainType domainType);

        // Uploads a file as a stream and reports progress by passing Core.Model.StepInfo values to
        // cb; token lets the caller cancel. It returns a PreTranslateFileResult, and the same
        // PreTranslateFileParam type is later passed as the option argument of TranslateFileAsync.
        [FaultException(typeof(Core.Model.FileTypeIsNotSupportedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task<PreTranslateFileResult> PreTranslateFileAsync(PreTranslateFileParam param, Stream stream, Func<Core.Model.StepInfo, Task> cb, CancellationToken token);

        // Starts translation of an already known file by its fileId, with source and target
        // languages, the engine type string and a trtConfig string. It has no callback or
        // CancellationToken, yet it lists TaskCanceledException among its thirteen faults next to
        // the model exceptions. An engine that cannot translate surfaces as
        // EngineTypeNotSupportTranslateException.
        [FaultException(typeof(Core.Model.WordsIsNotEnoughException), 400, 0)]
        [FaultException(typeof(Core.Model.DueDateIsExpiredException), 400, 0)]
        [FaultException(typeof(Core.Model.NotSupportOcrException), 400, 0)]
        [FaultException(typeof(TaskCanceledException), 400, 0)]
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.SourceLanguageIsWrongException), 400, 0)]
        [FaultException(typeof(Core.Model.DocumentHandlingException), 400, 0)]
        [FaultException(typeof(Core.Model.FileHasNoWordsException), 400, 0)]
        [FaultException(typeof(Core.Model.PdfIsEncryptedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [FaultException(typeof(Core.Model.PdfOperateException), 400, 0)]
        [FaultException(typeof(Core.Model.EngineTypeNotSupportTranslateException), 400, 0)]
        [SecurityApiKey("sid")]
        Task TranslateFileAsync(ulong fileId, Core.Model.LanguageType srcLang, Core.Model.LanguageType tgtLang, PreTranslateFileParam option, string engineType, string trtConfig);

        // Takes no file or id argument, only a progress callback and a token, so what it merges is
        // not chosen by its parameters. The merged output comes back as a FileResult.
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task<FileResult> MergeFileAsync(Func<Core.Model.StepInfo, Task> cb, CancellationToken token);

        // Streams a memory-library import, described by ImportMemoryLibParam, with StepInfo
        // progress through cb and cancellation through token. The Task carries no result, so
        // success is signalled only by the absence of a declared fault.
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task ImportMemoryLibAsync(ImportMemoryLibParam param, Stream stream, Func<Core.Model.StepInfo, Task> cb, CancellationToken token);

        // Produces a FileResult from an ExportFileParam, reporting StepInfo progress and honouring
        // token. Besides the session and data-center faults, it declares
        // DocumentHandlingException.
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.DocumentHandlingException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task<FileResult> TranslateFileByFileLibIdAsync(ExportFileParam param, Func<Core.Model.StepInfo, Task> cb, CancellationToken token);

        // Converts an uploaded PDF stream according to PdfConvertParam and returns the result as a
        // FileResult. It declares the eleven-fault set that is repeated on every PDF and Word
        // operation below, covering file type, OCR, editability, page quota, due date, validity
        // and session.
        [FaultException(typeof(Core.Model.FileTypeIsNotSupportedException), 400, 0)]
        [FaultException(typeof(Core.Model.NotSupportOcrException), 400, 0)]
        [FaultException(typeof(Core.Model.NotEditablePdfException), 400, 0)]
        [FaultException(typeof(Core.Model.DocumentHandlingException), 400, 0)]
        [FaultException(typeof(Core.Model.DueDateIsExpiredException), 400, 0)]
        [FaultException(typeof(Core.Model.PagesIsNotEnoughException), 400, 0)]
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.PdfInvalidException), 400, 0)]
        [FaultException(typeof(Core.Model.PdfOperateException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task<FileResult> PdfConvertAsync(PdfConvertParam param, Stream stream, Func<Core.Model.StepInfo, Task> cb, CancellationToken token);

        // Acts on a file already known by fileId and returns a Task with no value, so the
        // conversion output is not delivered by this call. It has the same eleven declared faults
        // as PdfConvertAsync.
        [FaultException(typeof(Core.Model.FileTypeIsNotSupportedException), 400, 0)]
        [FaultException(typeof(Core.Model.NotSupportOcrException), 400, 0)]
        [FaultException(typeof(Core.Model.NotEditablePdfException), 400, 0)]
        [FaultException(typeof(Core.Model.DocumentHandlingException), 400, 0)]
        [FaultException(typeof(Core.Model.DueDateIsExpiredException), 400, 0)]
        [FaultException(typeof(Core.Model.PagesIsNotEnoughException), 400, 0)]
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.PdfInvalidException), 400, 0)]
        [FaultException(typeof(Core.Model.PdfOperateException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task ToPdfAsync(ulong fileId);

        // Shares the fileId-only signature and the eleven-fault list of ToPdfAsync. Its Task
        // likewise carries no value.
        [FaultException(typeof(Core.Model.FileTypeIsNotSupportedException), 400, 0)]
        [FaultException(typeof(Core.Model.NotSupportOcrException), 400, 0)]
        [FaultException(typeof(Core.Model.NotEditablePdfException), 400, 0)]
        [FaultException(typeof(Core.Model.DocumentHandlingException), 400, 0)]
        [FaultException(typeof(Core.Model.DueDateIsExpiredException), 400, 0)]
        [FaultException(typeof(Core.Model.PagesIsNotEnoughException), 400, 0)]
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.PdfInvalidException), 400, 0)]
        [FaultException(typeof(Core.Model.PdfOperateException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task PdfToImagePdfAsync(ulong fileId);

        // Takes the pages to extract as a List<int> of page numbers. Nothing in the signature
        // states whether numbering starts at 0 or 1, so check against the implementation before
        // building the list.
        [FaultException(typeof(Core.Model.FileTypeIsNotSupportedException), 400, 0)]
        [FaultException(typeof(Core.Model.NotSupportOcrException), 400, 0)]
        [FaultException(typeof(Core.Model.NotEditablePdfException), 400, 0)]
        [FaultException(typeof(Core.Model.DocumentHandlingException), 400, 0)]
        [FaultException(typeof(Core.Model.DueDateIsExpiredException), 400, 0)]
        [FaultException(typeof(Core.Model.PagesIsNotEnoughException), 400, 0)]
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.PdfInvalidException), 400, 0)]
        [FaultException(typeof(Core.Model.PdfOperateException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task ExtractPdfPagesAsync(ulong fileId, List<int> pageNumList);

        // Each Core.Model.PdfConvert.PdfPageRotate entry in rotateList describes one rotation. The
        // returned Task carries no value.
        [FaultException(typeof(Core.Model.FileTypeIsNotSupportedException), 400, 0)]
        [FaultException(typeof(Core.Model.NotSupportOcrException), 400, 0)]
        [FaultException(typeof(Core.Model.NotEditablePdfException), 400, 0)]
        [FaultException(typeof(Core.Model.DocumentHandlingException), 400, 0)]
        [FaultException(typeof(Core.Model.DueDateIsExpiredException), 400, 0)]
        [FaultException(typeof(Core.Model.PagesIsNotEnoughException), 400, 0)]
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.PdfInvalidException), 400, 0)]
        [FaultException(typeof(Core.Model.PdfOperateException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task PdfRotateAsync(ulong fileId, List<Core.Model.PdfConvert.PdfPageRotate> rotateList);

        // Splits the PDF identified by fileId using a List<int> of page numbers, with the same
        // fault list as ExtractPdfPagesAsync.
        [FaultException(typeof(Core.Model.FileTypeIsNotSupportedException), 400, 0)]
        [FaultException(typeof(Core.Model.NotSupportOcrException), 400, 0)]
        [FaultException(typeof(Core.Model.NotEditablePdfException), 400, 0)]
        [FaultException(typeof(Core.Model.DocumentHandlingException), 400, 0)]
        [FaultException(typeof(Core.Model.DueDateIsExpiredException), 400, 0)]
        [FaultException(typeof(Core.Model.PagesIsNotEnoughException), 400, 0)]
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.PdfInvalidException), 400, 0)]
        [FaultException(typeof(Core.Model.PdfOperateException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task SplitPdfAsync(ulong fileId, List<int> pageNumList);

        // Unlike the fileId-based operations, this takes source files as a List<string> of full
        // paths. The list order is the only ordering input the signature offers.
        [FaultException(typeof(Core.Model.FileTypeIsNotSupportedException), 400, 0)]
        [FaultException(typeof(Core.Model.NotSupportOcrException), 400, 0)]
        [FaultException(typeof(Core.Model.NotEditablePdfException), 400, 0)]
        [FaultException(typeof(Core.Model.DocumentHandlingException), 400, 0)]
        [FaultException(typeof(Core.Model.DueDateIsExpiredException), 400, 0)]
        [FaultException(typeof(Core.Model.PagesIsNotEnoughException), 400, 0)]
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.PdfInvalidException), 400, 0)]
        [FaultException(typeof(Core.Model.PdfOperateException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task MergePdfAsync(List<string> srcFullPathList);

        // Path-list counterpart of MergePdfAsync for Word files, with the identical eleven-fault
        // list.
        [FaultException(typeof(Core.Model.FileTypeIsNotSupportedException), 400, 0)]
        [FaultException(typeof(Core.Model.NotSupportOcrException), 400, 0)]
        [FaultException(typeof(Core.Model.NotEditablePdfException), 400, 0)]
        [FaultException(typeof(Core.Model.DocumentHandlingException), 400, 0)]
        [FaultException(typeof(Core.Model.DueDateIsExpiredException), 400, 0)]
        [FaultException(typeof(Core.Model.PagesIsNotEnoughException), 400, 0)]
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.PdfInvalidException), 400, 0)]
        [FaultException(typeof(Core.Model.PdfOperateException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task MergeWordAsync(List<string> srcFullPathList);

        // Splits a Word file by page numbers. It is the only PDF or Word operation here that also
        // declares TaskCanceledException, giving it twelve declared faults instead of eleven.
        [FaultException(typeof(TaskCanceledException), 400, 0)]
        [FaultException(typeof(Core.Model.FileTypeIsNotSupportedException), 400, 0)]
        [FaultException(typeof(Core.Model.NotSupportOcrException), 400, 0)]
        [FaultException(typeof(Core.Model.NotEditablePdfException), 400, 0)]
        [FaultException(typeof(Core.Model.DocumentHandlingException), 400, 0)]
        [FaultException(typeof(Core.Model.DueDateIsExpiredException), 400, 0)]
        [FaultException(typeof(Core.Model.PagesIsNotEnoughException), 400, 0)]
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.PdfInvalidException), 400, 0)]
        [FaultException(typeof(Core.Model.PdfOperateException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task SplitWordAsync(ulong fileId, List<int> pageNumList);

        // Its Task has no result type, so the page count is not returned by this call itself.
        [FaultException(typeof(Core.Model.FileTypeIsNotSupportedException), 400, 0)]
        [FaultException(typeof(Core.Model.NotSupportOcrException), 400, 0)]
        [FaultException(typeof(Core.Model.NotEditablePdfException), 400, 0)]
        [FaultException(typeof(Core.Model.DocumentHandlingException), 400, 0)]
        [FaultException(typeof(Core.Model.DueDateIsExpiredException), 400, 0)]
        [FaultException(typeof(Core.Model.PagesIsNotEnoughException), 400, 0)]
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.PdfInvalidException), 400, 0)]
        [FaultException(typeof(Core.Model.PdfOperateException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task GetWordPageCountAsync(ulong fileId);

        // Takes two password strings, openPwd and modifyPwd, for the file identified by fileId. It
        // shares the eleven-fault list with the other PDF operations.
        [FaultException(typeof(Core.Model.FileTypeIsNotSupportedException), 400, 0)]
        [FaultException(typeof(Core.Model.NotSupportOcrException), 400, 0)]
        [FaultException(typeof(Core.Model.NotEditablePdfException), 400, 0)]
        [FaultException(typeof(Core.Model.DocumentHandlingException), 400, 0)]
        [FaultException(typeof(Core.Model.DueDateIsExpiredException), 400, 0)]
        [FaultException(typeof(Core.Model.PagesIsNotEnoughException), 400, 0)]
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.PdfInvalidException), 400, 0)]
        [FaultException(typeof(Core.Model.PdfOperateException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task EncryptPdfAsync(ulong fileId, string openPwd, string modifyPwd);

        // Mirrors EncryptPdfAsync's parameters, taking openPwd and modifyPwd for the file
        // identified by fileId.
        [FaultException(typeof(Core.Model.FileTypeIsNotSupportedException), 400, 0)]
        [FaultException(typeof(Core.Model.NotSupportOcrException), 400, 0)]
        [FaultException(typeof(Core.Model.NotEditablePdfException), 400, 0)]
        [FaultException(typeof(Core.Model.DocumentHandlingException), 400, 0)]
        [FaultException(typeof(Core.Model.DueDateIsExpiredException), 400, 0)]
        [FaultException(typeof(Core.Model.PagesIsNotEnoughException), 400, 0)]
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.PdfInvalidException), 400, 0)]
        [FaultException(typeof(Core.Model.PdfOperateException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task DecryptPdfAsync(ulong fileId, string openPwd, string modifyPwd);

        // Compares the file identified by fileId, using an int sensitivity and a string type that
        // are passed through as given. The returned Task carries no value.
        [FaultException(typeof(Core.Model.FileTypeIsNotSupportedException), 400, 0)]
        [FaultException(typeof(Core.Model.NotSupportOcrException), 400, 0)]
        [FaultException(typeof(Core.Model.NotEditablePdfException), 400, 0)]
        [FaultException(typeof(Core.Model.DocumentHandlingException), 400, 0)]
        [FaultException(typeof(Core.Model.DueDateIsExpiredException), 400, 0)]
        [FaultException(typeof(Core.Model.PagesIsNotEnoughException), 400, 0)]
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.PdfInvalidException), 400, 0)]
        [FaultException(typeof(Core.Model.PdfOperateException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task CompareAsync(ulong fileId, int sensitivity, string type);

        // Takes a two-letter ISO 639-1 code of the kind .NET exposes as TwoLetterISOLanguageName,
        // for example "en". Only the three session faults are declared.
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.SessionDoNotExistException), 400, 0)]
        [SecurityApiKey("sid")]
        Task SetLanguageAsync(string twoLetterISOLanguageName);

        // Carries the sid key but is marked TracerIgnore, so calls to it are left out of tracing.
        // It takes no arguments and returns no value.
        [TracerIgnore]
        [SecurityApiKey("sid")]
        Task HeartbeatAsync();

        //记忆库相关

        [FaultException(typeof(Core.Model.UserNameDoNotExistException), 400, 0)]
        [FaultException(typeof(Core.Model.PasswordIsNullException), 400, 0)]
        [FaultException(typeof(Core.Model.PasswordLengthException), 400, 0)]
        [FaultException(typeof(Core.Model.PasswordMustHasOneCharException), 400, 0)]
        [FaultException(typeof(Core.Model.PasswordIsWrongException), 400, 0)]
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.SessionDoNotExistException), 400, 0)]
        [SecurityApiKey("sid")]
        Task ChangePasswordAsync(string oldPassword, string newPassword);

        // Creates a memory library for an int domainId, whereas libraries, items and files
        // elsewhere are addressed by ulong ids. It is the only method that declares
        // MemoryLibAlreadyExistException.
        [FaultException(typeof(Core.Model.MemoryLibAlreadyExistException), 400, 0)]
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.SessionDoNotExistException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task AddMemoryLibAsync(int domainId);

        // Returns the session user's domains as a List<Domain>, declaring the session and
        // data-center faults.
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.SessionDoNotExistException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task<List<Domain>> GetDomainsAsync();

        // Like GetDomainsAsync, takes no filter and relies on the sid to choose whose memory
        // libraries are returned.
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.SessionDoNotExistException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task<List<MemoryLib>> GetMemoryLibsAsync();

        // Pages through items of one memory library, selecting the page with pageIndex and
        // pageSize. The search, language, date and sort-order arguments are nullable, so any of
        // them can be passed as null; isCreateTimeAsc is three-valued (true, false or null).
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.SessionDoNotExistException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task<PageResult<MemoryItem>> GetMemoryItemsAsync(ulong memoryLibId, string searchText, Core.Model.LanguageType? srcLanguageType, Core.Model.LanguageType? tgtLanguageType, 
            DateTimeOffset? dateFrom, DateTimeOffset? dateTo, int pageIndex, int pageSize, bool? isCreateTimeAsc);

        // Edits an existing item addressed by its own memoryItemId. Unlike
        // AddOrUpdateMemoryItemAsync, it takes no language pair and does not declare
        // MemoryItemAlreadyExistException.
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.SessionDoNotExistException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task UpdateMemoryItemAsync(ulong memoryItemId, string srcContent, string tgtContent);

        // Adds or updates a single item in the library memoryLibId for a given source and target
        // language pair. It can raise MemoryItemAlreadyExistException, which no other method
        // declares.
        [FaultException(typeof(Core.Model.MemoryItemAlreadyExistException), 400, 0)]
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.SessionDoNotExistException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task AddOrUpdateMemoryItemAsync(ulong memoryLibId, Core.Model.LanguageType srcLanguageType, Core.Model.LanguageType tgtLanguageType, 
            string srcContent, string tgtContent);

        // Deletes one memory library by its ulong id and returns no value.
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.SessionDoNotExistException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task DeleteMemoryLibAsync(ulong memoryLibId);

        // Deletes several items at once from a List<ulong> of item ids; the signature places no
        // limit on list size.
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.SessionDoNotExistException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task DeleteMemoryItemsAsync(List<ulong> memoryItemIds);

        //文件库相关

        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.SessionDoNotExistException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task<PageResult<Core.ClientService.Model.File>> GetFileLibsAsync(string searchText, Core.Model.FileType? fileType, int pageIndex, int pageSize, bool? isFileNameAsc, bool? isSrcLanguageAsc,
            bool? isCreateTimeAsc, bool? isMemoryCountAsc);

        // Lists the items of a single file library as a full List<FileItem>, without paging,
        // unlike the paged library listing above it.
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.SessionDoNotExistException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task<List<FileItem>> GetFileItemsAsync(ulong fileLibId);

        // Batch counterpart of AddOrUpdateMemoryItemAsync that takes an int domainId and a ulong
        // fileLibId together with a list of MemoryItemForAdd. Unlike the single-item method, it
        // does not declare MemoryItemAlreadyExistException.
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.SessionDoNotExistException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task AddOrUpdateMemoryItemsAsync(int domainId, ulong fileLibId, List<MemoryItemForAdd> items);

        // Deletes file libraries in bulk by a List<ulong> of ids.
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.SessionDoNotExistException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task DeleteFileLibsAsync(List<ulong> fileLibIds);

        // Applies a list of UpdateFileItem edits in one call and returns no value.
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.SessionDoNotExistException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task UpdateFileItemsAsync(List<UpdateFileItem> items);

        //杂项

        [SecurityApiKey("sid")]
        Task LogoutAsync();

        // Returns the session user's remaining word balance as a UserWord.
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.SessionDoNotExistException), 400, 0)]
        [SecurityApiKey("sid")]
        Task<UserWord> GetRemainWordsAsync();

        // Returns a user-specific list of LanguageTypeInfo, with lang defaulting to null. Unlike
        // its neighbours, the name has no Async suffix even though it returns a Task.
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.SessionDoNotExistException), 400, 0)]
        [SecurityApiKey("sid")]
        Task<List<Core.Model.LanguageTypeInfo>> GetUserLanguageTypeList(string lang = null);

        // Analyses a single uploaded stream into a CorpusResult. It has no progress callback or
        // CancellationToken and declares CorpusAnalyzeException and DocumentHandlingException
        // besides the two login faults.
        [FaultException(typeof(Core.Model.CorpusAnalyzeException), 400, 0)]
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.DocumentHandlingException), 400, 0)]
        [SecurityApiKey("sid")]
        Task<CorpusResult> CorpusAnalyzeAsync(Stream stream);

        // Pair-corpus counterpart of CorpusAnalyzeAsync that returns a CorpusPairResult and
        // declares the same four faults.
        [FaultException(typeof(Core.Model.CorpusAnalyzeException), 400, 0)]
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.DocumentHandlingException), 400, 0)]
        [SecurityApiKey("sid")]
        Task<CorpusPairResult> CorpusPairAnalyzeAsync(Stream stream);

        // Imports corpus pairs described by ImportCorpusPairs, declaring the login and data-center
        // faults.
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task AddCorpusPairsAsync(ImportCorpusPairs param);

        // Translates the texts in TranslateTextsParam and returns the result as one string.
        // Besides the session faults, it declares word-quota, due-date and wrong-source-language
        // faults.
        [FaultException(typeof(Core.Model.WordsIsNotEnoughException), 400, 0)]
        [FaultException(typeof(Core.Model.DueDateIsExpiredException), 400, 0)]
        [FaultException(typeof(Core.Model.UserNotLoginedException), 400, 0)]
        [FaultException(typeof(Core.Model.SourceLanguageIsWrongException), 400, 0)]
        [FaultException(typeof(Core.Model.UserLoginedOnOtherPlaceException), 400, 0)]
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        [SecurityApiKey("sid")]
        Task<string> TranslateTextsAsync(TranslateTextsParam data);

        // Same parameter and return types as TranslateTextsAsync but with no sid key. Its only
        // declared fault is DataCenterRequestException, so quota, due-date and source-language
        // faults are not part of its contract.
        [FaultException(typeof(Core.Model.DataCenterRequestException), 400, 0)]
        Task<string> TranslateTextsNoLoginAsync(TranslateTextsParam data);

        //自由译通用接口 start
        [SecurityApiKey("sid")]
        Task ShareTranslateFileAsync(ulong fileLibId, string email);

        // Takes the texts as a stream together with an email, a file name and nullable source and
        // target languages.
        [SecurityApiKey("sid")]
        Task ShareTranslateTextsAsync(System.IO.Stream stream, string email, string fileName, Core.Model.LanguageType? srcLang, Core.Model.LanguageType? tgtLang);

        // Returns a single LanguageType for the given text.
        [SecurityApiKey("sid")]
        Task<Core.Model.LanguageType> GetTranslateTextsLangAsync(string text);

        // Uploads a stream and returns an UploadFileResult. Progress here arrives as a double
        // through cb, not as the StepInfo values used by the earlier upload methods.
        [SecurityApiKey("sid")]
        Task<UploadFileResult> UploadTranslateFileAsync(Stream stream, Func<double, Task> cb, CancellationToken token);

        // Reports the state of file fileId through two separate double progress callbacks,
        // prepareCb and translateCb, and returns a PollingTranslateStepResult. The token lets the
        // caller stop polling.
        [SecurityApiKey("sid")]
        Task<PollingTranslateStepResult> PollingTranslateStepAsync(ulong fileId, Func<double, Task> prepareCb, Func<double, Task> translateCb, CancellationToken token);

        // Returns the translated file as a FileResult chosen by DownloadTranslateFileParam, with
        // double progress through cb.
        [SecurityApiKey("sid")]
        Task<FileResult> DownloadTranslateFileAsync(DownloadTranslateFileParam param, Func<double, Task> cb, CancellationToken token);

        // Takes no stream, callback or token and returns the same PreTranslateFileResult type as
        // PreTranslateFileAsync.
        [SecurityApiKey("sid")]
        Task<PreTranslateFileResult> TranslateMemoryFileForTempAsync(TranslateMemoryFileParam param);

        // Has the same signature and result type as PollingTranslateStepAsync, with separate
        // prepare and translate progress callbacks.
        [SecurityApiKey("sid")]
        Task<PollingTranslateStepResult> PollingTranslateStepForMemoryAsync(ulong fileId, Func<double, Task> prepareCb, Func<double, Task> translateCb, CancellationToken token);

        // PDF counterpart of UploadTranslateFileAsync with an identical signature and result type.
        [SecurityApiKey("sid")]
        Task<UploadFileResult> UploadPdfFileAsync(Stream stream, Func<double, Task> cb, CancellationToken token);

        // Starts a PDF-to-document conversion of fileId using a language, a convert type, a
        // convert mode, fix settings and an int blockSize. The Task carries no value.
        [SecurityApiKey("sid")]
        Task PdfFileToDocAsync(ulong fileId, Core.Model.LanguageType lang, Core.Model.PdfConvertType pdfConvertType, Core.Model.PdfConvertMode pdfConvertMode, Core.Model.PdfFixSettings pdfFixSettings, int blockSize);

        /// <summary>
        /// 轮询Pdf操作进度，结果为StepInfo&lt;PdfConvertStep&gt;，GetWordPageCountAsync时为页数int
        /// </summary>
        [SecurityApiKey("sid")]
        Task<object> PollingPdfStepAsync(ulong fileId, Func<double, Task> prepareCb, Func<double, Task> cb, CancellationToken token);

        // Returns a FileResult chosen by DownloadPdfFileParam, reporting double progress through
        // cb and honouring token.
        [SecurityApiKey("sid")]
        Task<FileResult> DownloadPdfFileAsync(DownloadPdfFileParam param, Func<double, Task> cb, CancellationToken token);
        //自由译通用接口 end
    }
}
