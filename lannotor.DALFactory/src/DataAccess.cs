using System.Reflection;

namespace lannotor.DALFactory
{
    /// <summary>
    ///数据层创建类(抽象工厂模式)
    /// </summary>
    public sealed class DataAccess
    {
        //程序集名称
        private static readonly string AssemblyPath = "lannotor.MySQLDAL";

        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static object CreateObject(string AssemblyPath, string ClassNamespace)
        {
            // Assembly.Load throws if the assembly cannot be found; CreateInstance returns null
            // when the type name is not found, so callers may receive null.
            return Assembly.Load(AssemblyPath).CreateInstance(ClassNamespace);//加载程序集，创建程序集里面的 命名空间.类名
        }

        public static lannotor.IDAL.Iusers Createusers()
        {
            // With the field value this gives "lannotor.MySQLDAL.users".
            string ClassNamespace = AssemblyPath + ".users";
            // A null result passes this cast as null; a type not implementing Iusers throws
            // InvalidCastException.
            return (lannotor.IDAL.Iusers)CreateObject(AssemblyPath, ClassNamespace);
        }
    }
}
