/*
 * Wraps a blocking TCP socket so callers can connect, send and receive through the
 * SocketClientEvent callbacks. Connetion replaces any earlier connection and starts a background
 * receive thread bound to that exact socket. Stop clears _socket before closing it, and the
 * receive thread compares _socket with its own socket to decide whether to report an end or stay
 * silent. Data reaches handlers as a pinned pointer plus length.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;

namespace MiviDor.Client
{
    /// <summary>
    /// TCP长连接客户端：连接、发送，后台线程接收，并通过 SocketClientEvent 的回调通知调用者
    /// </summary>
    public class ClientBase
    {
        private Socket _socket;

        public event SocketClientEvent.OnPrepareConnectEventHandler OnPrepareConnect;
        public event SocketClientEvent.OnConnectEventHandler OnConnect;
        public event SocketClientEvent.OnSendEventHandler OnSend;
        public event SocketClientEvent.OnReceiveEventHandler OnReceive;
        public event SocketClientEvent.OnCloseEventHandler OnClose;
        public event SocketClientEvent.OnErrorEventHandler OnError;

        /// <summary>
        /// 心跳检查时间(毫秒)，大于0时开启TCP保活
        /// </summary>
        public uint KeepAliveTime { get; set; }

        /// <summary>
        /// 心跳检查间隔(毫秒)
        /// </summary>
        public uint KeepAliveInterval { get; set; }

        /// <summary>
        /// 最近一次错误信息
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// 当前连接的标识
        /// </summary>
        public IntPtr ConnectionId { get; private set; }

        /// <summary>
        /// 连接服务器
        /// </summary>
        public bool Connetion(string address, ushort port, bool async = true)
        {
            // Dropping the old connection first makes its receive thread see a different _socket
            // and exit without raising OnClose.
            Stop();
            var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                // The handler gets the native handle as a uint and can veto the connection by
                // returning HandleResult.Error.
                if (OnPrepareConnect != null && OnPrepareConnect(this, (uint)socket.Handle.ToInt64()) == HandleResult.Error)
                {
                    socket.Close();
                    return false;
                }
                // Keep-alive is switched on exactly when KeepAliveTime is above zero.
                socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, KeepAliveTime > 0);
                // Blocks until connected or failed. Only SocketException becomes OnError and
                // false; other exceptions reach the caller.
                socket.Connect(address, port);
            }
            catch (SocketException ex)
            {
                socket.Close();
                ErrorMessage = ex.Message;
                if (OnError != null) OnError(this, SocketOperation.Connnect, ex.ErrorCode);
                return false;
            }
            _socket = socket;
            ConnectionId = socket.Handle;
            // OnConnect runs before the receive thread starts, so it finishes before the first
            // OnReceive.
            if (OnConnect != null) OnConnect(this);
            var receiveThread = new Thread(() => ReceiveLoop(socket)) { IsBackground = true };
            receiveThread.Start();
            return true;
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        public bool Send(byte[] bytes, int size)
        {
            // The local copy keeps a concurrent Stop, which nulls the field, from breaking this
            // call midway.
            var socket = _socket;
            if (socket == null) return false;
            try
            {
                socket.Send(bytes, 0, size, SocketFlags.None);
                Callback(OnSend, bytes, size);
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                if (OnError != null) OnError(this, SocketOperation.Send, ex is SocketException ? ((SocketException)ex).ErrorCode : 0);
                return false;
            }
        }

        /// <summary>
        /// 断开连接
        /// </summary>
        public bool Stop()
        {
            var socket = _socket;
            // Cleared before closing, which is how ReceiveLoop recognises a deliberate close.
            // Shutdown errors are ignored because the socket is closed anyway.
            _socket = null;
            if (socket == null) return false;
            try
            {
                if (socket.Connected) socket.Shutdown(SocketShutdown.Both);
            }
            catch (SocketException)
            {
            }
            socket.Close();
            return true;
        }

        private void ReceiveLoop(Socket socket)
        {
            // One buffer is reused for every read, so data handed to OnReceive is overwritten by
            // the next read and must be copied inside the handler.
            var buffer = new byte[4096];
            try
            {
                while (true)
                {
                    int length = socket.Receive(buffer);
                    // Zero bytes means the peer closed gracefully. A failure instead goes through
                    // OnError first, and both paths then close the socket and raise OnClose.
                    if (length <= 0) break;
                    Callback(OnReceive, buffer, length);
                }
            }
            catch (Exception ex)
            {
                // 由 Stop 主动关闭时不再报告错误
                if (_socket != socket) return;
                ErrorMessage = ex.Message;
                if (OnError != null) OnError(this, SocketOperation.Receive, ex is SocketException ? ((SocketException)ex).ErrorCode : 0);
            }
            // If Stop or a new Connetion has replaced the socket, that caller owns the cleanup and
            // no OnClose is raised.
            if (_socket != socket) return;
            _socket = null;
            socket.Close();
            if (OnClose != null) OnClose(this);
        }

        /// <summary>
        /// 以固定的缓冲区地址回调，地址只在回调期间有效
        /// </summary>
        private void Callback(SocketClientEvent.OnReceiveEventHandler handler, byte[] bytes, int length)
        {
            if (handler == null) return;
            // Pinning stops the garbage collector from moving the array while the handler holds
            // its address; the pin is released as soon as the handler returns.
            var handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try
            {
                handler(this, handle.AddrOfPinnedObject(), length);
            }
            finally
            {
                handle.Free();
            }
        }

        private void Callback(SocketClientEvent.OnSendEventHandler handler, byte[] bytes, int length)
        {
            if (handler == null) return;
            // Reuses the pinning path by wrapping the send handler in the receive delegate type,
            // which relies on both delegate types sharing one signature.
            Callback(new SocketClientEvent.OnReceiveEventHandler(handler), bytes, length);
        }
    }
}
