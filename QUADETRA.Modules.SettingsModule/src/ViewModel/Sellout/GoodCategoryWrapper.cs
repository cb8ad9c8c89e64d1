/*
 * Maps JSON for a goods category: the wrapper holds one category under CGoodsCategory, and the
 * info class maps id, name and Category_sort, all as strings.
 */
using System.Runtime.Serialization;

namespace WpfClient.Modules.SettingsModule.ViewModel.Sellout
{
    [DataContract]
    public class GoodCategoryWrapper
    {
        [DataMember(Name = "CGoodsCategory")]
        public GoodCategoryInfo GoodCategory { set; get; }
    }

    [DataContract]
    public class GoodCategoryInfo
    {
        [DataMember(Name = "id")]
        public string Id { set; get; }

        [DataMember(Name = "name")]
        public string Name { set; get; }

        [DataMember(Name = "Category_sort")]
        public string CategorySort { set; get; }
    }
}
