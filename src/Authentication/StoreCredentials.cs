using System;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Elvora.ApplicationPlatform.Errors;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.Robur.Controls;
using Elvora.Robur.UltimateTools;
using ProxySettings;

namespace Authentication
{
    /// <summary>
    /// The sign-in to a web store: the login given in LoginPasswordDlg, which offers the one it
    /// keeps, makes the token, sent as Basic authorization. A login the store refuses is told and
    /// asked for again. Requests go through the proxy of the Proxy settings page when it names one.
    /// </summary>
    internal class StoreCredentials : IAuthCredentials
    {
        private string token;
        private bool refused;

        public StoreCredentials(string host)
        {
            Host = host;
        }

        /// <summary>The store's address.</summary>
        public string Host { get; private set; }

        /// <summary>The login signed in with; null before.</summary>
        public string Login { get; private set; }

        /// <summary>The token; null until signed in and after the store refused it.</summary>
        public string AccessToken
        {
            get { return token; }
        }

        /// <summary>This program on this machine, which the store names with a write lock.</summary>
        public string ClientId
        {
            get { return "Robur on " + System.Environment.MachineName; }
        }

        public string TokenType
        {
            get { return "Basic"; }
        }

        public string BuildAuthorizationHeader(string token)
        {
            return TokenType + " " + token;
        }

        /// <summary>A refusal of the login drops the token, so the next request asks for the login again.</summary>
        public bool IsAuthorizationError(Exception error)
        {
            WebException web = error as WebException;
            HttpWebResponse response = web == null ? null : web.Response as HttpWebResponse;
            if (response == null || response.StatusCode != HttpStatusCode.Unauthorized)
                return false;
            token = null;
            refused = true;
            return true;
        }

        /// <summary>A request to the store with the token, signing in first when there is none.</summary>
        public HttpWebRequest CreateRequest(string method, Uri uri)
        {
            if (token == null)
                SignIn();
            HttpWebRequest request = WebRequest.CreateHttp(uri);
            request.Method = method;
            request.Timeout = 30000;
            request.Headers[HttpRequestHeader.Authorization] = BuildAuthorizationHeader(AccessToken);
            request.Headers["X-Client"] = ClientId;
            string proxy = RootDataSave.Current.GetPart<ProxyUserSettings>("Proxy").GetProxyHost();
            if (!string.IsNullOrEmpty(proxy))
                request.Proxy = new WebProxy(proxy);
            return request;
        }

        private void SignIn()
        {
            if (refused)
                UiExtension.ShowMsgBox("The web store " + Host + " refused the login.", MessageBoxButtons.OK, MessageBoxIcon.Error);
            string login, password;
            if (!LoginPasswordDlg.Execute(Host, out login, out password))
                throw new ApplicationPlatformException("Not signed in to the web store " + Host + ".");
            Login = login;
            token = Convert.ToBase64String(Encoding.UTF8.GetBytes(login + ":" + password));
            refused = false;
        }
    }
}
