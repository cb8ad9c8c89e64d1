/*
 * Holds one process-wide user name and password. The instance is created eagerly in a static field
 * and reached through Instance, and the private constructor blocks other instances.
 */
namespace WpfClient.Modules.Meituan.Model
{
    class MeituanConfig
    {
        private MeituanConfig() { }

        public static MeituanConfig Instance
        {
            get { return instance; }
        }
        private static readonly MeituanConfig instance = new MeituanConfig();//饿汉式单例

        public string UserName { get; set; }
        public string Password { get; set; }
         
    }
}
