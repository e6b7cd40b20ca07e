// Stand-in web app: the api/App endpoints WebAppClient calls (sign in with the server's accounts, chat and edit URLs, sign out).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Core.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TranslationServer
{
    public sealed class WebApp : IDisposable
    {
        const string Cookie = "webapp";
        readonly Server _server;
        readonly HttpListener _listener = new HttpListener();
        readonly ConcurrentDictionary<string, Account> _signedIn = new ConcurrentDictionary<string, Account>();
        readonly string _baseAddress;

        public WebApp(Server server, int port)
        {
            _server = server;
            _baseAddress = $"http://127.0.0.1:{port}/";
            _listener.Prefixes.Add(_baseAddress);
        }

        public void Start()
        {
            _listener.Start();
            Task.Run(async () =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = await _listener.GetContextAsync();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    var _ = Task.Run(() => Serve(context));
                }
            });
        }

        void Serve(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            try
            {
                var action = request.Url.AbsolutePath.TrimEnd('/');
                var token = request.Cookies[Cookie]?.Value;
                _signedIn.TryGetValue(token ?? "", out var account);
                switch (action)
                {
                    case "/api/App/SignInAsync":
                        SignIn(request, response);
                        break;
                    case "/api/App/SignOutAsync":
                        _signedIn.TryRemove(token ?? "", out _);
                        Write(response, 200, true);
                        break;
                    case "/api/App/CreateChatUrlAsync" when account != null:
                        Write(response, 200, $"{_baseAddress}chat/?account={Uri.EscapeDataString(account.UserName)}&token={token}");
                        break;
                    case "/api/App/CreateTranslatedEditUrlAsync" when account != null:
                        Write(response, 200, $"{_baseAddress}edit/?account={Uri.EscapeDataString(account.UserName)}&fileId={request.QueryString["fileId"]}" +
                            $"&fileName={Uri.EscapeDataString(request.QueryString["fileName"] ?? "")}&token={token}");
                        break;
                    case "/api/App/CreateChatUrlAsync":
                    case "/api/App/CreateTranslatedEditUrlAsync":
                        Write(response, 401, Result("Account", "Not signed in."));
                        break;
                    default:
                        Write(response, 404, Result("Url", "Not found."));
                        break;
                }
            }
            catch (Exception e)
            {
                Write(response, 500, Result("Server", e.Message));
            }
        }

        void SignIn(HttpListenerRequest request, HttpListenerResponse response)
        {
            JObject body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = JObject.Parse(reader.ReadToEnd());
            }
            var account = _server.FindAccount((string)body["Account"]);
            if (account == null || account.Password != (string)body["Password"])
            {
                Write(response, 400, Result("Account", "Wrong account or password."));
                return;
            }
            if (account.EncryptionType.HasFlag(UserEncryptionType.Dongle))
            {
                Write(response, 403, Result("Dongle", "Dongle accounts cannot sign in here."));
                return;
            }
            var token = Guid.NewGuid().ToString("N");
            _signedIn[token] = account;
            response.AppendCookie(new System.Net.Cookie(Cookie, token, "/"));
            var result = Result(null, null);
            result["Data"] = new JObject { ["Id"] = Guid.NewGuid(), ["Account"] = account.UserName };
            Write(response, 200, result);
        }

        static JObject Result(string key, string error)
        {
            var errors = new Dictionary<string, string>();
            if (key != null)
            {
                errors[key] = error;
            }
            return new JObject { ["ErrorDictionary"] = JObject.FromObject(errors), ["ErrorMessage"] = error };
        }

        static void Write(HttpListenerResponse response, int status, object value)
        {
            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value));
            response.StatusCode = status;
            response.ContentType = "application/json; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        public void Dispose()
        {
            if (_listener.IsListening)
            {
                _listener.Stop();
            }
            _listener.Close();
        }
    }
}
