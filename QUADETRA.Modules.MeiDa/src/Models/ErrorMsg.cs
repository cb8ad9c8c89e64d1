/*
 * Maps an error body of the form {"error": {"code", "error_type", "message"}}: ErrorMsg wraps the
 * nested ErrorMessage, which holds the numeric code, the error type string and the message text.
 */
namespace WpfClient.Modules.MeiDa.Models
{
    using Newtonsoft.Json;

    public class ErrorMsg
    {
        private ErrorMessage _errorMessage;

        [JsonProperty("error")]
        public ErrorMessage ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }        
    }

    public class ErrorMessage
    {
        /// <summary>
        /// Because the field is an int, a body without "code" leaves Code at 0 rather than null.
        /// </summary>
        private int _code;
        private string _errorType;
        private string _message;

        [JsonProperty("code")]
        public int Code
        {
            get { return _code; }
            set { _code = value; }
        }


        [JsonProperty("error_type")]
        public string ErrorType
        {
            get { return _errorType; }
            set { _errorType = value; }
        }


        [JsonProperty("message")]
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
    }
}
