/*
 * Starts a named-pipe server under a unique name and connects a client that sends the ASCII bytes
 * of "restart" and then disconnects. The test then waits up to ten seconds for the server's
 * MessageReceived handler to deliver the same bytes.
 */
using System;
using System.Text;
using System.Threading;
using PelbeNo.Common.Pipes;
using Xunit;

namespace PelbeNo.Common.Tests
{
    public class PipeTests
    {
        [Fact]
        public void RestartSentByClientReachesServerHandler()
        {
            // The GUID in the name keeps repeated or parallel runs from colliding.
            string pipeName = "\\\\.\\pipe\\TalroDorTest" + Guid.NewGuid().ToString("N");
            byte[] received = null;
            var arrived = new ManualResetEventSlim();
            var server = new PipeServer();
            server.MessageReceived += message => { received = message; arrived.Set(); };
            server.Start(pipeName);

            var client = new PipeClient();
            client.Connect(pipeName);
            client.SendMessage(new ASCIIEncoding().GetBytes("restart"));
            client.Disconnect();

            Assert.True(arrived.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(Encoding.ASCII.GetBytes("restart"), received);
        }
    }
}
