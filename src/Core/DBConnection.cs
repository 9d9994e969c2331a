using System;
using System.Configuration;
using System.Data;
using Mono.Data.Sqlite;

namespace Cylaza.Sysatro.CAS.Core
{
    /// <summary>
    /// Opens the "CAS" connection of Web.config and reads one query into a DataTable. The values
    /// are passed as the parameters @p0, @p1, ... of the query.
    /// </summary>
    internal static class DBConnection
    {
        internal static DataTable GetDataTable(string strSql, params object[] values)
        {
            using (SqliteConnection con = new SqliteConnection(ConfigurationManager.ConnectionStrings["CAS"].ConnectionString))
            using (SqliteCommand cmd = new SqliteCommand(strSql, con))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
                }
                DataTable Dt = new DataTable();
                new SqliteDataAdapter(cmd).Fill(Dt);
                return Dt;
            }
        }
    }
}
