/*
 * Sends requests to the service at the configured SalesVuBaseAddress. Each method serializes a
 * request object to JSON, wraps it as the single form field "request", and posts it to one shared
 * endpoint. The client is built once in the constructor and advertises HTML, JSON and form-encoded
 * responses. Calls block until the POST completes and hand nothing back to the caller.
 */
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Models.SalesVu;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;

namespace TalroDor.Web.Data.Client
{
    public class SalesVuService : ISalesVuService
    {
        private readonly HttpClient _client;
        public SalesVuService()
        {
            _client = new HttpClient();

            // Setup HttpClient for working with API
            _client.BaseAddress = new Uri(System.Configuration.ConfigurationManager.AppSettings["SalesVuBaseAddress"] ?? "https://www.salesvu.com");

            _client.DefaultRequestHeaders.Accept.Add(
                new MediaTypeWithQualityHeaderValue("text/html"));
            _client.DefaultRequestHeaders.Accept.Add(
                new MediaTypeWithQualityHeaderValue("application/json"));
            _client.DefaultRequestHeaders.Accept.Add(
                new MediaTypeWithQualityHeaderValue("application/x-www-form-urlencoded"));
        }

        public void GetOnlineProductsByCategory(int categoryId)
        {
            var request = new OnlineProductRequest(categoryId);
            var stuff = JsonConvert.SerializeObject(request);
            var content = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("request", stuff)
            });

            // The leading slash makes the path resolve from the host root, so any path in the
            // configured base address is dropped. .Result waits synchronously, and the body read
            // is started but not awaited.
            var resultCont = _client.PostAsync("/townvu/api/index.php", content).Result.Content.ReadAsStringAsync();
        }
        public void CreateOrder()
        {
            var request = new CreateOrderRequest();
            var stuff = JsonConvert.SerializeObject(request);
            var content = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("request", stuff)
            });

            var resultCont = _client.PostAsync("/townvu/api/index.php", content).Result.Content.ReadAsStringAsync();
        }

        public void InitalizePayment(double amount)
        {
            // The amount goes through InitializePaymentRequest before serialization, so that type
            // decides its JSON form.
            var request = new InitializePaymentRequest(amount);
            var stuff = JsonConvert.SerializeObject(request);
            var content = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("request", stuff)
            });
            var resultCont = _client.PostAsync("/townvu/api/index.php", content).Result.Content.ReadAsStringAsync();
        }
    }
}
