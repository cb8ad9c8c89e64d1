/*
 * Lazily creates one shared instance. It parses an incoming JSON string into SystemMessageModel
 * and passes the nested Description object to whatever ISystemMessage is assigned to
 * SystemMessageCommands. With no handler assigned, the string is still parsed and then dropped.
 */
using System;
using LorveZo.Tool.JsonConvertTool;

namespace MiviDor.SystemMessage
{
    public class SystemMessageHandler
    {
        private static readonly Object ObjRoot = new Object();
        private static SystemMessageHandler instance;

        public ISystemMessage SystemMessageCommands { get; set; }
        

        /// <summary>
        /// The private constructor forces all access through Instance.
        /// </summary>
        private SystemMessageHandler() { }

        public static SystemMessageHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    // Double-checked locking: the lock is taken only while instance is still null,
                    // and the second check stops two racing threads from each creating one.
                    lock (ObjRoot)
                    {
                        if (instance == null)
                        {
                            instance = new SystemMessageHandler();
                        }
                    }                   
                }
                return instance;
            }
        }
        public void MessageHandler(String msg)
        {
            var msgModel = SingleJsonConvertHelper.Instance.ConvertToJson<SystemMessageModel>(msg);
            if (SystemMessageCommands != null)
            {
                SystemMessageCommands.ShowPhoneWindow(msgModel.Description);
            }
        }
    }
}
