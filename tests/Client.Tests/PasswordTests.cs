using System;
using System.Threading.Tasks;
using Client.Basic;
using Client.Common.Base;
using Client.Common.Prism;
using Client.Common.ViewModel;
using Client.Modules.Components.ViewModels;
using Core.ClientService.Client;
using Core.ClientService.DataContract;
using Core.Model;
using NetRpc;
using Prism.Events;
using Xunit;

namespace Client.Tests
{
    /// <summary>
    /// The modify-password window's view model: its rules, then the change on the stand-in translation server.
    /// </summary>
    public class PasswordTests : IDisposable
    {
        /// <summary>
        /// No UseStore: these tests need only the server, not the local store.
        /// </summary>
        readonly TestFolder _folder = new TestFolder().StartServer();
        readonly PasswordViewModel _vm;
        string _message;
        int _finished;

        public PasswordTests()
        {
            EventAggregatorHelper.EventAggregator = new EventAggregator();
            // ChangeAsync ends when this subscriber sets _message.
            EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Subscribe("ShowMessageInfo", Arg => _message = Arg.MessageData, true);
            _vm = new PasswordViewModel { Notification = new CallBackNotification(), FinishInteraction = () => _finished++ };
            MessageBase.Notify("ModifyPasswordLoaded");
        }

        public void Dispose()
        {
            _folder.Dispose();
        }

        /// <summary>
        /// OKCommand does its work asynchronously. This clears _message first so an earlier message
        /// cannot end the wait, then polls every 20 ms for up to 20 seconds. On timeout _message
        /// stays null and the caller's assert fails.
        /// </summary>
        async Task ChangeAsync(string oldPass, string newPass, string ensureNewPass)
        {
            _message = null;
            _vm.OldPass = oldPass;
            _vm.NewPass = newPass;
            _vm.EnsureNewPass = ensureNewPass;
            _vm.OKCommand.Execute(null);
            var end = DateTime.Now.AddSeconds(20);
            while (_message == null && DateTime.Now < end)
            {
                await Task.Delay(20);
            }
        }

        [Fact]
        public async Task The_new_password_replaces_the_old_one_on_the_server()
        {
            await TestFolder.LoginAsync();

            await ChangeAsync("alice123", "alice456", "alice456");

            // On success the window finishes once and the notification is confirmed.
            Assert.Equal(LanguageManager.Lang.StringMsg_ModifyPasswordSuccessed, _message);
            Assert.Equal(1, _finished);
            Assert.True(((CallBackNotification)_vm.Notification).Confirmed);
            // Reconnect before each login, as LoginAsync does. The old password must now be
            // refused and the new one accepted.
            await ClientManager.ConnectAsync();
            await Assert.ThrowsAsync<FaultException<UserNameOrPasswordIsWrongException>>(() => ClientManager.LoginAsync("alice", "alice123", LoginApp.TELBEZO));
            await ClientManager.LoginAsync("alice", "alice456", LoginApp.TELBEZO);
        }

        [Fact]
        public async Task A_broken_rule_or_a_wrong_old_password_changes_nothing()
        {
            await TestFolder.LoginAsync();

            // Mismatched confirmation, wrong old password and null input are each refused with
            // their own message.
            await ChangeAsync("alice123", "alice456", "alice789");
            Assert.Equal(LanguageManager.Lang.StringCode_OldAndNewPasswordNotSame, _message);

            await ChangeAsync("alice000", "alice456", "alice456");
            Assert.Equal(LanguageManager.Lang.StringError_PasswordIsWrongException, _message);

            await ChangeAsync(null, null, null);
            Assert.Equal(LanguageManager.Lang.StringCode_CheckPasswordLength, _message);

            // The window never finished, and the old password still works, so nothing changed on
            // the server.
            Assert.Equal(0, _finished);
            await ClientManager.ConnectAsync();
            await ClientManager.LoginAsync("alice", "alice123", LoginApp.TELBEZO);
        }
    }
}
