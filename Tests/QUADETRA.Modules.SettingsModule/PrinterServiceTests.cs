/*
 * Tests PrinterService.GetPrinterList on a c_printer table that this test creates if it is missing
 * and then empties. It inserts two kitchen printers and one label printer. The argument 1 asks for
 * kitchen printers and 2 for label printers, and each row's PrintType and PrinterName are derived
 * from its type column.
 */
using System.Linq;
using QUADETRA.Tests.Common;
using WpfClient.Modules.SettingsModule.Model;
using Xunit;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace QUADETRA.Tests.SettingsModule
{
    [Collection("LocalConfig")]
    public class PrinterServiceTests
    {
        /// <summary>
        /// The kitchen and label printer lists read c_printer apart by is_print_label; network
        /// printers are addressed by IP and driver printers by their driver name.
        /// </summary>
        [Fact]
        public void GetPrinterList_SplitsKitchenAndLabelPrintersAndAddressesEachByItsConnection()
        {
            // MySqlHelper's connection string is static and must point at the test database before
            // the first query.
            MySqlHelper.ConnectionString = TestDb.ConnectionString;
            MySqlHelper.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS c_printer (id INT AUTO_INCREMENT PRIMARY KEY, ip VARCHAR(50), times INT DEFAULT 1, active INT DEFAULT 1, mark VARCHAR(100), server_id INT DEFAULT 0, "
                + "type VARCHAR(20), name VARCHAR(100), brand VARCHAR(50), paper_width VARCHAR(10), paper_height VARCHAR(10), is_print_code TINYINT DEFAULT 0, is_print_label TINYINT DEFAULT 0)");
            MySqlHelper.ExecuteNonQuery("DELETE FROM c_printer");
            // Printer 2 is a driver printer with an empty IP, so only its name can address it.
            // Printer 3 is the only row with is_print_label set to 1.
            MySqlHelper.ExecuteNonQuery("INSERT INTO c_printer (id, ip, type, name, brand, mark, is_print_label) VALUES "
                + "(1, '192.0.2.10', 'network', '热菜', 'xprinter', '', 0), (2, '', 'drive', 'POS-80', 'epson', '吧台', 0), (3, '192.0.2.11', 'network', '标签', 'gprinter', '', 1)");

            var kitchen = new PrinterService().GetPrinterList(1);
            var label = new PrinterService().GetPrinterList(2);

            // Kitchen printers come back in id order. Type 'network' is shown with the IP as its
            // name, and type 'drive' with the driver name.
            Assert.Equal(new[] { 1, 2 }, kitchen.Select(p => p.ID));
            Assert.Equal("网络", kitchen[0].PrintType);
            Assert.Equal("192.0.2.10", kitchen[0].PrinterName);
            Assert.Equal("驱动", kitchen[1].PrintType);
            Assert.Equal("POS-80", kitchen[1].PrinterName);
            Assert.Equal(3, label.Single().ID);
        }
    }
}
