/*
 * String-only member record; account_amount stays text, so any arithmetic needs explicit parsing
 * first.
 */
namespace LorveZo.Service.Core.CloudServiceDto
{
    public class CMember
    {
        public string id { get; set; }
        public string sid { get; set; }
        public string name { get; set; }
        public string mobile { get; set; }
        public string account_amount { get; set; }
    }
}
