using System;
using System.IO;
using System.Net;

namespace PrireNor.PM.Documentation.Generation
{
    /// <summary>
    /// What the SharePoint and wiki generators share: the server address, the requests and their
    /// errors in words the user understands.
    /// </summary>
    internal static class WebPublishing
    {
        #region Methods

        /// <summary>
        /// Gets the address of a server as the user typed it ("http://" is added when no scheme is given).
        /// </summary>
        /// <param name="server">The server typed.</param>
        /// <returns>The address, ending with a slash.</returns>
        internal static Uri GetServerUri(string server)
        {
            string text = (server ?? string.Empty).Trim();
            if (text.Length == 0)
            {
                throw new InvalidOperationException("No server is set to publish to.");
            }
            if (!text.Contains("://"))
            {
                text = "http://" + text;
            }
            Uri result;
            if (!Uri.TryCreate(text.TrimEnd('/') + "/", UriKind.Absolute, out result) || (result.Scheme != Uri.UriSchemeHttp && result.Scheme != Uri.UriSchemeHttps))
            {
                throw new InvalidOperationException(string.Format("\"{0}\" is not the address of a web server.", server));
            }
            return result;
        }

        /// <summary>
        /// Creates the error shown when the server refuses the user's credentials.
        /// </summary>
        internal static Exception WrongCredentials(Uri server, string user)
        {
            return new UnauthorizedAccessException(string.Format("The user name or password is wrong: {0} could not sign in to {1}.", user, server.GetLeftPart(UriPartial.Authority)));
        }

        /// <summary>
        /// Sends a request with its body and returns the answer, also when its status is an error.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="body">The body; null for none.</param>
        /// <returns>The answer, to dispose.</returns>
        internal static HttpWebResponse Send(HttpWebRequest request, byte[] body)
        {
            try
            {
                if (body != null)
                {
                    request.ContentLength = body.Length;
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(body, 0, body.Length);
                    }
                }
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response is HttpWebResponse)
            {
                return (HttpWebResponse)e.Response;
            }
            catch (WebException e)
            {
                throw new WebException(string.Format("The server {0} could not be reached: {1}", request.RequestUri.GetLeftPart(UriPartial.Authority), e.Message), e);
            }
        }

        /// <summary>
        /// Throws when the answer's status is an error.
        /// </summary>
        internal static void CheckStatus(HttpWebResponse response)
        {
            if ((int)response.StatusCode >= 300)
            {
                throw new WebException(string.Format("The server refused {0}: {1} {2}.", response.ResponseUri, (int)response.StatusCode, response.StatusDescription));
            }
        }

        #endregion
    }
}
