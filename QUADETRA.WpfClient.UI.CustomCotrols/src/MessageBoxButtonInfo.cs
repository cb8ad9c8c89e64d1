/*
 * Holds the caption, result and click action for one message box button; the values are fixed at
 * construction and exposed read-only.
 */
using System;
using System.Windows;

// ReSharper disable once CheckNamespace
namespace LorveZo.WpfClient.UI.CustomCotrols
{
    public class MessageBoxButtonInfo
    {
        private string _contentText = "";
        public string ContentText
        {
            get { return _contentText; }
        }

        private MessageBoxResult _result = MessageBoxResult.OK;
        public MessageBoxResult Result
        {
            get { return _result; }
        }

        private Action<object> _action = null;
        public Action<object> Action
        {
            get { return _action; }
        }

        public MessageBoxButtonInfo(string contentText, MessageBoxResult result, Action<object> action)
        {
            _contentText = contentText;
            _result = result;
            // A null action is replaced by a no-op, so Action can be invoked without a null check.
            if (action != null)
            {
                _action = action;
            }
            else
            {
                _action = new Action<object>((object o) => { });
            }
        }
    }
}
