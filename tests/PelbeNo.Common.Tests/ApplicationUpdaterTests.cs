/*
 * Checks that ApplicationUpdater fetches Product.xml from the update URI it is given and compares
 * the offered version with the installed 1.2.0.0. A local HttpListener runs on a background task
 * while the updater works, answering from a path-to-body table and returning 404 for any other
 * path. The test waits on StateChangedEvent for one of the final states, then checks State and
 * NewVersion. Whatever the outcome, finally stops the listener and deletes the temporary install
 * folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PelbeNo.Common.Updater;
using Xunit;

namespace PelbeNo.Common.Tests
{
    public class ApplicationUpdaterTests
    {
        private const string Server = "http://127.0.0.1:47841/";

        private static string ProductXml(string version) =>
            "<?xml version=\"1.0\"?><Product><VersionString>" + version + "</VersionString>" +
            "<FilesSourceUri>" + Server + "update/files/</FilesSourceUri></Product>";

        [Theory]
        [InlineData("1.2.0.0", UpdaterState.NoUpdateNeeded)]
        [InlineData("1.3.0.0", UpdaterState.RequestAcknowledgement)]
        public void UpdateCheckReadsTheManifestFromTheUpdateLocation(string offeredVersion, UpdaterState expected)
        {
            var answers = new Dictionary<string, string> { { "/", "" }, { "/update/Product.xml", ProductXml(offeredVersion) } };
            var listener = new HttpListener();
            listener.Prefixes.Add(Server);
            listener.Start();
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    // GetContext throws once finally calls Stop, which ends the loop and the task.
                    try { context = listener.GetContext(); } catch { return; }
                    // Like a web server, it reads a doubled slash as one (the updater joins URLs with a backslash).
                    var found = answers.TryGetValue(context.Request.Url.AbsolutePath.Replace("//", "/"), out var body);
                    context.Response.StatusCode = found ? 200 : 404;
                    var bytes = Encoding.UTF8.GetBytes(body ?? "");
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            });

            // A GUID-named parent folder keeps runs apart, and finally deletes that parent rather
            // than only App.
            var directory = Path.Combine(Path.GetTempPath(), "updater" + Guid.NewGuid().ToString("N"), "App");
            Directory.CreateDirectory(directory);
            try
            {
                var updater = new ApplicationUpdater(new Uri(Server + "update/"), directory, new Product { VersionString = "1.2.0.0" }, true);
                var finished = new ManualResetEventSlim();
                // Any of these states ends an update check, so the wait ends on failure as well as
                // on success, and the assert below shows Error if the state is wrong.
                var final = new[] { UpdaterState.NoUpdateNeeded, UpdaterState.RequestAcknowledgement, UpdaterState.Failed, UpdaterState.NoInternet, UpdaterState.UpdateLocation404 };
                updater.StateChangedEvent += state => { if (Array.IndexOf(final, state) >= 0) finished.Set(); };

                updater.Update();

                // The 30-second bound makes a hung check fail instead of blocking the run.
                Assert.True(finished.Wait(TimeSpan.FromSeconds(30)));
                Assert.True(expected == updater.State, updater.Error?.ToString());
                Assert.Equal(new Version(offeredVersion), updater.NewVersion);
            }
            finally
            {
                listener.Stop();
                Directory.Delete(Path.GetDirectoryName(directory), true);
            }
        }
    }
}
