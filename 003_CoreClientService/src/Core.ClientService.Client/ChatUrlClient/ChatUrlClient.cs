/*
 * Signs a PC client into a web app over HTTP, then fetches chat and translated-edit URLs through
 * the same HttpClient. The constructor blocks while it signs in. When the server answers with a
 * dongle challenge, it signs in a second time with the encrypted dongle response. Every later
 * request reuses that client and its handler. Disposing signs out with a one-second limit, then
 * releases the client.
 */
using Core.ClientService.Client;
using Core.Model;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Security.Authentication;
using System.Threading.Tasks;

namespace ChatUrlClient
{
    /// <summary>
    /// Body posted to api/App/SignInAsync; the first attempt sets IsPCLogin, while the dongle retry
    /// sets DongleEncrypted and leaves IsPCLogin false.
    /// </summary>
    public class LoginViewModel
    {
        public string Account { get; set; }

        public string Password { get; set; }


        public string DongleEncrypted { get; set; }

        public bool IsPCLogin { get; set; }
    }

    public class WebAppClient : IAppService, IDisposable
    {
        private readonly HttpClient httpClient;

        private readonly string prefix = "api/App/";

        public WebAppClient(string baseAddress, string account, string pwd)
        {
            httpClient = Create(baseAddress, account, pwd);
        }

        /// <summary>
        /// Runs synchronously by blocking on each task with Result. An AggregateException from that
        /// blocking becomes an InvalidOperationException carrying the inner message. An
        /// HttpRequestException from the status check becomes an AuthenticationException.
        /// </summary>
        private static HttpClient Create(string baseAddress, string account, string pwd)
        {
            HttpClient httpClient = null;
            HttpClientHandler clientHandler = new HttpClientHandler();
            httpClient = HttpClientFactory.Create(clientHandler);
            httpClient.BaseAddress = new Uri(baseAddress);
            try
            {
                var response = httpClient.PostAsJsonAsync("api/App/SignInAsync", new LoginViewModel { Account = account, Password = pwd, IsPCLogin = true }).Result;
                var obj = response.Content.ReadAsAsync<ResultDataDto<SystemUserLoginResult>>().Result;
                // A retry happens only when ErrorDictionary holds "CheckDongle" with the value
                // "10001"; otherwise the first response is kept.
                if (obj.ErrorDictionary.ContainsKey("CheckDongle"))
                {
                    if (obj.ErrorDictionary["CheckDongle"] == "10001")
                    {
                        // Encrypts the password and token from the first response's dongle info,
                        // so that response must include Data.DongleInfo.
                        var encryptionDAta = Dongle.EncryptionData(obj.Data.DongleInfo.UserDonglePWD, obj.Data.DongleInfo.Token);
                        string donglepwd = ByteToHexStr(encryptionDAta);
                        response = httpClient.PostAsJsonAsync("api/App/SignInAsync", new LoginViewModel { Account = account, Password = pwd, DongleEncrypted = donglepwd }).Result;
                    }
                }
                // Checks only the last response, which is the retry's when one was made.
                response.EnsureSuccessStatusCode();
            }
            catch (AggregateException ex)
            {
                throw new InvalidOperationException(ex.InnerException.Message);
            }
            catch (HttpRequestException ex)
            {
                throw new AuthenticationException(ex.Message);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return httpClient;
        }

        /// <summary>
        /// Each byte becomes two uppercase hex digits, e.g. {0x0A, 0xFF} gives "0AFF"; a null or
        /// empty array gives "".
        /// </summary>
        private static string ByteToHexStr(byte[] bytes)
        {
            string returnStr = "";
            if (bytes != null)
            {
                for (int i = 0; i < bytes.Length; i++)
                {
                    returnStr += bytes[i].ToString("X2");
                }
            }
            return returnStr;
        }

        /// <summary>
        /// Builds a path relative to BaseAddress, e.g. "CreateChatUrlAsync" gives
        /// "api/App/CreateChatUrlAsync".
        /// </summary>
        private string CreatUrl(string apiNam)
        {
            return $"{prefix}{apiNam}";
        }

        public async Task<string> CreateChatUrlAsync()
        {
            var response = await httpClient.GetAsync(CreatUrl("CreateChatUrlAsync"));
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsAsync<string>();
        }

        public async Task<string> CreateTranslatedEditUrlAsync(UInt64 fileId,string fileName)
        {
            // A null fileName is sent as empty, and the name is escaped, e.g. fileId 5 and "a
            // b.doc" give "?fileId=5&fileName=a%20b.doc".
            var response = await httpClient.GetAsync(CreatUrl("CreateTranslatedEditUrlAsync")+ $"?fileId={fileId}&fileName={Uri.EscapeDataString(fileName ?? "")}");
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsAsync<string>();
        }

        /// <summary>
        /// Waits at most about one second. Any failure, including the timeout's cancellation, is
        /// swallowed so disposal still reaches httpClient.Dispose.
        /// </summary>
        private void SignOut()
        {
            try
            {
                using (var cts = new System.Threading.CancellationTokenSource())
                {
                    cts.CancelAfter(1000);
                    httpClient.GetAsync("api/App/SignOutAsync", cts.Token).Wait(cts.Token);
                }
            }
            catch { }
        }

        #region IDisposable Support
        /// <summary>
        /// Set after the first Dispose so that later calls neither sign out again nor dispose the
        /// client twice.
        /// </summary>
        private bool disposedValue = false;

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    SignOut();
                    httpClient.Dispose();
                }
                disposedValue = true;
            }
        }

        // 添加此代码以正确实现可处置模式。
        public void Dispose()
        {
            // 请勿更改此代码。将清理代码放入以上 Dispose(bool 释放) 中。
            Dispose(true);
        }
        #endregion
    }

    /// <summary>
    /// Response envelope; sign-in reads ErrorDictionary for the dongle check and Data.DongleInfo
    /// for the encryption inputs.
    /// </summary>
    public class ResultDataDto<T>
    {
        public Dictionary<string, string> ErrorDictionary { get; set; }

        public string ErrorMessage { get; set; }
        public T Data { get; set; }
    }

    public class SystemUserLoginResult
    {
        public Guid Id { get; set; }

        /// <summary>
        /// 账户
        /// </summary>
        public string Account { get; set; }

        public DongleInfoDto DongleInfo { get; set; }
    }

    public class DongleInfoDto
    {
        /// <summary>
        /// Dongle加密类型
        /// </summary>
        public DongleType EncryptionType { get; set; }

        /// <summary>
        /// 谷歌浏览器驱动下载地址
        /// </summary>
        public string ChromeDownLoad { get; set; }
        /// <summary>
        /// IE驱动下载地址
        /// </summary>
        public string IEDownLoad { get; set; }

        /// <summary>
        /// UserPWD
        /// </summary>
        public string UserDonglePWD { get; set; }

        /// <summary>
        /// Token
        /// </summary>
        public string Token { get; set; }
    }
}
