/*
 * Provides a reachability check and a background file download. The check sends an HTTP request
 * with a 20-second timeout and reports true only for a 200 response. DownloadFile creates the
 * target folder, then on a thread-pool thread sends a HEAD probe and starts a WebClient async
 * download. Progress and completion are reported through DownloadProgressChangedEvent and
 * DownloadCompletedEvent, so handlers should be attached before calling DownloadFile. Each
 * WebClient detaches its handlers and is disposed when it completes.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Threading;
using PelbeNo.Common.Extensions;

namespace PelbeNo.Common.Utility
{
    public class NetUtility
    {
        public bool IsConnectedToInternet()
        {
            // Online means this URL answered 200 within the timeout.
            // The setting InternetCheckAddress can point the check at another server.
            return CheckOnlineFileExist(System.Configuration.ConfigurationManager.AppSettings["InternetCheckAddress"] ?? "http://api.example/");
        }

        public bool CheckOnlineFileExist(Uri uri)
        {
            return CheckOnlineFileExist(uri.AbsoluteUri);
        }

        /// <summary>
        /// GetResponse throws WebException for error statuses and timeouts. Those exceptions, and
        /// any others, land in the catch and give false.
        /// </summary>
        public bool CheckOnlineFileExist(string completeURL)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(completeURL);
                request.Timeout = 20000;
                var response = (HttpWebResponse)request.GetResponse();
                // HttpStatusCode.OK is the only status that formats as "OK", so only a 200
                // response yields true.
                var result = response.StatusCode.ToString().Equals("OK");
                response.Close();
                return result;
            }
            catch { return false; }
        }

        public void DownloadFile(Uri downloadFromUri, string copyToFolder, string fileName, object userState)
        {
            DownloadFile(downloadFromUri.AbsoluteUri, copyToFolder, fileName, userState);
        }

        public void DownloadFile(string downloadFromUri, string copyToFolder, string fileName, object userState)
        {
            if (!Directory.Exists(copyToFolder))
                Directory.CreateDirectory(copyToFolder);

            var downloadUri = new Uri(downloadFromUri.AddSlashToEndIfMissing() + fileName);

            ThreadPool.QueueUserWorkItem(delegate(object s)
            {
                try
                {
                    // The HEAD probe's Content-Length value is read but not kept, and any failure
                    // is swallowed, so the download starts either way.
                    var request = WebRequest.Create(downloadUri);
                    request.Method = "HEAD";
                    using (var response = request.GetResponse())
                    {
                        response.Headers.Get("Content-Length"); // contains file size if needed
                    }
                }
                catch (Exception) { }

                // Download failures are not thrown here. They arrive through the completion
                // event's AsyncCompletedEventArgs.Error.
                var client = new WebClient();
                client.DownloadProgressChanged += WebClientDownloadProgressChanged;
                client.DownloadFileCompleted += WebClientDownloadFileCompleted;
                client.DownloadFileAsync(downloadUri, copyToFolder.AddSlashToEndIfMissing() + fileName, userState);
            });            
        }

        /// <summary>
        /// Handlers are notified before the client is unhooked and disposed, so they still see the
        /// completed arguments.
        /// </summary>
        private void WebClientDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            RaiseDownloadCompletedEvent(e);
            var client = sender as WebClient;
            if (client != null)
            {
                client.DownloadProgressChanged -= WebClientDownloadProgressChanged;
                client.DownloadFileCompleted -= WebClientDownloadFileCompleted;
                client.Dispose();
            }
        }

        private void WebClientDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            RaiseDownloadProgressChangedEvent(e);
        }

        public delegate void DownloadProgressChanged(DownloadProgressChangedEventArgs e);
        public event DownloadProgressChanged DownloadProgressChangedEvent;
        private void RaiseDownloadProgressChangedEvent(DownloadProgressChangedEventArgs e)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a NullReferenceException.
            var handler = DownloadProgressChangedEvent;
            if (handler != null)
                handler(e);
        }

        public delegate void DownloadCompleted(AsyncCompletedEventArgs e);
        public event DownloadCompleted DownloadCompletedEvent;
        private void RaiseDownloadCompletedEvent(AsyncCompletedEventArgs e)
        {
            var handler = DownloadCompletedEvent;
            if (handler != null)
                handler(e);
        }
    }
}
