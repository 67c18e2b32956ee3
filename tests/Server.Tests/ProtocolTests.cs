/*
 * Runs the real server in memory through WebApplicationFactory and checks what ProtocolProcessor
 * replies to each kind of request. Every case posts to the root path with the protocol number in a
 * cmd header. Every reply must arrive as HTTP 200, so failures show only as a status and message
 * in the JSON body. Two tests register FakeService instances under protocol numbers 8 and 9, which
 * no other test posts to. Capturing the log swaps the process-wide Console.Out, which is why the
 * assembly turns off parallel runs.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Testing;
using Newtonsoft.Json.Linq;
using Server.System;
using Xunit;

// Tests that capture Console.Out must not run beside each other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Server.Tests
{
    /// <summary>
    /// Requests go through the program's own start: Program.cs, ProtocolProcessor.init and Process.
    /// </summary>
    public class ProtocolTests : IClassFixture<WebApplicationFactory<Program>>
    {
        private readonly HttpClient client;

        public ProtocolTests(WebApplicationFactory<Program> factory)
        {
            client = factory.CreateClient();
        }

        /// <summary>
        /// Leaves out the cmd header when cmd is null, so the missing-header case can be sent.
        /// </summary>
        private async Task<string> Post(string cmd, string body)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, "/") { Content = new StringContent(body) };
            if (cmd != null)
                request.Headers.Add("cmd", cmd);
            var response = await client.SendAsync(request);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return await response.Content.ReadAsStringAsync();
        }

        [Fact]
        public async Task DispatchReachesTheFirstRegisteredServiceAndLogsTheRequest()
        {
            var log = new StringWriter();
            var console = Console.Out;
            // Redirects output so the request log can be read, and the finally block restores it
            // even when the assertion fails.
            Console.SetOut(log);
            try
            {
                Assert.Equal("", await Post("0", "{\"cmd\":0}"));
            }
            finally
            {
                Console.SetOut(console);
            }
            // The logged line is the protocolProcessorTest: prefix followed by the raw request
            // body.
            Assert.Contains("protocolProcessorTest:{\"cmd\":0}", log.ToString());
        }

        [Fact]
        public async Task EmptyBodyIsAccepted()
        {
            Assert.Equal("", await Post("0", ""));
        }

        [Fact]
        public async Task UnregisteredProtocolGives404()
        {
            // Protocol 7 has no service, so the reply is a JSON error with status 404 rather than
            // an HTTP 404.
            Assert.Equal("{\"message\":\"service未注册\",\"status\":404}", await Post("7", "{}"));
        }

        [Theory]
        [InlineData(null, "{}")]
        [InlineData("0", "not json")]
        public async Task MissingHeaderOrBadBodyGives500WithTheMessage(string cmd, string body)
        {
            var reply = JObject.Parse(await Post(cmd, body));
            Assert.Equal(500, (int)reply["status"]);
            Assert.False(string.IsNullOrEmpty((string)reply["message"]));
        }

        [Fact]
        public async Task RuntimeExceptionKeepsItsOwnStatus()
        {
            // The thrown status reaches the reply unchanged, and the test expects Error.crypto to
            // serialize as 800.
            ProtocolProcessor.addProtocol(new FakeService((Protocol)8, json => throw new RuntimeException { status = Error.crypto }));
            Assert.Equal(800, (int)JObject.Parse(await Post("8", "{}"))["status"]);
        }

        [Fact]
        public async Task IncompleteRequestGivesNodataWithoutProcessing()
        {
            // Because IsReceivedAllField is false, the reply is status 900 with a null message,
            // and the processed string from Process never appears.
            ProtocolProcessor.addProtocol(new FakeService((Protocol)9, json => new IncompleteReq()));
            Assert.Equal("{\"message\":null,\"status\":900}", await Post("9", "{}"));
        }

        /// <summary>
        /// Hands each parse to the supplied function, so a test chooses what Requst returns or
        /// throws.
        /// </summary>
        private class FakeService : AbstractService
        {
            private readonly Protocol value;
            private readonly Func<string, Req> requst;

            public FakeService(Protocol value, Func<string, Req> requst)
            {
                this.value = value;
                this.requst = requst;
            }

            public override Protocol ProtocolValue()
            {
                return value;
            }

            public override string Process()
            {
                return "processed";
            }

            public override Req Requst(string json)
            {
                return requst(json);
            }
        }

        private class IncompleteReq : Req
        {
            public override bool IsReceivedAllField()
            {
                return false;
            }
        }
    }
}
