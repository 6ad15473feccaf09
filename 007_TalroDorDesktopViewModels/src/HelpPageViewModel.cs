/*
 * Backs the help page. The constructor queues a thread-pool job that starts an asynchronous GET
 * for the document list, and the response callback turns the JSON into HelpPageItemViewModel
 * entries added to Documents on the UI thread. Each JSON entry is an array of Key/Value objects
 * rather than a flat object, so fields are read by key lookup. GetResponseString turns any
 * transport or read failure into an empty string, which the callbacks treat as no data.
 * ReportBugCommand navigates to the bug-report page through the event hub.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Input;
using Newtonsoft.Json;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.EventArguments;
using PelbeNo.Windows.Extensions;

namespace TalroDor.Desktop.ViewModels
{
    public class HelpPageViewModel : IcePageViewModel<HelpPageViewModel>
    {
        /// <summary>
        /// Shape of each JSON element: the feed sends a list of entries, each a list of Key/Value
        /// pairs, and this private type lets JsonConvert bind them.
        /// </summary>
        private class KeyValuePair
        {
            public String Key { get; set; }
            public Object Value { get; set; }
        }

        /// <summary>
        /// Format string with one placeholder that appends relative paths from the feed to a fixed
        /// host; for example, a Thumbnail of /img/a.png becomes the host followed by /img/a.png.
        /// </summary>
        private const String CombatLink = "http://www.support-portal.example{0}";

        public HelpPageViewModel()
            : base(DisplayResources.Help, IcePageType.Help)
        {
            ReportBugCommand = new RelayCommand(p => OnReportBugCommand());
            // Loading runs off the UI thread so the constructor returns immediately; the web
            // request itself is asynchronous as well.
            System.Threading.ThreadPool.QueueUserWorkItem(x => GetHelpPageItems());
        }

        public Boolean IsLoadingDocuments
        {
            get { return GetValue(c => c.IsLoadingDocuments); }
            set { SetValue(c => c.IsLoadingDocuments, value); }
        }

        public ConcurrentObservableCollection<HelpPageItemViewModel> Documents
        {
            get { return GetValue(c => c.Documents); }
            set { SetValue(c => c.Documents, value); }
        }

        public Boolean IsLoadingTutorials
        {
            get { return GetValue(c => c.IsLoadingTutorials); }
            set { SetValue(c => c.IsLoadingTutorials, value); }
        }

        public ConcurrentObservableCollection<HelpPageItemViewModel> Tutorials
        {
            get { return GetValue(c => c.Tutorials); }
            set { SetValue(c => c.Tutorials, value); }
        }

        public ICommand ReportBugCommand
        {
            get { return GetValue(c => c.ReportBugCommand); }
            set { SetValue(c => c.ReportBugCommand, value); }
        }

        public Boolean HasInternetConnection
        {
            get { return GetValue(c => c.HasInternetConnection); }
            set { SetValue(c => c.HasInternetConnection, value); }
        }

        private void GetHelpPageItems()
        {
            IsLoadingDocuments = true;
            // A fresh collection is assigned before the request starts, so the callback has a
            // non-null target for AddRangeOnUi.
            Documents = new ConcurrentObservableCollection<HelpPageItemViewModel>();

            var webRequest = WebRequest.CreateHttp("http://support-portal.example/support/documentJson");
            webRequest.Method = "GET";
            // The request is passed as the async state so GetResponseString can recover it from
            // IAsyncResult and call EndGetResponse on it.
            webRequest.BeginGetResponse(RequestDocumentsCallBack, webRequest);
        }

        private void RequestDocumentsCallBack(IAsyncResult result)
        {
            var response = GetResponseString(result);
            var documents = JsonConvert.DeserializeObject<List<List<KeyValuePair>>>(response);
            // An empty response deserializes to null, so after any failure the method returns here
            // and IsLoadingDocuments stays true.
            if (documents == null)
                return;

            var documentViewModels = new List<HelpPageItemViewModel>();
            foreach (var document in documents)
            {
                // First throws if a key is missing and Int32.Parse throws if Order is not an
                // integer, so one malformed entry ends the callback before anything is added.
                var name = document.First(x => x.Key == "Name").Value.ToString();
                var url = document.First(x => x.Key == "Document").Value.ToString();
                var thumbnail = document.First(x => x.Key == "Thumbnail").Value.ToString();
                var order = Int32.Parse(document.First(x => x.Key == "Order").Value.ToString());

                documentViewModels.Add(new HelpPageItemViewModel { DisplayName = name, Link = String.Format(CombatLink, url), Thumbnail = String.Format(CombatLink, thumbnail), Order = order });
            }

            // Items are built on the callback thread and then added in one batch through the UI
            // dispatcher.
            Documents.AddRangeOnUi(documentViewModels);
            IsLoadingDocuments = false;
            // The compound AND can only keep or clear the flag: an empty list sets it to false,
            // while a non-empty list leaves it unchanged.
            HasInternetConnection &= documentViewModels.Any();
        }

        private void RequestTutorialsCallback(IAsyncResult result)
        {
            var response = GetResponseString(result);
            var tutorials = JsonConvert.DeserializeObject<List<List<KeyValuePair>>>(response);
            if (tutorials == null)
                return;

            var tutorialViewModels = new List<HelpPageItemViewModel>();
            foreach (var document in tutorials)
            {
                var name = document.First(x => x.Key == "Name").Value.ToString();
                var url = document.First(x => x.Key == "Url").Value.ToString();
                var thumbnail = document.First(x => x.Key == "Thumbnail").Value.ToString();
                var order = Int32.Parse(document.First(x => x.Key == "Order").Value.ToString());

                // Unlike documents, the tutorial Url is used as given, while the thumbnail still
                // gets the host prefix.
                tutorialViewModels.Add(new HelpPageItemViewModel { DisplayName = name, Link = url, Thumbnail = String.Format(CombatLink, thumbnail), Order = order });
            }

            Tutorials.AddRangeOnUi(tutorialViewModels);
            IsLoadingTutorials = false;
            HasInternetConnection &= tutorialViewModels.Any();
        }

        /// <summary>
        /// Returns the whole body as text. It returns an empty string when the state is not an
        /// HttpWebRequest, the stream is null, or any exception occurs, including the WebException
        /// that HttpWebRequest raises for error status codes.
        /// </summary>
        private String GetResponseString(IAsyncResult result)
        {
            try
            {
                if (!(result.AsyncState is HttpWebRequest))
                    return String.Empty;

                var webResponse = (result.AsyncState as HttpWebRequest).EndGetResponse(result);
                var response = (HttpWebResponse)webResponse;
                var dataStream = response.GetResponseStream();
                if (dataStream == null)
                    return String.Empty;

                var reader = new StreamReader(dataStream);
                var output = reader.ReadToEnd();

                dataStream.Close();
                reader.Close();
                response.Close();

                return output;
            }
            catch (Exception)
            {
                return String.Empty;
            }
        }

        private void OnReportBugCommand()
        {
            // Navigation is requested by publishing an event rather than by calling a navigator
            // directly, and each command run creates a new report page view model.
            EventHub.Publish(new PageNavigationEventArgs(this, new ReportBugPageViewModel(), PageNavigationFunction.Show));
        }
    }
}
