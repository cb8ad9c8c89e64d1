/*
 * Binds the single push_action JSON key to an int, which stays 0 when the key is absent.
 */
using Newtonsoft.Json;

namespace ElemeLib.Models
{
    public class GeneralPush
    {
        private int push_action;

        [JsonProperty("push_action")]
        public int Push_action
        {
            get { return push_action; }
            set { push_action = value; }
        }
    }
}
