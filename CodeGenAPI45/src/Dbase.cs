using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;

namespace CodeGenAPI45
{
    /// <summary>
    /// Reads from the SQL Server database the code is generated from. With an output folder, a
    /// query that fails during a run is written to ErrorLog.txt in that folder.
    /// </summary>
    public class Dbase
    {
        private const string _sqlGetProductVersion = "SELECT SERVERPROPERTY('ProductVersion')";

        private const string _sqlGetReferencedTables =
            "SELECT rc.CONSTRAINT_NAME, fk.TABLE_SCHEMA, fk.TABLE_NAME, fk.COLUMN_NAME, pk.TABLE_SCHEMA, pk.TABLE_NAME, pk.COLUMN_NAME " +
            "FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS rc " +
            "INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE fk ON fk.CONSTRAINT_SCHEMA = rc.CONSTRAINT_SCHEMA AND fk.CONSTRAINT_NAME = rc.CONSTRAINT_NAME " +
            "INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE pk ON pk.CONSTRAINT_SCHEMA = rc.UNIQUE_CONSTRAINT_SCHEMA AND pk.CONSTRAINT_NAME = rc.UNIQUE_CONSTRAINT_NAME AND pk.ORDINAL_POSITION = fk.ORDINAL_POSITION " +
            "WHERE fk.TABLE_CATALOG = @database ORDER BY fk.TABLE_SCHEMA, fk.TABLE_NAME, rc.CONSTRAINT_NAME";

        private string _connectionString;
        private string _path;

        public Dbase(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <param name="path">The output folder that receives ErrorLog.txt.</param>
        public Dbase(string connectionString, string path)
        {
            _connectionString = connectionString;
            _path = path;
        }

        /// <summary>
        /// True when the server's major version is 11 (SQL Server 2012) or higher.
        /// </summary>
        public bool IsSqlVersion2012OrHigher
        {
            get
            {
                DataTable dt = GetDataTable(_sqlGetProductVersion);
                if (dt == null || dt.Rows.Count == 0)
                    return false;

                int majorVersion;
                string version = dt.Rows[0][0].ToString();
                return int.TryParse(version.Split('.')[0], out majorVersion) && majorVersion >= 11;
            }
        }

        public bool CanConnectToDatabase()
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(_connectionString))
                {
                    connection.Open();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Runs the SQL and returns its result sets. With isLogError the failure is written to the
        /// error log and null is returned; without it the exception reaches the caller.
        /// </summary>
        public DataSet GetDataSet(string sql, bool isLogError)
        {
            try
            {
                return Fill(sql);
            }
            catch (Exception ex)
            {
                if (!isLogError)
                    throw;

                WriteErrorLog(sql, ex);
                return null;
            }
        }

        /// <summary>
        /// One row per foreign key column: [0] constraint name, [1] referencing owner, [2]
        /// referencing table, [3] referencing column, [4] referenced owner, [5] referenced table,
        /// [6] referenced column. Null when the catalog cannot be read.
        /// </summary>
        public DataTable GetReferencedTables(string databaseName)
        {
            return GetDataTable(_sqlGetReferencedTables, new SqlParameter("@database", databaseName));
        }

        /// <summary>
        /// Runs a parameterised query and returns its first result set, or null after writing the
        /// failure to the error log.
        /// </summary>
        internal DataTable GetDataTable(string sql, params SqlParameter[] parameters)
        {
            try
            {
                return Fill(sql, parameters).Tables[0];
            }
            catch (Exception ex)
            {
                WriteErrorLog(sql, ex);
                return null;
            }
        }

        private DataSet Fill(string sql, params SqlParameter[] parameters)
        {
            using (SqlConnection connection = new SqlConnection(_connectionString))
            using (SqlCommand command = new SqlCommand(sql, connection))
            using (SqlDataAdapter adapter = new SqlDataAdapter(command))
            {
                command.Parameters.AddRange(parameters);
                DataSet ds = new DataSet();
                adapter.Fill(ds);
                return ds;
            }
        }

        private void WriteErrorLog(string sql, Exception ex)
        {
            if (String.IsNullOrEmpty(_path))
                return;

            Directory.CreateDirectory(_path);
            File.AppendAllText(_path.TrimEnd('\\') + "\\ErrorLog.txt",
                DateTime.Now + "  " + ex.Message + Environment.NewLine + "    " + sql + Environment.NewLine);
        }
    }
}
