/*
 * Event payload whose MessageData starts as an empty ExpandoObject, so subscribers can add and
 * read members dynamically.
 */
using System.Dynamic;

namespace LorveZo.Tool.MefTool.EventDefine
{
    public class SnackCheckoutMessageEventArg
    {
        public dynamic MessageData { get; set; }

        public SnackCheckoutMessageEventArg()
        {
            MessageData = new ExpandoObject();
        }
    }
}
