/*
 * Npgsql access shared by the DAL classes. Reads go through GetDataSet or GetDataTable with a data
 * adapter. Writes go through Execute, which runs inside InTransaction. No exception reaches the
 * caller: a failed read returns null and a failed write returns the exception's message, so
 * callers must check for those. Each call creates its own connection and disposes it before
 * returning.
 */
using System;
using System.Configuration;
using System.Data;
using Npgsql;

namespace NsCAPDAL
{
    // the database calls that the DAL classes share: the connection string is "CAP" in web.config
    internal class CAPDB
    {
        public static NpgsqlConnection GetConnection()
        {
            return new NpgsqlConnection(ConfigurationManager.ConnectionStrings["CAP"].ConnectionString);
        }

        // runs the queries (one result table each) and returns them, or null on a database error
        public static DataSet GetDataSet(string sql, params NpgsqlParameter[] parameters)
        {
            try
            {
                // The adapter's Fill opens the closed connection itself and closes it again, so no
                // Open call is needed here.
                using (NpgsqlConnection con = GetConnection())
                {
                    NpgsqlCommand cmd = new NpgsqlCommand(sql, con);
                    cmd.Parameters.AddRange(parameters);
                    DataSet ds = new DataSet();
                    new NpgsqlDataAdapter(cmd).Fill(ds);
                    return ds;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static DataTable GetDataTable(string sql, params NpgsqlParameter[] parameters)
        {
            DataSet ds = GetDataSet(sql, parameters);
            // Only the first result table is returned; any further tables from multi-statement SQL
            // are dropped.
            return ds == null ? null : ds.Tables[0];
        }

        // runs the work in one transaction: "" when done, else the error's message
        public static string InTransaction(Action<NpgsqlConnection, NpgsqlTransaction> work)
        {
            try
            {
                using (NpgsqlConnection con = GetConnection())
                {
                    con.Open();
                    using (NpgsqlTransaction tran = con.BeginTransaction())
                    {
                        // If work throws, Commit is skipped and disposing the uncommitted
                        // transaction rolls back everything work did.
                        work(con, tran);
                        tran.Commit();
                    }
                }
                // An empty string is the success signal, so callers compare the result with "".
                return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public static string Execute(string sql, params NpgsqlParameter[] parameters)
        {
            return InTransaction(delegate (NpgsqlConnection con, NpgsqlTransaction tran)
            {
                // Passing tran enlists the command in the open transaction; the affected-row count
                // from ExecuteNonQuery is discarded.
                NpgsqlCommand cmd = new NpgsqlCommand(sql, con, tran);
                cmd.Parameters.AddRange(parameters);
                cmd.ExecuteNonQuery();
            });
        }
    }
}
