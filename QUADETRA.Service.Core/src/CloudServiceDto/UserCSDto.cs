/*
 * String-only user record holding ids for the master, the main user, the auth group and the
 * engine, plus a host name.
 */
namespace LorveZo.Service.Core.CloudServiceDto
{
    public class UserCSDto
    {
        public string master_id { get; set; }
        public string name { get; set; }
        public string id { get; set; }
        public string SERVER_HOSTNAME { get; set; }
        public string auth_group_id { get; set; }
        public string engine_id { get; set; }
        public string main_user_id { get; set; }
    }
}
