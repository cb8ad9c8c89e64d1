/*
 * Carries one message-send record. Each property is tagged with SerializerJosn and the snake_case
 * key it maps to, such as is_suc and soft_type.
 */
namespace LorveZo.DataTransportObject.Hall.PassDish
{
    public class KitchenOutSendMsgDto
    {
        [SerializerJosn("id", true)]
        public int Id { get; set; }
        [SerializerJosn("created", true)]
        public int Created { get; set; }
        [SerializerJosn("ip", true)]
        public string Ip { get; set; }
        [SerializerJosn("port", true)]
        public string Port { get; set; }
        [SerializerJosn("msgs", true)]
        public string Msgs { get; set; }
        [SerializerJosn("error_info", true)]
        public string ErrorInfo { get; set; }
        [SerializerJosn("device_sid", true)]
        public string DeviceSid { get; set; }
        /// <summary>
        /// IsSuc is an int rather than a bool, so the value is kept exactly as sent.
        /// </summary>
        [SerializerJosn("is_suc", true)]
        public int IsSuc { get; set; }
        [SerializerJosn("soft_type", true)]
        public int SoftType { get; set; }
    }
}
