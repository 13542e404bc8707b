/*
 * Each call opens a new ODBC connection from the "attendance" connection string, binds the
 * arguments in order and runs one command. It then disposes the command and the connection.
 * GetDataSet, Execute and Count differ only in what they take from the command.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Odbc;

namespace BusinessAccessLayer
{
    // Runs the business classes' SQL on the database of Web.config; parameters are positional '?'.
    public static class DataAccess
    {
        static T Run<T>(string sql, object[] args, Func<OdbcCommand, T> run)
        {
            using (var con = new OdbcConnection(ConfigurationManager.ConnectionStrings["attendance"].ConnectionString))
            using (var cmd = new OdbcCommand(sql, con))
            {
                foreach (var arg in args)
                    cmd.Parameters.AddWithValue("", arg);
                con.Open();
                return run(cmd);
            }
        }

        public static DataSet GetDataSet(string sql, params object[] args)
        {
            return Run(sql, args, cmd => { var ds = new DataSet(); new OdbcDataAdapter(cmd).Fill(ds); return ds; });
        }

        public static int Execute(string sql, params object[] args)
        {
            return Run(sql, args, cmd => cmd.ExecuteNonQuery());
        }

        public static int Count(string sql, params object[] args)
        {
            // Convert.ToInt32 narrows the scalar, for example a 64-bit count(*), to int; a null
            // scalar gives 0.
            return Convert.ToInt32(Run(sql, args, cmd => cmd.ExecuteScalar()));
        }
    }
}
