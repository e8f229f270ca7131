using System.Data;
using System.Data.SqlClient;
using WindowsApplication1.Properties;
namespace WindowsApplication1
{
    /// <summary>
    /// Holds one connection to Grade_Sys, made from the Grade_SysConnectionString setting, and
    /// hands out commands and data sets on it.
    /// </summary>
    class Mydatabase
    {
        SqlConnection conn = new SqlConnection(Settings.Default.Grade_SysConnectionString);

        /// <summary>
        /// Returns a command with the given text on the opened connection.
        /// </summary>
        public SqlCommand GetProcCommand(string sql)
        {
            if (conn.State != ConnectionState.Open)
                conn.Open();
            return new SqlCommand(sql, conn);
        }

        /// <summary>
        /// Runs the given query and returns its rows as the first table of a DataSet.
        /// </summary>
        public DataSet GetDataSet(string sql)
        {
            DataSet ds = new DataSet();
            new SqlDataAdapter(sql, conn).Fill(ds);
            return ds;
        }

        public void close()
        {
            conn.Close();
        }
    }
}
