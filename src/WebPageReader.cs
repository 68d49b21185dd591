/*
 * Fetches the text body at an address, returning the body of an error response as well and
 * throwing only when no response arrived at all.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

//Reads the text returned by a web address
internal sealed class WebPageReader
{
    public WebPageReader()
    {
    }

    //Variation of ReadResponse
    public static string FetchText(string sUri, bool isHttps) => WebPageReader.ReadResponse(sUri, isHttps);

    private static bool ValidateCertificate(
      object sender,
      X509Certificate certification,
      X509Chain chain,
      SslPolicyErrors SSLpolicyErrors)
    {
        return SSLpolicyErrors == SslPolicyErrors.None;
    }

    private static string ReadResponse(string sUri, bool isHttps)
    {
        string text = string.Empty;
        // The callback is set on ServicePointManager, which is process-wide, so it also applies to
        // later HTTPS requests in the process; it accepts only certificates with no policy errors.
        if (isHttps)
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(WebPageReader.ValidateCertificate);
        WebRequest webRequest = WebRequest.Create(sUri);
        try
        {
            using (WebResponse response = webRequest.GetResponse())
            {
                using (Stream responseStream = response.GetResponseStream())
                    text = new StreamReader(responseStream).ReadToEnd();
            }
        }
        catch (WebException ex1)
        {
            // A WebException that carries a response, such as an HTTP 404, still yields that
            // response's body as the result.
            if (ex1.Response != null)
            {
                using (WebResponse response = ex1.Response)
                {
                    HttpWebResponse httpWebResponse = (HttpWebResponse)response;
                    using (Stream responseStream = response.GetResponseStream())
                        text = new StreamReader(responseStream).ReadToEnd();
                }
            }
            else
            {
                string message = "Connection error:" + ex1.Status + "; No more information can be discovered about this error";
                // Without a response the status goes into the message and the WebException is kept
                // as the inner exception.
                throw new Exception(message, ex1);
            }
        }
        return text;
    }
}
