using System.Configuration;
using System.Data;
using Npgsql;

namespace MVPClassLib.DataAccess
{
    /// <summary>
    /// Runs SQL against the database that two appSettings keys name: the server's part of the
    /// connection string and the credential's part. The values are passed as @p0, @p1, ...
    /// </summary>
    public class DataAccess
    {
        private readonly string connectionString;

        public DataAccess(string serverKey, string credentialKey)
        {
            connectionString = ConfigurationManager.AppSettings[serverKey] + ";" + ConfigurationManager.AppSettings[credentialKey];
        }

        public DataSet GetDataSet(string sql, params object[] values)
        {
            DataSet ds = new DataSet();
            using (NpgsqlConnection cn = new NpgsqlConnection(connectionString))
            using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(Command(cn, sql, values)))
            {
                adapter.Fill(ds);
            }
            return ds;
        }

        public int ExecuteNonQuery(string sql, params object[] values)
        {
            using (NpgsqlConnection cn = new NpgsqlConnection(connectionString))
            {
                cn.Open();
                return Command(cn, sql, values).ExecuteNonQuery();
            }
        }

        private static NpgsqlCommand Command(NpgsqlConnection cn, string sql, object[] values)
        {
            NpgsqlCommand cm = new NpgsqlCommand(sql, cn);
            for (int i = 0; i < values.Length; i++)
            {
                cm.Parameters.AddWithValue("p" + i, values[i]);
            }
            return cm;
        }
    }
}
