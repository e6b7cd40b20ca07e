/*
 * Tests three client parts: the STSHelper local store, the password validation attributes, and
 * MessageBase publishing through the Prism event aggregator. The store tests cover tables of keyed
 * rows, counting, paging, deleting, switching STSHelper.DataBase to another file and back,
 * per-domain process databases, and recovery from an unreadable file. Several of these parts are
 * static (STSHelper.DataBase, EventAggregatorHelper.EventAggregator, MessageBase.IsCustom), so
 * tests restore or replace them before checking results.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using Client.Basic;
using Client.Common.Base;
using Client.Common.Prism;
using Client.Common.Validation;
using Client.Common.ViewModel;
using Client.EntityModels.Login;
using Prism.Events;
using Xunit;

namespace Client.Tests
{
    public class ClientCommonTests : IDisposable
    {
        /// <summary>
        /// UseStore is chained onto the new folder before any test touches STSHelper. Because xUnit
        /// makes one instance per test, each test has its own folder, disposed afterwards.
        /// </summary>
        private readonly TestFolder _folder = new TestFolder().UseStore();

        public void Dispose()
        {
            _folder.Dispose();
        }

        /// <summary>
        /// Makes a sample row value whose ImageUrl follows a pack-URI pattern. For example, "zs"
        /// gives /Client.Common;component/Images/Flags/zs_normal.png, which the reopen check
        /// compares against.
        /// </summary>
        private static FlagInfo Flag(string code) => new FlagInfo { LangCode = code, ImageUrl = "/Client.Common;component/Images/Flags/" + code + "_normal.png" };

        [Fact]
        public void StoreFindsPagesCountsDeletesAndReopens()
        {
            // The explicit type arguments store the row value as a List<FlagInfo>, so a later
            // FindRecord with the same types reads the list back.
            STSHelper.SetRow<string, List<FlagInfo>>("FlagInfos", "AllFlags", new List<FlagInfo> { Flag("zs"), Flag("en") });
            // Rows with keys 1 to 5 and LangCode l1 to l5 feed the count and paging checks below.
            for (long i = 1; i <= 5; i++)
            {
                STSHelper.SetRow("Events", i, Flag("l" + i));
            }

            Assert.Equal("en", STSHelper.FindRecord<string, List<FlagInfo>>("FlagInfos", (Y, K) => "AllFlags" == Y)[1].LangCode);
            Assert.Null(STSHelper.FindRecord<string, List<FlagInfo>>("FlagInfos", (Y, K) => "user" == Y));
            // Keys 3, 4 and 5 pass k > 2, which gives the count of 3.
            Assert.Equal(3, STSHelper.GetCount<long, FlagInfo>("Events", (k, v) => k > 2));
            // Paging counts pages from zero. Ascending page 1 of size 2 skips l1 and l2 and gives
            // l3 and l4, where a row offset of 1 would have given l2 and l3. Descending page 0
            // gives l5 and l4.
            Assert.Equal(new[] { "l3", "l4" }, STSHelper.FindRecordsPageAsc<long, FlagInfo, string>("Events", 1, 2, null, r => r.LangCode).Select(r => r.LangCode));
            Assert.Equal(new[] { "l5", "l4" }, STSHelper.FindRecordsPageDesc<long, FlagInfo, string>("Events", 0, 2, null, r => r.LangCode).Select(r => r.LangCode));

            // Key 1 is removed by key and key 2 by a predicate on the value, leaving l3 to l5.
            STSHelper.DeleteRow<long, FlagInfo>("Events", 1L);
            STSHelper.DeleteRows<long, FlagInfo>("Events", (k, v) => v.LangCode == "l2");
            // The current path is kept so it can be restored. A fresh file in the test folder is
            // expected to show no Events rows, which ties the rows to the database file.
            var store = STSHelper.DataBase;
            STSHelper.DataBase = Path.Combine(_folder.Dir, "other.dbl");
            Assert.Empty(STSHelper.FindAllRecords<long, FlagInfo>("Events"));

            // After switching back, the remaining rows are expected in key order, and the flag
            // list written first is still readable.
            STSHelper.DataBase = store;
            Assert.Equal(new[] { "l3", "l4", "l5" }, STSHelper.FindAllRecords<long, FlagInfo>("Events").Select(r => r.LangCode));
            Assert.Equal("/Client.Common;component/Images/Flags/zs_normal.png", STSHelper.FindRecord<string, List<FlagInfo>>("FlagInfos", (Y, K) => "AllFlags" == Y)[0].ImageUrl);
            Assert.Contains("FlagInfos", STSHelper.GetTableNames());
        }

        [Fact]
        public void AddRowKeepsExistingWhileSetRowReplaces()
        {
            // The second AddRow on the same key is expected to leave the first value (true), while
            // SetRow below overwrites it.
            STSHelper.AddRow("IsShowBatchTips", "user", true);
            STSHelper.AddRow("IsShowBatchTips", "user", false);
            Assert.True(STSHelper.FindRecord<string, bool>("IsShowBatchTips", (Y, K) => Y == "user"));

            STSHelper.SetRow("IsShowBatchTips", "user", false);
            Assert.False(STSHelper.FindRecord<string, bool>("IsShowBatchTips", (Y, K) => Y == "user"));

            // DeleteTable drops the table itself, so its name leaves GetTableNames and does not
            // just become empty.
            STSHelper.DeleteTable("IsShowBatchTips");
            Assert.DoesNotContain("IsShowBatchTips", STSHelper.GetTableNames());
        }

        [Fact]
        public void ProcessDataBasesAreListedReadAndDeletedPerDomain()
        {
            // SetNewString takes a key, a kind and a domain and returns the id used here to select
            // the process database. The delete below passes the key "Normal_42" itself.
            var id = STSHelper.SetNewString("Normal_42", "Normal", "domainA");
            STSHelper.SetRowByNewDB(id, "TELBEZOProcessInfos", 42, Flag("zs"));

            // Process databases are listed per domain: one for domainA and none for domainB. The
            // DBPath from the listing is what the later reads and DeleteDomainDB take.
            var dbs = STSHelper.GetProcessDBNames("domainA").ToList();
            Assert.Single(dbs);
            Assert.Empty(STSHelper.GetProcessDBNames("domainB"));
            Assert.Equal("zs", STSHelper.FindAllRecordsByNewDB<int, FlagInfo>(dbs[0].DBPath, "TELBEZOProcessInfos", null).Single().LangCode);

            // Deleting the single row leaves the process database itself listed but empty.
            STSHelper.DeleteRowByNewDB<int, FlagInfo>("Normal_42", "TELBEZOProcessInfos", 42);
            Assert.Empty(STSHelper.FindAllRecordsByNewDB<int, FlagInfo>(dbs[0].DBPath, "TELBEZOProcessInfos", null));

            // DeleteDomainDB removes the database at the listed path, after which the domain lists
            // none.
            STSHelper.DeleteDomainDB(dbs[0].DBPath);
            Assert.Empty(STSHelper.GetProcessDBNames("domainA"));
        }

        [Fact]
        public void ClearSTSDBDropsTheLocalDataAndRecoversAnUnreadableStore()
        {
            // The setup writes to both the main store and a domainA process database, so one
            // ClearSTSDB call is checked against both.
            STSHelper.SetRow("ConfigJson", "ConfigJson", "{}");
            STSHelper.SetNewString("Normal_7", "Normal", "domainA");
            STSHelper.SetRowByNewDB("Normal_7", "TELBEZOProcessInfos", 7, Flag("en"));

            STSHelper.ClearSTSDB("domainA");

            Assert.Null(STSHelper.FindRecord("ConfigJson", (string k, string v) => k == "ConfigJson"));
            Assert.Empty(STSHelper.GetProcessDBNames("domainA"));

            // A file of plain text is used as an unreadable store. Reads through it throw
            // STSDBException, and ClearSTSDB is then expected to reset it so that a write and a
            // read succeed again.
            STSHelper.DataBase = Path.Combine(_folder.Dir, "broken.dbl");
            File.WriteAllText(STSHelper.DataBase, "{ not a database");

            Assert.Throws<STSDBException>(() => STSHelper.GetTableNames());

            STSHelper.ClearSTSDB("domainA");
            STSHelper.SetRow("ConfigJson", "ConfigJson", "{}");
            Assert.Equal("{}", STSHelper.FindRecord("ConfigJson", (string k, string v) => k == "ConfigJson"));
        }
    }

    /// <summary>
    /// Model handed to ValidationContext as ObjectInstance. Its property names are the ones the
    /// attributes' ValidateName refers to.
    /// </summary>
    public class PasswordModel
    {
        public string OldPass { get; set; }
        public string NewPass { get; set; }
        public string EnsureNewPass { get; set; }
    }

    public class CheckPasswordTests
    {
        /// <summary>
        /// Runs one attribute on value with the model as context. It returns the error message, or
        /// null on success, because GetValidationResult returns ValidationResult.Success, which is
        /// null.
        /// </summary>
        private static string Check(ValidationAttribute attribute, string oldPass, string newPass, string ensureNewPass, string value)
        {
            var model = new PasswordModel { OldPass = oldPass, NewPass = newPass, EnsureNewPass = ensureNewPass };
            return attribute.GetValidationResult(value, new ValidationContext(model))?.ErrorMessage;
        }

        /// <summary>
        /// Expected messages are read from the current LanguageManager.Lang, so the assertions hold
        /// for whatever culture is loaded.
        /// </summary>
        private static LangUnit Lang => LanguageManager.Lang;

        [Fact]
        public void CheckPasswordChecksTheOldPassword()
        {
            var check = new CheckPassword { ValidateName = "OldPass" };
            // The six-character old password with a different new one passes, and an old password
            // equal to the new one gives the same-password message. The three-character "ab1" and
            // a 17-character old password get the length message. All digits, or a password
            // containing a space, get the rule message with the allowed symbols appended.
            Assert.Null(Check(check, "abc123", "abc1234", "abc1234", "abc123"));
            Assert.Equal(Lang.StringCode_OldAndNewPasswordIsSame, Check(check, "abc123", "abc123", "abc123", "abc123"));
            Assert.Equal(Lang.StringCode_CheckPasswordLength, Check(check, "ab1", "abc1234", "abc1234", "ab1"));
            Assert.Equal(Lang.StringCode_CheckPasswordLength, Check(check, "abcdefgh123456789", "abc1234", "abc1234", "x"));
            Assert.Equal(Lang.StringCode_CheckPasswordRule + "~!@#$%^&*()_+=?<>", Check(check, "1234567", "abc1234", "abc1234", "x"));
            Assert.Equal(Lang.StringCode_CheckPasswordRule + "~!@#$%^&*()_+=?<>", Check(check, "abc 1234", "abc1234", "abc1234", "x"));
        }

        /// <summary>
        /// Both attributes run the same theory cases, each pointed at the property it checks: the
        /// new password or its confirmation.
        /// </summary>
        public static TheoryData<ValidationAttribute> NewPasswordChecks => new TheoryData<ValidationAttribute>
        {
            new CheckPassword1 { ValidateName = "NewPass" },
            new CheckPassword2 { ValidateName = "EnsureNewPass" }
        };

        [Theory]
        [MemberData(nameof(NewPasswordChecks))]
        public void CheckPassword1And2CheckTheNewPasswordAndItsConfirmation(ValidationAttribute check)
        {
            // A seven-character value that matches the model's new password and differs from the
            // old one passes.
            Assert.Null(Check(check, "old123", "new1234", "new1234", "new1234"));
            // The value "other12" differs from the new password in the model, which gives the
            // not-same message.
            Assert.Equal(Lang.StringCode_OldAndNewPasswordNotSame, Check(check, "old123", "new1234", "new1234", "other12"));
            Assert.Equal(Lang.StringCode_OldAndNewPasswordIsSame, Check(check, "new1234", "new1234", "new1234", "new1234"));
            // Two characters and 17 characters both get the length message, while six and seven
            // characters pass in the cases above.
            Assert.Equal(Lang.StringCode_CheckPasswordLength, Check(check, "old123", "n1", "n1", "n1"));
            Assert.Equal(Lang.StringCode_CheckPasswordLength, Check(check, "old123", "abcdefgh123456789", "abcdefgh123456789", "abcdefgh123456789"));
            Assert.Equal(Lang.StringCode_CheckPasswordRule + "~!@#$%^&*()_+=?<>", Check(check, "old123", "1234567", "1234567", "1234567"));
        }
    }

    public class MessageBaseTests
    {
        [Fact]
        public void InfoAndNotifyReachMessageEventSubscribers()
        {
            // The aggregator is static, so a new one gives this test only its own subscribers.
            EventAggregatorHelper.EventAggregator = new EventAggregator();
            var viewModel = new ViewModelBase();
            var received = new List<object>();
            // The subscriptions are tied to viewModel. ShowMessageInfo and UpdateTranslateStatus
            // payloads go to received, while the ShowEnsureMessageInfo payload is kept as a
            // dynamic object.
            MessageReceiver.MessageReceive(viewModel, "ShowMessageInfo", Arg => received.Add(Arg));
            MessageReceiver.MessageReceive(viewModel, "UpdateTranslateStatus", Arg => received.Add(Arg));
            dynamic ensure = null;
            MessageReceiver.MessageReceive(viewModel, "ShowEnsureMessageInfo", Arg => ensure = Arg);

            MessageBase.Info("plain");
            MessageBase.Notify("UpdateTranslateStatus", "True");
            // No subscriber listens for this name, so it adds nothing to received.
            MessageBase.Notify("SomethingElse", "x");
            var ensured = false;
            // Info with a callback and a trailing true is expected to go to ShowEnsureMessageInfo
            // rather than ShowMessageInfo. That is why received holds only "plain" and "True".
            MessageBase.Info("ensure", () => ensured = true, MessageType.Confirm, null, true);

            Assert.Equal(new object[] { "plain", "True" }, received);
            Assert.Equal("ensure", (string)ensure.Message);
            Assert.Equal(MessageType.Confirm, (MessageType)ensure.MessageType);
            Assert.True((bool)ensure.IsChecked);
            ((Action)ensure.Action)();
            Assert.True(ensured);

            // After UnLoadedAction the view model's subscriptions no longer receive, so the count
            // stays at 2.
            viewModel.UnLoadedAction();
            MessageBase.Info("after unload");
            Assert.Equal(2, received.Count);
        }

        [Fact]
        public void InfoReplacesProductNamesForCustomBuilds()
        {
            EventAggregatorHelper.EventAggregator = new EventAggregator();
            string message = null;
            EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Subscribe("ShowMessageInfo", Arg => message = Arg.MessageData, true);
            // IsCustom is static, so the finally resets it. While it is set, both product names in
            // the message are expected to become CustomNameShort and CustomName.
            MessageBase.IsCustom = true;
            MessageBase.CustomNameShort = "ACME";
            MessageBase.CustomName = "艾克米";
            try
            {
                MessageBase.Info("TELBEZO / 云译通");
            }
            finally
            {
                MessageBase.IsCustom = false;
            }
            Assert.Equal("ACME / 艾克米", message);
        }
    }
}
