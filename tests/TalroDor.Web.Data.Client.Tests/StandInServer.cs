using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace TalroDor.Web.Data.Client.Tests
{
    /// <summary>
    /// Small HTTP stand-in for the venue web API on 127.0.0.1: answers each path with the status and
    /// JSON body the test gives, and records the requests it got.
    /// </summary>
    public sealed class StandInServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, Tuple<int, string>> _answers = new Dictionary<string, Tuple<int, string>>();

        /// <summary>
        /// Listens on the address that the named setting of the test's App.config gives the client.
        /// </summary>
        public StandInServer(string settingName)
        {
            BaseAddress = ConfigurationManager.AppSettings[settingName];
            _listener.Prefixes.Add(BaseAddress);
            _listener.Start();
            Task.Run(Serve);
        }

        public string BaseAddress { get; }
        /// <summary>Method, path with query, body and Authorization header of each request.</summary>
        public List<Tuple<string, string, string, string>> Requests { get; } = new List<Tuple<string, string, string, string>>();

        /// <summary>Answers the path (query left out) with this status and body.</summary>
        public void Answer(string path, int status, string json) => _answers[path] = Tuple.Create(status, json);

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); }
                catch { return; }
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                var path = context.Request.Url.AbsolutePath;
                lock (Requests) Requests.Add(Tuple.Create(context.Request.HttpMethod, context.Request.Url.PathAndQuery, body, context.Request.Headers["Authorization"]));
                var answer = _answers.TryGetValue(path, out var a) ? a : Tuple.Create(404, "");
                context.Response.StatusCode = answer.Item1;
                context.Response.ContentType = "application/json";
                var bytes = Encoding.UTF8.GetBytes(answer.Item2);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose() => _listener.Close();
    }
}
