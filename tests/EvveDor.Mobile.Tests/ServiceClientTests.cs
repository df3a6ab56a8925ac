/*
 * Tests the web service client against a local HTTP listener that plays the API server, so each
 * test sees exactly the request the client sent. The constructor points the client at the listener
 * through an environment variable, and Dispose clears that variable. In each test, Answer is
 * started before the client call, because the client blocks until it gets a reply. The test then
 * awaits the captured request and compares its method, path, query, body and Authorization header
 * with what the client was asked to send.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using EvveDor.Mobile.WebServices;
using Xunit;

namespace EvveDor.Mobile.Tests
{
    /// <summary>
    /// ServiceClient against a loopback listener that stands for the API server.
    /// </summary>
    [Collection("App")]
    public class ServiceClientTests : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly string serverAddress;

        public ServiceClientTests()
        {
            // Binding to port 0 lets the OS pick a free port, and stopping the socket right away
            // frees that port for the HttpListener.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            var port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();

            serverAddress = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(serverAddress);
            listener.Start();
            // The client reads the server address from this variable, so every request goes to the
            // listener instead of a real host.
            Environment.SetEnvironmentVariable(ServiceClient.ServerAddressVariable, serverAddress);
            // With this environment selected, the first test expects the request path to start
            // with /v2/.
            MyEnvironment.Environment = MyEnvironment.LiveURLV2;
        }

        public void Dispose()
        {
            // The variable is process-wide, so it is cleared here to keep later tests in the "App"
            // collection from reaching a closed listener.
            Environment.SetEnvironmentVariable(ServiceClient.ServerAddressVariable, null);
            listener.Close();
        }

        /// <summary>
        /// Serves exactly one request on a worker thread. GetContext blocks until the client
        /// connects, so this must be started before the synchronous client call. The request body
        /// is read in full before the reply is written, and the returned tuple lets the test check
        /// what arrived.
        /// </summary>
        Task<(HttpListenerRequest Request, string Body)> Answer(int status, string json)
        {
            return Task.Run(() =>
            {
                var context = listener.GetContext();
                var body = new StreamReader(context.Request.InputStream).ReadToEnd();
                var bytes = Encoding.UTF8.GetBytes(json);
                context.Response.StatusCode = status;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                // Closing the response sends it, which unblocks the waiting client.
                context.Response.Close();
                return (context.Request, body);
            });
        }

        [Fact]
        public async Task SignedPostGoesToTheEnvironmentPathOnTheServerAddress()
        {
            var answer = Answer(200, "{\"api_id\":\"id-1\",\"api_key\":\"key-1\"}");
            var client = new ServiceClient { APIID = "my-id", APIKey = "my-key" };

            var token = client.MakeRequest<Models.Token>("auth", new { username = "ann" }, true, "POST", "eBinder App");
            var (request, body) = await answer;

            Assert.Equal("id-1", token.api_id);
            Assert.Equal("POST", request.HttpMethod);
            Assert.Equal("/v2/auth", request.Url.AbsolutePath);
            Assert.Equal("{\"username\":\"ann\"}", body);
            // Only the scheme and the key id are fixed. The signature depends on the request and
            // is not checked.
            Assert.StartsWith("MSDS-HMAC-SHA256 key=\"my-id\", signature=\"", request.Headers["Authorization"]);
        }

        [Fact]
        public async Task GetSendsParametersInTheQueryAndErrorsThrowTheWebException()
        {
            var answer = Answer(401, "");
            var client = new ServiceClient { APIID = "my-id", APIKey = "my-key" };

            // The 401 reply makes the client throw WebException with the response attached. For a
            // GET, the anonymous object's properties become the query string.
            var error = Assert.Throws<WebException>(() => client.MakeRequest<Models.User>("users/me", new { page = 2 }, true, "GET"));
            var (request, _) = await answer;

            Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)error.Response).StatusCode);
            Assert.Equal("?page=2", request.Url.Query);
        }
    }
}
