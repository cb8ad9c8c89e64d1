/*
 * Holds a single integer code field and carries no other data.
 */
namespace LorveZo.Service.Core.CloudServiceDto
{
    public class ValidCodeCSDto
    {
        public int code { get; set; }
    }
}
