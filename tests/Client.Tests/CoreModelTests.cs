/*
 * Checks the core model helpers without a server: language and culture mapping, engine-type codes,
 * progress arithmetic, AES round trips and the phone, email, user-name and file-extension
 * validators. The first group covers normal use, the second the rules and error paths, such as
 * unknown values, null input and capped percentages. The progress tests show how ProgCounter,
 * ProgFunc and Step turn one stage's own percentage into an overall one.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Core.ClientService.DataContract;
using Core.Model;
using Xunit;

namespace Client.Tests
{
    public class CoreModelTests
    {
        // jobs

        [Fact]
        public void LanguageHelper_MapsLanguageTypeToCultureAndBackWithParentFallback()
        {
            Assert.Equal("zh-Hans", LanguageHelper.GetCultureInfo(LanguageType.zs).Name);
            Assert.Equal(LanguageType.zt, LanguageHelper.GetLanguageType(CultureInfo.GetCultureInfo("zh-Hant")));
            // en-GB falls back to its parent en and zh-CN maps to zs, while sw-KE, with no match
            // even by parent, gives undefined.
            Assert.Equal(LanguageType.en, LanguageHelper.GetLanguageType(new CultureInfo("en-GB")));
            Assert.Equal(LanguageType.zs, LanguageHelper.GetLanguageType(new CultureInfo("zh-CN")));
            Assert.Equal(LanguageType.undefined, LanguageHelper.GetLanguageType(new CultureInfo("sw-KE")));
        }

        [Fact]
        public void LanguageTypeExtension_ToDisplayStr_UsesFlagCodes()
        {
            Assert.Equal("cn", LanguageType.zs.ToDisplayStr());
            Assert.Equal("tw", LanguageType.zt.ToDisplayStr());
            Assert.Equal("en", LanguageType.en.ToDisplayStr());
        }

        [Fact]
        public void TranslateEngineTypeExtension_MapsNameToCodeAndBack()
        {
            Assert.Equal("004", nameof(TranslateEngineType.Google).ToEngineTypeCodeFromName());
            Assert.Equal(nameof(TranslateEngineType.AtmanMedical), "007A".ToEngineTypeFromCode());
            // TryGetEngineType finds the entry for the code, which then converts to the enum
            // value.
            Assert.True("010B".TryGetEngineType(out var engineType));
            Assert.Equal(TranslateEngineType.NewTranxInternationalProject, engineType.ToTranslateEngineType());
        }

        [Fact]
        public async Task Progress_ProgCounterProgFuncAndStepCombineIntoOverallPercent()
        {
            var counter = new ProgCounter(new double?[] { 20, null, null });
            // The first stage takes 20; the expected 40 equals 20 plus half of 40, which is one
            // stage's share when the two unsized stages split the remaining 80 evenly.
            Assert.Equal(40, counter.Convert(1, 50));

            double reported = -1;
            var progFunc = new ProgFunc(p => { reported = p; return Task.CompletedTask; });
            // Two callbacks weighted 30 and 70: the first at 100% reports 30, then the second at
            // 50% adds 35, for 65.
            var first = progFunc.CreateProgCallback(30);
            var second = progFunc.CreateProgCallback(70);
            await first(100);
            Assert.Equal(30, reported);
            await second(50);
            Assert.Equal(65, reported);

            var step = Prog.Get_TS_PdfConvertStep();
            var info = step[TS_PdfConvertStep.PdfConvertStep][PdfConvertStep.Convert].Set(100);
            Assert.Equal(50, info.Percent);
            Assert.Equal(nameof(TS_PdfConvertStep.PdfConvertStep), info.Child.Name);
            Assert.Equal(nameof(PdfConvertStep.Convert), info.GetLeaf().Name);

            var root = new Step();
            root.Add("first", 40);
            // first takes 40, so half of second's 60 adds 30, for 70.
            Assert.Equal(70, root.Add("second", 60).Set(50).Percent);
        }

        [Fact]
        public void AesHelper_EncryptDecryptRoundTrip()
        {
            var edc = AesHelper.EncryptString("翻译 secret");
            // With no key given, encryption still changes the bytes and decrypts back to the same
            // text.
            Assert.NotEqual(AesHelper.GetBytes("翻译 secret"), edc.Content);
            Assert.Equal("翻译 secret", AesHelper.GetString(AesHelper.Decrypt(edc)));

            // A 16-byte IV and a 32-byte key, the AES block size and the AES-256 key size;
            // EnDeCryptData rebuilt from content, IV and key must decrypt to the same text.
            var iv = Enumerable.Range(1, 16).Select(i => (byte)i).ToArray();
            var key = Enumerable.Range(1, 32).Select(i => (byte)(i * 3)).ToArray();
            var encrypted = AesHelper.EncryptString("密码", iv, key);
            var copy = new EnDeCryptData(encrypted.Content, iv, key);
            Assert.Equal("密码", AesHelper.GetString(AesHelper.Decrypt(copy)));
        }

        [Fact]
        public void ValidationHelper_ChecksPhoneEmailAndUserName()
        {
            Assert.True(ValidationHelper.IsPhone("+86 (010) 1234-5678"));
            Assert.False(ValidationHelper.IsPhone("010-CALL-NOW"));
            Assert.True(ValidationHelper.IsEmail("li.ming@example.com.cn"));
            Assert.False(ValidationHelper.IsEmail("li.ming@example"));
            Assert.True(ValidationHelper.IsUserName("liming_01"));
            Assert.False(ValidationHelper.IsUserName("1liming"));
        }

        [Fact]
        public void FileValidate_AcceptsTranslatableFilesAndRefusesOthers()
        {
            Assert.True(FileValidate.ValidateFileForTranslate("report.docx"));
            Assert.False(FileValidate.ValidateFileForTranslate("notes.md"));
        }

        // rules and error paths

        [Fact]
        public void Languages_UnknownValuesAreRefused()
        {
            // undefined has no culture, so the lookup throws; a value outside the enum's names
            // throws in ToDisplayStr.
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => LanguageHelper.GetCultureInfo(LanguageType.undefined));
            Assert.Null(LanguageHelper.GetLanguageTypeValue(new CultureInfo("sw-KE")));
            Assert.Throws<ArgumentOutOfRangeException>(() => ((LanguageType)1).ToDisplayStr());
        }

        [Fact]
        public void TranslateEngineType_UnknownsFallBack()
        {
            Assert.False("999".TryGetEngineType(out var engineType));
            Assert.Null(engineType);
            Assert.Null("999".ToEngineTypeFromCode());
            // An empty string maps to Undefined, but an unknown name throws.
            Assert.Equal(TranslateEngineType.Undefined, "".ToTranslateEngineType());
            Assert.Throws<ArgumentException>(() => "NoSuchEngine".ToTranslateEngineType());
        }

        [Fact]
        public async Task Step_ServerProgressIsRelayedIntoClientStepAndCallbackGetsIt()
        {
            var server = Prog.Get_TS_PdfConvertStep();
            var serverInfo = server[TS_PdfConvertStep.PdfConvertStep][PdfConvertStep.Convert].Set(100);

            var client = Prog.Get_CS_PdfConvertStep();
            StepInfo<CS_PdfConvertStep> received = null;
            Func<StepInfo<CS_PdfConvertStep>, Task> cb = si => { received = si; return Task.CompletedTask; };
            var result = await cb.SetAsync(client, 0, serverInfo);

            Assert.Same(result, received);
            // The server's own 100% on its convert step becomes 42.5 of the client's total at
            // stage 0, and the callback gets the same StepInfo object that is returned.
            Assert.Equal(42.5, result.Percent);
            Assert.Equal(CS_PdfConvertStep.TS_PdfConvertStep, result.Child.Name);

            var last = await cb.SetAsync(client, CS_PdfConvertStep.Finish, 100);
            Assert.Equal(100, last.Percent);

            Func<StepInfo<CS_PdfConvertStep>, Task> none = null;
            // A null callback is allowed: SetAsync still returns the step, here ToClient at 90.
            Assert.Equal(90, (await none.SetAsync(client, CS_PdfConvertStep.ToClient)).Percent);
        }

        [Fact]
        public void ProgCounter_SplitsEvenlyAndCapsAtHundred()
        {
            // Four even stages of 25: stage 2 at 100% gives 75, and stage 3 at 150% would give
            // 112.5, capped at 100.
            var counter = ProgCounter.CreateProgCounter(4);
            Assert.Equal(75, counter.Convert(2, 100));
            Assert.Equal(100, counter.Convert(3, 150));
        }

        [Fact]
        public void ValidationHelper_PhoneExtensionsEmailIpAndShortUserNames()
        {
            // Extensions written as "ext." or "x" are accepted after a number but not on their
            // own, and null input gives false rather than throwing.
            Assert.True(ValidationHelper.IsPhone("138 0000 0000 ext. 12"));
            Assert.True(ValidationHelper.IsPhone("1380000 x12"));
            Assert.False(ValidationHelper.IsPhone("ext. 12"));
            Assert.False(ValidationHelper.IsPhone(null));
            Assert.True(ValidationHelper.IsEmail("admin@[192.168.0.1]"));
            Assert.False(ValidationHelper.IsEmail(null));
            // Too short, or containing a space, fails.
            Assert.False(ValidationHelper.IsUserName("abc"));
            Assert.False(ValidationHelper.IsUserName("ab cd"));
        }

        [Fact]
        public void FileValidate_IgnoresCaseAndEachJobHasItsOwnList()
        {
            // Extensions match regardless of case, and a name with no extension fails.
            Assert.True(FileValidate.ValidateFileForTranslate("SCAN.JPG"));
            Assert.False(FileValidate.ValidateFileForTranslate("README"));
            Assert.True(FileValidate.ValidateFileForPdfConvert("scan.tiff"));
            Assert.False(FileValidate.ValidateFileForPdfConvert("report.docx"));
            Assert.True(FileValidate.ValidateFileForImportMemoryLib("terms.tmx"));
            Assert.False(FileValidate.ValidateFileForImportMemoryLib("terms.txt"));
            // Only the last extension counts, so a.pdf.zip is a zip and not a pdf.
            Assert.False(FileValidate.ValidateFileForPdf("a.pdf.zip"));
            Assert.True(FileValidate.ValidateFileForZip("a.pdf.zip"));
        }
    }
}
