using LorveZo.Service.Core.Dto;
using LorveZo.WpfClient.Business;
using QUADETRA.Tests.Common;
using Xunit;

namespace QUADETRA.Tests.ServiceBusiness
{
    /// <summary>
    /// A client pay call through the EF6 service layer on MariaDB: PayLogic -> PayServiceLogic ->
    /// PaymentAliwxRechargeService -> BaseRepository -> BaseDbContext on defaultConnectDB, whose provider
    /// MySql.Data.MySqlClient the test assembly's config registers as 027's App.config does. The insert reads back
    /// the id the server generated; the status update finds the row by its code and writes it by that id. A member
    /// recharge's status update (c_payment_record) finds its row by platform and id.
    /// </summary>
    public class PaymentRecordEfTests
    {
        [Fact]
        public void ExceptionPayRecordIsInsertedAndItsScanStatusSetByCode()
        {
            TestDb.Scalar("DROP TABLE IF EXISTS c_payment_aliwx_recharge");
            TestDb.Scalar("CREATE TABLE c_payment_aliwx_recharge (id INT AUTO_INCREMENT PRIMARY KEY, member_id INT NOT NULL, member_sid VARCHAR(50)," +
                " exception_time VARCHAR(50), recharge_amount DECIMAL(18,2) NOT NULL, cashier_id INT NOT NULL, vcode VARCHAR(50)," +
                " charge_ok INT NOT NULL, is_replace_charge INT NOT NULL, replace_type VARCHAR(20), replace_time VARCHAR(50), platform_id INT NOT NULL)");
            TestDb.Scalar("INSERT INTO c_payment_aliwx_recharge (member_id, recharge_amount, cashier_id, vcode, charge_ok, is_replace_charge, platform_id)" +
                " VALUES (1, 5, 1, 'V099', 0, 0, 0)");
            var pay = new PayLogic();

            Assert.True(pay.InsertExceptionPayRecord(new PaymentAliwxRechargeDto
            {
                Member_id = 7, Member_sid = "会员7", Recharge_amount = 88.5m, Cashier_id = 3, Vcode = "V100", Replace_type = "wxpay"
            }));
            Assert.True(pay.UpdatePaymentScanRecordStatus("V100", 1));

            Assert.Equal("2|7|会员7|88.50|1|wxpay", TestDb.Scalar("SELECT CONCAT_WS('|', id, member_id, member_sid, recharge_amount, charge_ok, replace_type)" +
                " FROM c_payment_aliwx_recharge WHERE vcode = 'V100'"));
            Assert.Equal(0, TestDb.Scalar("SELECT charge_ok FROM c_payment_aliwx_recharge WHERE vcode = 'V099'"));
        }

        [Fact]
        public void RechargeStatusUpdateLeavesAnotherPlatformsRecordWithTheSameIdAlone()
        {
            TestDb.Scalar("DROP TABLE IF EXISTS c_payment_record");
            TestDb.Scalar("CREATE TABLE c_payment_record (id INT AUTO_INCREMENT PRIMARY KEY, cashier_id INT NOT NULL, device_sid VARCHAR(50)," +
                " platform VARCHAR(50), platform_id INT NOT NULL, vcode VARCHAR(50), status VARCHAR(20), total_fee VARCHAR(20), created INT NOT NULL," +
                " updated INT NOT NULL, request VARCHAR(200), response VARCHAR(200), payment VARCHAR(20), query_times INT NOT NULL, action INT NOT NULL)");
            TestDb.Scalar("INSERT INTO c_payment_record (cashier_id, platform, platform_id, vcode, status, created, updated, query_times, action) VALUES" +
                " (1, 'client_member_pay', 5, 'P1', 'waiting', 0, 0, 0, 0), (1, 'client_scan_recharge', 5, 'P2', 'waiting', 0, 0, 0, 0)");

            try
            {
                Assert.True(new PayLogic().UpdatePaymentRecordStatus(5, "success"));

                Assert.Equal("waiting|success", TestDb.Scalar("SELECT GROUP_CONCAT(status ORDER BY id SEPARATOR '|') FROM c_payment_record"));
            }
            finally
            {
                // 041's tests create c_payment_record with fewer columns when it is missing.
                TestDb.Scalar("DROP TABLE c_payment_record");
            }
        }
    }
}
