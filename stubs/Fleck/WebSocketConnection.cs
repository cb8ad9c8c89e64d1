// Stand-in for the Fleck WebSocket server library: one client connection. It answers the opening
// handshake (RFC 6455), then reads frames on its own thread: text messages (also fragmented) go to
// OnMessage, pings are answered, a close frame, a broken link or a handler's exception ends it with OnClose.
using System;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Fleck
{
    /// <summary>A client of the WebSocket server.</summary>
    public interface IWebSocketConnection
    {
        Action OnOpen { get; set; }

        Action OnClose { get; set; }

        Action<string> OnMessage { get; set; }

        Task Send(string message);

        void Close();
    }

    internal class WebSocketConnection : IWebSocketConnection
    {
        private const string AcceptGuid = "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";
        private const int MaxMessageLength = 16 * 1024 * 1024;
        private readonly TcpClient client;
        private readonly NetworkStream stream;
        private readonly object writeLock = new object();
        private int closed;
        private bool open;

        public WebSocketConnection(TcpClient client)
        {
            this.client = client;
            stream = client.GetStream();
            OnOpen = () => { };
            OnClose = () => { };
            OnMessage = message => { };
        }

        public Action OnOpen { get; set; }

        public Action OnClose { get; set; }

        public Action<string> OnMessage { get; set; }

        public void StartReceiving()
        {
            Thread thread = new Thread(Receive) { IsBackground = true, Name = "Fleck connection" };
            thread.Start();
        }

        /// <summary>Sends a text message; after the connection closed nothing is sent.</summary>
        public Task Send(string message)
        {
            if (!open || closed != 0)
            {
                FleckLog.Write(LogLevel.Warn, "Data sent while the connection is not open.");
                return Task.FromResult(0);
            }
            // The frame is written synchronously on the caller's thread, so Send blocks until the
            // bytes are on the socket and then returns a finished task, whereas Fleck writes
            // asynchronously and completes the task later.
            try
            {
                WriteFrame(0x1, Encoding.UTF8.GetBytes(message ?? string.Empty));
                return Task.FromResult(0);
            }
            catch (Exception ex)
            {
                Finish();
                TaskCompletionSource<int> failed = new TaskCompletionSource<int>();
                failed.SetException(ex);
                return failed.Task;
            }
        }

        public void Close()
        {
            if (open && closed == 0)
            {
                try
                {
                    WriteFrame(0x8, new byte[] { 0x03, 0xE8 });
                }
                catch (IOException)
                {
                }
            }
            Finish();
        }

        private void Receive()
        {
            try
            {
                if (!Handshake())
                {
                    Finish();
                    return;
                }
                open = true;
                OnOpen();
                MemoryStream fragments = null;
                int messageOpcode = 0;
                while (closed == 0)
                {
                    byte[] head = ReadExactly(2);
                    bool fin = (head[0] & 0x80) != 0;
                    int opcode = head[0] & 0x0F;
                    bool masked = (head[1] & 0x80) != 0;
                    long length = head[1] & 0x7F;
                    if (length == 126)
                    {
                        byte[] ext = ReadExactly(2);
                        length = (ext[0] << 8) | ext[1];
                    }
                    else if (length == 127)
                    {
                        byte[] ext = ReadExactly(8);
                        length = 0;
                        for (int i = 0; i < 8; i++)
                        {
                            length = (length << 8) | ext[i];
                        }
                    }
                    if (!masked || length < 0 || length > MaxMessageLength)
                    {
                        // Client frames must be masked (RFC 6455 5.1); an oversized frame is refused too.
                        Close();
                        return;
                    }
                    byte[] mask = ReadExactly(4);
                    byte[] payload = ReadExactly((int)length);
                    for (int i = 0; i < payload.Length; i++)
                    {
                        payload[i] ^= mask[i % 4];
                    }
                    // Reserved header bits are never checked, and opcodes not listed below are
                    // skipped silently, whereas Fleck closes the connection with a protocol error
                    // for either.
                    switch (opcode)
                    {
                        case 0x0:
                        case 0x1:
                        case 0x2:
                            if (opcode != 0x0)
                            {
                                fragments = new MemoryStream();
                                messageOpcode = opcode;
                            }
                            if (fragments == null || fragments.Length + payload.Length > MaxMessageLength)
                            {
                                Close();
                                return;
                            }
                            fragments.Write(payload, 0, payload.Length);
                            if (fin)
                            {
                                byte[] whole = fragments.ToArray();
                                fragments = null;
                                // Text messages go to OnMessage; binary ones have no handler here.
                                if (messageOpcode == 0x1)
                                {
                                    // Invalid UTF-8 is decoded here with replacement characters,
                                    // whereas Fleck rejects such a text message and closes the
                                    // connection.
                                    OnMessage(Encoding.UTF8.GetString(whole));
                                }
                            }
                            break;
                        case 0x8:
                            Close();
                            return;
                        case 0x9:
                            WriteFrame(0xA, payload);
                            break;
                    }
                }
            }
            catch (IOException)
            {
                Finish();
            }
            catch (ObjectDisposedException)
            {
                Finish();
            }
            catch (SocketException)
            {
                Finish();
            }
            catch (Exception ex)
            {
                FleckLog.Write(LogLevel.Error, "A handler failed; the connection is closed.", ex);
                Close();
            }
        }

        /// <summary>Reads the HTTP upgrade request and answers it; false when it is not one.</summary>
        private bool Handshake()
        {
            StringBuilder request = new StringBuilder();
            while (!request.ToString().EndsWith("\r\n\r\n", StringComparison.Ordinal))
            {
                int b = stream.ReadByte();
                if (b < 0 || request.Length > 8192)
                {
                    return false;
                }
                request.Append((char)b);
            }
            string key = null;
            foreach (string line in request.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                int colon = line.IndexOf(':');
                if (colon > 0 && line.Substring(0, colon).Trim().Equals("Sec-WebSocket-Key", StringComparison.OrdinalIgnoreCase))
                {
                    key = line.Substring(colon + 1).Trim();
                }
            }
            if (key == null)
            {
                byte[] refusal = Encoding.ASCII.GetBytes("HTTP/1.1 400 Bad Request\r\nConnection: close\r\n\r\n");
                stream.Write(refusal, 0, refusal.Length);
                return false;
            }
            string accept;
            using (SHA1 sha1 = SHA1.Create())
            {
                accept = Convert.ToBase64String(sha1.ComputeHash(Encoding.ASCII.GetBytes(key + AcceptGuid)));
            }
            byte[] response = Encoding.ASCII.GetBytes(
                "HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
            lock (writeLock)
            {
                stream.Write(response, 0, response.Length);
            }
            return true;
        }

        private byte[] ReadExactly(int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    throw new IOException("The client closed the connection.");
                }
                read += n;
            }
            return buffer;
        }

        private void WriteFrame(int opcode, byte[] payload)
        {
            MemoryStream frame = new MemoryStream();
            frame.WriteByte((byte)(0x80 | opcode));
            if (payload.Length < 126)
            {
                frame.WriteByte((byte)payload.Length);
            }
            else if (payload.Length <= ushort.MaxValue)
            {
                frame.WriteByte(126);
                frame.WriteByte((byte)(payload.Length >> 8));
                frame.WriteByte((byte)payload.Length);
            }
            else
            {
                frame.WriteByte(127);
                long length = payload.Length;
                for (int shift = 56; shift >= 0; shift -= 8)
                {
                    frame.WriteByte((byte)(length >> shift));
                }
            }
            frame.Write(payload, 0, payload.Length);
            byte[] bytes = frame.ToArray();
            lock (writeLock)
            {
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        private void Finish()
        {
            if (Interlocked.Exchange(ref closed, 1) != 0)
            {
                return;
            }
            client.Close();
            if (open)
            {
                OnClose();
            }
        }
    }
}
