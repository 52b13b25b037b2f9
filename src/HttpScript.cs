/*
 * Fetches a URL synchronously and returns the response body as a string, or null if the request
 * fails. Before each request it installs its own certificate check on ServicePointManager, which
 * applies process-wide to other requests as well.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

public class HttpScript : Singleton<HttpScript>
{
    public string Get(string url)
    {
        ServicePointManager.ServerCertificateValidationCallback = MyRemoteCertificateValidationCallback;
        // Exceptions from WebRequest.Create, such as a malformed URL, occur before the try block
        // and reach the caller.
        var request = WebRequest.Create(url) as HttpWebRequest;

        string resp = null;
        try
        {
            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            {
                StreamReader streamRead = new StreamReader(response.GetResponseStream());
                resp = streamRead.ReadToEnd();
            }
        }
        catch
        {
        }

        return resp;
    }

    public bool MyRemoteCertificateValidationCallback(System.Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
    {
        bool isOk = true;
        // If there are errors in the certificate chain, 
        // look at each error to determine the cause.
        if ((sslPolicyErrors & (SslPolicyErrors.RemoteCertificateNameMismatch | SslPolicyErrors.RemoteCertificateNotAvailable)) != SslPolicyErrors.None)
        {
            // A host name mismatch or a missing certificate is rejected at once, before any chain
            // check.
            return false;
        }

        if (sslPolicyErrors != SslPolicyErrors.None)
        {
            for (int i = 0; i < chain.ChainStatus.Length; i++)
            {
                // Each chain status other than unknown revocation triggers a rebuild with online
                // revocation checking over the whole chain and a one-minute retrieval timeout. A
                // failed rebuild rejects the certificate. A chain whose only problems are unknown
                // revocation is accepted.
                if (chain.ChainStatus[i].Status != X509ChainStatusFlags.RevocationStatusUnknown)
                {
                    chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;
                    chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
                    chain.ChainPolicy.UrlRetrievalTimeout = new TimeSpan(0, 1, 0);
                    chain.ChainPolicy.VerificationFlags = X509VerificationFlags.NoFlag;
                    bool chainIsValid = chain.Build((X509Certificate2)certificate);
                    if (!chainIsValid)
                    {
                        isOk = false;
                    }
                }
            }
        }
        return isOk;
    }
}
