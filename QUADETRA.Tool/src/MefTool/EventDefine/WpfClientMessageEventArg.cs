/*
 * Named message payload: MessageName is set once in the constructor, MessageData starts as an
 * empty ExpandoObject, and ControlInstance is an optional factory that yields a UserControl when
 * invoked.
 */
using System;
using System.Dynamic;
using System.Windows.Controls;

namespace LorveZo.Tool.MefTool.EventDefine
{
    public class WpfClientMessageEventArg
    {
        public WpfClientMessageEventArg(string messageName)
        {
            MessageName = messageName;
            MessageData = new ExpandoObject();
        }

        public string MessageName { get; private set; }

        public dynamic MessageData { get; set; }

        public Func<UserControl> ControlInstance { get; set; }
    }
}
