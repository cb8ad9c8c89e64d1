/*
 * Wraps one feature record, holding id, name and alias as strings, under the CFeature key.
 */
namespace LorveZo.Service.Core.CloudServiceDto
{
    public class UserRootFeatureCSDto
    {
        public UserRootFeature CFeature { get; set; }
    }

    public class UserRootFeature
    {
        public string id { get; set; }
        public string name { get; set; }
        public string alias { get; set; }
    }
}
