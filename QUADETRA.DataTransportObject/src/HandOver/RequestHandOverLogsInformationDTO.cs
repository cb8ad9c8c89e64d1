/*
 * Carries only the hand-over record identifier, tagged with the id key.
 */
namespace LorveZo.DataTransportObject.HandOver
{
    public class RequestHandOverLogsInformationDTO
    {
        /// <summary>
        /// 交班记录ID
        /// </summary>
        [SerializerJosn("id", true)]
        public string ID { get; set; }
    }
}
