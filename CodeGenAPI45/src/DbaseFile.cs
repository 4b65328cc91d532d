/*
 * Writes a C# source file declaring a sealed class with static data-access helpers, run entirely
 * from the six-argument constructor. The constructor stores the target path, namespace, server,
 * database and credentials, then calls Generate. Generate builds the whole text in a StringBuilder
 * and writes it to the path in one go, replacing any file already there. The generated class opens
 * a SqlConnection from a connection string built from the stored values, creates stored-procedure
 * or text commands, and fills a DataSet from a command.
 */
using System;
using System.Text;

namespace CodeGenAPI45
{
  /// <summary>
  /// Class responsible for creating the C# Dbase file.
  /// </summary>
  public sealed class DbaseFile
  {
    #region **** Private Members *****

    /// <summary>
    /// These stay null under the parameterless constructor, which writes no file.
    /// </summary>
    private string _nameSpace = null;
    private string _fullFileNamePath = null;
    private string _server = null;
    private string _database = null;
    private string _username = null;
    private string _password = null;

    #endregion

    #region *** Public Methods ***

    /// <summary>
    /// Parameterless constructor
    /// </summary>
    public DbaseFile()
    { }

    /// <summary>
    /// Constructor
    /// </summary>
    public DbaseFile(string fullFileNamePath, string nameSpace, string server, string database, string username, string password)
    {
      _fullFileNamePath = fullFileNamePath;
      _nameSpace = nameSpace;
      _server = server;
      _database = database;
      _username = username;
      _password = password;
      // Generate reads every field, so it must run after all six are assigned.
      this.Generate();
    }

    /// <summary>
    /// Generates the C# code
    /// </summary>
    private void Generate()
    {
      // A StreamWriter opened on a path creates or overwrites the file, so unlike DataLayer this
      // output is rewritten on every run and edits to it are lost.
      using (System.IO.StreamWriter sw = new System.IO.StreamWriter(_fullFileNamePath))
      {
        StringBuilder sb = new StringBuilder();

        //========================================
        // include all necessary namespace pointers
        //========================================
        sb.AppendLine("using System;");
        sb.AppendLine("using System.Data;");
        sb.AppendLine("using System.Data.SqlClient;");
        sb.AppendLine("");
        sb.AppendLine("namespace " + _nameSpace + "." + MyConstants.WordDataLayer);
        sb.AppendLine("{");
        sb.AppendLine("     public sealed class " + MyConstants.WordDbase);
        sb.AppendLine("     {");
        // A private constructor means the generated class is used only through its static members.
        sb.AppendLine("         private " + MyConstants.WordDbase + "()");
        sb.AppendLine("         {");
        sb.AppendLine("         }");
        sb.AppendLine("");
        sb.AppendLine("         public static SqlConnection GetConnection()");
        sb.AppendLine("         {");
        // A verbatim string, so a backslash in a server name such as .\SQLEXPRESS stays as it is;
        // each double quote in the values is doubled.
        string connectionString = "Data Source=" + _server + ";Initial Catalog=" + _database + ";User ID=" + _username + ";Password=" + _password;
        // For example, a value x"y is emitted as x""y inside the verbatim literal.
        sb.AppendLine("             string connectionString = @\"" + connectionString.Replace("\"", "\"\"") + "\";");
        sb.AppendLine("             SqlConnection connection = new SqlConnection(connectionString);");
        // The returned connection is already open, so the caller owns it and must close it.
        sb.AppendLine("             connection.Open();");
        sb.AppendLine("             return connection;");
        sb.AppendLine("         }");
        sb.AppendLine("");
        sb.AppendLine("         public static SqlCommand GetCommand(string storedProcedureName, SqlConnection connection)");
        sb.AppendLine("         {");
        sb.AppendLine("             SqlCommand command = new SqlCommand(storedProcedureName, connection);");
        sb.AppendLine("             command.CommandType = CommandType.StoredProcedure;");
        sb.AppendLine("             return command;");
        sb.AppendLine("         }");
        sb.AppendLine("");
        // Both overloads take a string and a connection; the reversed parameter order is what lets
        // them coexist.
        sb.AppendLine("         public static SqlCommand GetCommand(SqlConnection connection, string sql)");
        sb.AppendLine("         {");
        sb.AppendLine("             SqlCommand command = new SqlCommand(sql, connection);");
        sb.AppendLine("             command.CommandType = CommandType.Text;");
        sb.AppendLine("             return command;");
        sb.AppendLine("         }");
        sb.AppendLine("");
        sb.AppendLine("         public static DataSet GetDbaseDataSet(SqlCommand command)");
        sb.AppendLine("         {");
        sb.AppendLine("             SqlDataAdapter adapter = new SqlDataAdapter(command);");
        // This yields a new, empty DataSet, the same as calling new DataSet().
        sb.AppendLine("             DataSet dataset = (DataSet)Activator.CreateInstance(typeof(DataSet));");
        sb.AppendLine("             adapter.Fill(dataset);");
        // Only the adapter is disposed here; the command and its connection remain the caller's to
        // dispose.
        sb.AppendLine("             adapter.Dispose();");
        sb.AppendLine("             return dataset;");
        sb.AppendLine("         }");

        //========================================
        // last lines of code
        //========================================
        sb.AppendLine("     }");
        sb.AppendLine("}");

        sw.Write(sb.ToString());
      }
    }

    #endregion
  }
}
