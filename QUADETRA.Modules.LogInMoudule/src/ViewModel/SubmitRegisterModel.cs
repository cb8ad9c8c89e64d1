/*
 * Describes the registration submission payload: PostRegisterModel pairs a sign string with a
 * nested SubmitRegisterModel under the key "post_data". The lowercase property names match the key
 * names in their attributes.
 */
using LorveZo.DataTransportObject;

namespace LorveZo.WpfClient.Moudlues.LogInMoudule.ViewModel
{
    public class PostRegisterModel
    {
       [SerializerJosnAttribute("sign")]
       public string sign { get; set; }

       [SerializerJosnAttribute("post_data")]
        public SubmitRegisterModel post_data { get; set; }
    }
    /// <summary>
    /// Carries the store and contact fields, including region ids under the same key names used by
    /// SubbranchModel.
    /// </summary>
    public class SubmitRegisterModel
    {
        [SerializerJosnAttribute("email")]
        public string email { get; set; }
        [SerializerJosnAttribute("leader")]
      public string leader { get; set; }
        [SerializerJosnAttribute("name")]
        public string name { get; set; }
        [SerializerJosnAttribute("mobile")]
       public string mobile { get; set; }
        [SerializerJosnAttribute("user_id")]
        public string user_id { get; set; }
         [SerializerJosnAttribute("province_id")]
      public string province_id { get; set; }
        [SerializerJosnAttribute("city_id")]
      public string city_id { get; set; }
        [SerializerJosnAttribute("distric_id")]
        public string distric_id { get; set; }
        [SerializerJosnAttribute("from")]
        public string from { get; set; }
    }

   /// <summary>
   /// Declares no members.
   /// </summary>
   public class PostResult
    {   }
}
