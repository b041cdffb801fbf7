// Stand-in for Unity's web requests (UnityEngine.Networking): real HTTP through HttpClient. The request is
// sent when SendWebRequest is called and is done when it returns.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;

namespace UnityEngine.Networking
{
    public class CertificateHandler
    {
        protected internal virtual bool ValidateCertificate(byte[] certificateData) => false;
    }

    public class DownloadHandlerBuffer
    {
        public string text { get; internal set; }
    }

    public class UploadHandlerRaw
    {
        internal readonly byte[] data;

        public UploadHandlerRaw(byte[] data) => this.data = data;
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            Success,
            ConnectionError,
            ProtocolError
        }

        string url;
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();

        public CertificateHandler certificateHandler;
        public int timeout;
        public DownloadHandlerBuffer downloadHandler;
        public UploadHandlerRaw uploadHandler;
        public string error { get; private set; }
        public Result result { get; private set; }

        /// <summary>
        /// Unity's Get attaches a DownloadHandlerBuffer, but this stub leaves downloadHandler null
        /// unless a caller sets one.
        /// </summary>
        public static UnityWebRequest Get(string uri) => new UnityWebRequest { url = uri };

        public void SetRequestHeader(string name, string value) => headers[name] = value;

        /// <summary>
        /// On https the certificate handler decides. A failed connection or a timeout gives ConnectionError,
        /// an HTTP status of 400 or more gives ProtocolError; both set error.
        /// </summary>
        public object SendWebRequest()
        {
            HttpClientHandler handler = new HttpClientHandler();
            if (certificateHandler != null)
                handler.ServerCertificateCustomValidationCallback = (message, certificate, chain, errors) => certificateHandler.ValidateCertificate(certificate.RawData);
            using (HttpClient client = new HttpClient(handler) { Timeout = timeout > 0 ? TimeSpan.FromSeconds(timeout) : Timeout.InfiniteTimeSpan })
            {
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, url);
                if (uploadHandler != null)
                    request.Content = new ByteArrayContent(uploadHandler.data);
                foreach (KeyValuePair<string, string> header in headers)
                    if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value))
                        request.Content?.Headers.TryAddWithoutValidation(header.Key, header.Value);
                try
                {
                    HttpResponseMessage response = client.Send(request);
                    downloadHandler?.text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
                    result = (int)response.StatusCode >= 400 ? Result.ProtocolError : Result.Success;
                    if (result == Result.ProtocolError)
                        error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e)
                {
                    error = e.Message;
                    result = Result.ConnectionError;
                }
            }
            // Unity returns an async operation and sends the request in the background; this stub
            // finishes before returning and gives null.
            return null;
        }

        public void Dispose()
        {
        }
    }
}
