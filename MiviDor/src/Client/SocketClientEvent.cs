/*
 * Declares the callback signatures for a socket client: close, connect, error, prepare-connect,
 * receive and send. Each gets the ClientBase that raised it and returns a HandleResult, and
 * receive and send pass their data as a raw pointer and a byte length.
 */
using System;
using LorveZo.Tool.Config;

namespace MiviDor.Client
{
    public class SocketClientEvent
    {
        public delegate HandleResult OnCloseEventHandler(ClientBase sender);

        public delegate HandleResult OnConnectEventHandler(ClientBase sender);

        public delegate HandleResult OnErrorEventHandler(ClientBase sender, SocketOperation enOperation, int errorCode);

        public delegate HandleResult OnPrepareConnectEventHandler(ClientBase sender, uint socket);

        public delegate HandleResult OnReceiveEventHandler(ClientBase sender, IntPtr pData, int length);

        public delegate HandleResult OnSendEventHandler(ClientBase sender, IntPtr pData, int length);
    }

}
