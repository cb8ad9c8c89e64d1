/*
 * Runs a WebSocket server on port 6060 that keeps each open connection in a list and answers
 * incoming JSON messages by broadcasting JSON replies to every connection. The constructor
 * serializes three fixed EchoData replies once, and Start must be called afterwards to begin
 * listening and to subscribe to QueueChangedEvent. Incoming text is parsed as AndroidMsg, and its
 * EventType picks the reply. A queue request reads the queue items and wraps them in an EchoData
 * that echoes the request's type and subtype, while a queue change pushes the prebuilt notify
 * message to all clients.
 */
#region using

using Fleck;
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using LorveZo.Tool;
using LorveZo.Tool.Config;
using LorveZo.Tool.MefTool;

#endregion

namespace MiviDor.Client
{
    public class SmartTvServer
    {
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Cached serialized replies, filled in the constructor and reused by every send in Start.
        /// </summary>
        private string _loginEchoInfo = "";

        private string _pongMsg = "";

        private string _sendNotifyMsg = "";

        public SmartTvServer(IEventAggregator eventAggregator)
        {
            // The fields start empty, so each of these blocks runs once per instance.
            if (string.IsNullOrEmpty(_loginEchoInfo))
            {
                EchoData echoData = new EchoData();
                echoData.EventType = 1;
                echoData.SubType = 0;
                MainData mainData = new MainData();
                mainData.Name = SystemValue.MerchantName;
                mainData.Tel = "10000000000";
                // The inner object is serialized to a string and stored in Data, so the login
                // reply carries JSON nested as a string and receivers must parse the data field a
                // second time.
                echoData.Data = JsonConvert.SerializeObject(mainData);
                _loginEchoInfo = JsonConvert.SerializeObject(echoData);
            }
            if (string.IsNullOrEmpty(_pongMsg))
            {
                EchoData pongData = new EchoData();
                pongData.EventType = 21;
                pongData.SubType = 0;
                pongData.Data = "pong";
                // Serializes to {"data":"pong","eventType":21,"subType":0} using the JsonProperty
                // names.
                _pongMsg = JsonConvert.SerializeObject(pongData);
            }
            if (string.IsNullOrEmpty(_sendNotifyMsg))
            {
                EchoData notifyData = new EchoData();
                notifyData.EventType = 17;
                notifyData.SubType = 0;
                notifyData.Data = "Queue update.";
                _sendNotifyMsg = JsonConvert.SerializeObject(notifyData);
            }
            _eventAggregator = eventAggregator;
        }

        public void Start()
        {
            FleckLog.Level = LogLevel.Debug;
            // The list is local but captured by the open, close and message handlers and by the
            // subscription below, so all of them share it.
            var allSockets = new List<IWebSocketConnection>();
            var server = new WebSocketServer("ws://0.0.0.0:6060");


            // Fleck calls this once per new connection to attach that connection's handlers.
            server.Start(socket =>
            {
                socket.OnOpen = () =>
                {
                    Console.WriteLine("Open!");
                    allSockets.Add(socket);
                };
                socket.OnClose = () =>
                {
                    Console.WriteLine("Close!");
                    allSockets.Remove(socket);
                };
                socket.OnMessage = message =>
                {
                    // Text that deserializes to null is ignored, and an EventType with no matching
                    // case, including a missing one that defaults to 0, gets no reply.
                    var androidMsg = JsonConvert.DeserializeObject<AndroidMsg>(message);
                    if (androidMsg != null)
                    {
                        switch (androidMsg.EventType)
                        {
                            case 1:
                                try
                                {
                                    if (!string.IsNullOrEmpty(_loginEchoInfo))
                                    {
                                        // Replies go to every open socket, not only the sender.
                                        // ToList sends over a copy, so the list being enumerated
                                        // is not the one that OnOpen and OnClose change.
                                        allSockets.ToList()
                                            .ForEach(s => s.Send(_loginEchoInfo));
                                    }
                                }
                                catch (Exception exception)
                                {
                                    // Only this case catches send errors.
                                    SystemValue.RecordAlertInfoLog(exception.StackTrace, exception.Message, false);
                                }
                                break;
                            case 21:
                                if (!string.IsNullOrEmpty(_pongMsg))
                                {
                                    allSockets.ToList()
                                        .ForEach(s => s.Send(_pongMsg));
                                }
                                break;
                            case 16:
                                var queueItems = LorveZo.SqlServiceHelper.Services.QueueService.GetQueueItems();
                                if(queueItems!=null)
                                {
                                    var queueItemsStr = JsonConvert.SerializeObject(queueItems);
                                    EchoData echoData = new EchoData();
                                    // The reply echoes the request's EventType and SubType, so a
                                    // request of 16 with SubType 2 gets eventType 16 and subType 2
                                    // back, with the serialized queue list in data.
                                    echoData.EventType = androidMsg.EventType;
                                    echoData.SubType = androidMsg.SubType;
                                    echoData.Data = queueItemsStr;
                                    var queueItemsFinalStr = JsonConvert.SerializeObject(echoData);
                                    allSockets.ToList()
                                        .ForEach(s => s.Send(queueItemsFinalStr));
                                }
                                break;
                        }
                    }
                };
            });

            _eventAggregator.GetEvent<QueueChangedEvent>()
                .Subscribe(model =>
                {
                    // Clients receive only the short notify text here and can fetch the items with
                    // a type 16 request.
                    if(!string.IsNullOrEmpty(_sendNotifyMsg))
                    {
                        allSockets.ToList()
                            .ForEach(s => s.Send(_sendNotifyMsg));
                    }
                    else
                    {
                        // This path sends the raw serialized list without an EchoData wrapper.
                        var queueItems = LorveZo.SqlServiceHelper.Services.QueueService.GetQueueItems();
                        if(queueItems!=null)
                        {
                            var queueItemsStr = JsonConvert.SerializeObject(queueItems);
                            allSockets.ToList()
                                .ForEach(s => s.Send(queueItemsStr));
                        }
                    }
                });
        }
    }

    public class MainData
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("tel")]
        public string Tel { get; set; }
    }

    /// <summary>
    /// Outgoing envelope, with Data holding either plain text or a serialized JSON string.
    /// </summary>
    public class EchoData
    {
        [JsonProperty("data")]
        public string Data { get; set; }

        [JsonProperty("eventType")]
        public int EventType { get; set; }

        [JsonProperty("subType")]
        public int SubType { get; set; }
    }

    /// <summary>
    /// Only the type fields of an incoming message are read, and any other JSON properties are
    /// ignored.
    /// </summary>
    public class AndroidMsg
    {
        [JsonProperty("eventType")]
        public int EventType { get; set; }

        [JsonProperty("subType")]
        public int SubType { get; set; }
    }
}
