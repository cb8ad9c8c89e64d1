using QUADETRA.Tests.Common;
using System.IO;
using System.Linq;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Services;
using MySql.Data.MySqlClient;
using QUADETRA.Tests.Tool;
using Xunit;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace QUADETRA.Tests.SqlServiceHelper
{
    [Collection("LocalConfig")]
    public class ServiceOverHttpTests
    {
        [Fact]
        public void DcbService_AsksTheLocalServiceToCheckTheCode()
        {
            using (var server = new LocalHttpServer("{\"result\":true,\"data\":[],\"msg\":\"\"}"))
            {
                UrlPathInfo.Instance.LoadUrl("127.0.0.1", server.Port);

                Assert.True(DcbService.IsDcbFactoryNumberExist("DCB-0042"));
                Assert.Equal("/dcb/DcbSeat/checkedCode", server.LastPath);
                Assert.EndsWith("&code=DCB-0042", server.LastBody);
            }
            using (var server = new LocalHttpServer("{\"result\":false,\"data\":[],\"msg\":\"无效\"}"))
            {
                UrlPathInfo.Instance.LoadUrl("127.0.0.1", server.Port);
                Assert.False(DcbService.IsDcbFactoryNumberExist("DCB-0043"));
            }
        }
    }

    [Collection("LocalConfig")]
    public class ServiceOverMySqlTests
    {
        [Fact]
        public void OrderDebtsService_ListsDistinctDebtorsFilteredByName()
        {
            MySqlHelper.ConnectionString = TestDb.ConnectionString;
            var schema = File.ReadAllText(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "sql", "schema.sql"));
            Assert.NotEqual(-1, MySqlHelper.ExecuteNonQuery(schema));
            MySqlHelper.ExecuteNonQuery("DELETE FROM c_order_debts");
            foreach (var row in new[] { new[] { "张三", "13800000001" }, new[] { "张三", "13800000001" }, new[] { "李四", "13900000002" } })
            {
                MySqlHelper.ExecuteNonQuery("INSERT INTO c_order_debts (name, mobile, price) VALUES (@Name, @Mobile, 10)",
                    new MySqlParameter("@Name", row[0]), new MySqlParameter("@Mobile", row[1]));
            }

            var all = OrderDebtsService.GetExistDebts(null);
            var some = OrderDebtsService.GetExistDebts("三");

            Assert.Equal(2, all.Count);
            Assert.Equal("13800000001", some.Single().Mobile);
        }
    }
}
