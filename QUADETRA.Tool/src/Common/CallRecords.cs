namespace LorveZo.Tool.Common
{
    public class CallRecords
    {
        public string SeatId { get; set; }

        public string Action { get; set; }

        public string Content { get; set; }

        public string Type { get; set; }

        public string OrderId { get; set; }
    }
}
