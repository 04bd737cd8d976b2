/*
 * Contract for token-based credentials: access token, client, token type and host, plus building
 * authorization headers, spotting authorization errors and creating web requests.
 */
using System;
using System.Net;

namespace Authentication
{
    internal interface IAuthCredentials
    {
        string AccessToken { get; }

        string ClientId { get; }

        string TokenType { get; }

        string Host { get; }

        string BuildAuthorizationHeader(string token);

        bool IsAuthorizationError(Exception error);

        HttpWebRequest CreateRequest(string method, Uri uri);
    }
}
