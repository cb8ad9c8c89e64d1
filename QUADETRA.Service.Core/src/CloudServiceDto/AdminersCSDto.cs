/*
 * Wraps one user record under the User property; every field, is_root and now_time included, is a
 * string and stays null when not set.
 */
namespace LorveZo.Service.Core.CloudServiceDto
{
    public class AdminersCSDto
    {
        public AdminersUser User { get; set; }
    }
    /// <summary>
    /// User
    /// </summary>
    public class AdminersUser
    {
        public string id { get; set; }
        public string password { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string created { get; set; }
        public string is_root { get; set; }
        public string now_time { get; set; }
        public string staff_id { get; set; }
    }
}
