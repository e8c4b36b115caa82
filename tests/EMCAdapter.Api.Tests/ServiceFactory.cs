/*
 * Hosts the real service in memory and gives the tests a client and a few helpers. The constructor
 * writes Environment into the process environment before CreateClient starts the host, because
 * ConfigService reads those variables at start. Billing reaches the service's own ConfigService,
 * so a key granted there is seen by the endpoints. PostAsync and ReadAsync send requests, require
 * HTTP 200 and return the parsed body, leaving the alert code inside it for the tests to check. A
 * startup filter sets a loopback remote address on every request.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using EMCAdapter.Api.Authorization.External;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using UMKBCoreAPI.Api;
using Xunit;

// The tests share the process environment and the console, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EMCAdapter.Api.Tests
{
    /// <summary>
    /// The real service over the test server, with the environment that ConfigService reads.
    /// </summary>
    public sealed class ServiceFactory : WebApplicationFactory<Program>
    {
        /// <summary>
        /// ConfigurationTests changes single entries in the process environment and calls
        /// SetEnvironment to restore all of them from this table.
        /// </summary>
        public static readonly Dictionary<string, string> Environment = new Dictionary<string, string>
        {
            ["UrlUMKB"] = "http://127.0.0.1:5010",
            ["ServiceNumber"] = "1",
            ["ParentId"] = "0",
            ["KeyApiRecovery"] = "test",
            ["KeyApiResetPassword"] = "test",
            ["KeyApiChangePassword"] = "test",
            ["KeyApiRegistrationAnonymousUser"] = "test",
            ["KeyApiSend"] = "test",
            ["KeyApiConfirmEmail"] = "test",
            ["KeyApiGetConfirmEmail"] = "test",
            ["KeyApiAuthorization"] = "test",
            ["KeyApiGetSemantic"] = "test",
            ["KeyApiGetNameDB"] = "test",
            ["EMC_ADAPTER_APPLICATION_TYPE"] = "EMCAdapter"
        };

        public static void SetEnvironment()
        {
            foreach (var variable in Environment)
                System.Environment.SetEnvironmentVariable(variable.Key, variable.Value);
        }

        public ServiceFactory()
        {
            // This must run before CreateClient, because the host and its ConfigService are built
            // there.
            SetEnvironment();
            Client = CreateClient();
        }

        public HttpClient Client { get; }

        /// <summary>
        /// The billing stand-in that the service's own ConfigService made.
        /// </summary>
        public Billing Billing => Services.GetRequiredService<ConfigService>().UmkbCoreApi.Billing;

        /// <summary>
        /// A key that this test granted on the billing stand-in.
        /// </summary>
        public string GrantedKey()
        {
            var key = Guid.NewGuid().ToString("N");
            // The key is recorded with user id 1, which is enough for the record endpoints to
            // accept it.
            Billing.Grant(key, 1);
            return key;
        }

        public Task<JsonElement> PostAsync(string path, object body)
            => ReadAsync(Client.PostAsJsonAsync(path, body));

        public static async Task<JsonElement> ReadAsync(Task<HttpResponseMessage> sending)
        {
            var response = await sending;
            // The service reports failures in alert.code with status 200, so any other HTTP status
            // means the request never reached that handling and fails the test here.
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement;
        }

        // The test server leaves RemoteIpAddress null, which a real connection always sets.
        protected override void ConfigureWebHost(IWebHostBuilder builder)
            => builder.ConfigureServices(services => services.AddSingleton<Microsoft.AspNetCore.Hosting.IStartupFilter>(new RemoteIpFilter()));

        private sealed class RemoteIpFilter : Microsoft.AspNetCore.Hosting.IStartupFilter
        {
            public Action<IApplicationBuilder> Configure(Action<IApplicationBuilder> next)
                => app =>
                {
                    // The middleware is added before next(app), so it runs ahead of all of the
                    // service's own middleware.
                    app.Use((context, following) =>
                    {
                        context.Connection.RemoteIpAddress = IPAddress.Loopback;
                        return following();
                    });
                    next(app);
                };
        }
    }

    public static class JsonElementExtensions
    {
        /// <summary>
        /// Reads alert.code as a string, such as "200", "400" or "403".
        /// </summary>
        public static string Code(this JsonElement response)
            => response.GetProperty("alert").GetProperty("code").GetString();
    }
}
