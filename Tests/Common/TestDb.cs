using System;
using MySql.Data.MySqlClient;

namespace QUADETRA.Tests.Common
{
    /// <summary>The MariaDB that .ci/run starts; QUADETRA_TEST_MYSQL overrides the connection string.</summary>
    public static class TestDb
    {
        public static string ConnectionString
        {
            get
            {
                return Environment.GetEnvironmentVariable("QUADETRA_TEST_MYSQL")
                    ?? "server=127.0.0.1;port=3306;user id=quadetra;password=quadetra;database=quadetra_test";
            }
        }

        /// <summary>Runs one statement on the test database and returns its first value.</summary>
        public static object Scalar(string sql)
        {
            using (var connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                return new MySqlCommand(sql, connection).ExecuteScalar();
            }
        }
    }
}
