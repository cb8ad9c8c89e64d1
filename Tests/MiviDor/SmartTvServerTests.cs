using System;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using MiviDor.Client;
using Xunit;

namespace QUADETRA.Tests.MiviDor
{
    /// <summary>The queue screen's WebSocket server (port 6060), reached on 127.0.0.1.</summary>
    public class SmartTvServerTests
    {
        /// <summary>Sends one text message on a new connection; the reply, or null when the server closes it.</summary>
        private static string Exchange(string message)
        {
            using (var socket = new ClientWebSocket())
            {
                Assert.True(socket.ConnectAsync(new Uri("ws://127.0.0.1:6060"), CancellationToken.None).Wait(5000));
                socket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(message)), WebSocketMessageType.Text, true, CancellationToken.None).Wait(5000);
                var buffer = new byte[1024];
                var received = socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                Assert.True(received.Wait(5000));
                return received.Result.MessageType == WebSocketMessageType.Close ? null : Encoding.UTF8.GetString(buffer, 0, received.Result.Count);
            }
        }

        /// <summary>A message that is not JSON closes its connection only; the server still answers a ping.</summary>
        [Fact]
        public void Start_ClosesOnAMessageThatIsNotJsonAndStillAnswersAPing()
        {
            new SmartTvServer(new EventAggregator()).Start();

            Assert.Null(Exchange("not json"));
            Assert.Equal("{\"data\":\"pong\",\"eventType\":21,\"subType\":0}", Exchange("{\"eventType\":21,\"subType\":0}"));
        }
    }
}
