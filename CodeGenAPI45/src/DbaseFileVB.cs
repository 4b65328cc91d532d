/*
 * Writes a VB data-layer module to a given file path. The module contains one non-instantiable
 * Dbase class with shared helpers: one opens a SQL Server connection from a connection string
 * embedded in the source, two build commands for stored procedures or plain SQL text, and one
 * fills a DataSet from a command. Like the other generators, the constructor stores its settings
 * and writes the file immediately.
 */
using System;
using System.Text;

namespace CodeGenAPI45
{
  /// <summary>
  /// Class responsible for creating the Dbase file.
  /// </summary>
  public sealed class DbaseFileVB
  {
    #region **** Private Members *****
    
    private string _nameSpace = null;
    private string _fullFileNamePath = null;
    private string _server = null;
    private string _database = null;
    private string _username = null;
    private string _password = null;
    private ApplicationType _appType;
    private string _websiteName;

    #endregion

    #region *** Public Methods ***

    /// <summary>
    /// Parameterless constructor
    /// </summary>
    public DbaseFileVB()
    { }

    /// <summary>
    /// Constructor
    /// </summary>
    public DbaseFileVB(string fullFileNamePath, string nameSpace, string server, string database, string username, string password, ApplicationType appType = ApplicationType.ASPNET, string websiteName = "")
    {
      _fullFileNamePath = fullFileNamePath;
      _nameSpace = nameSpace;
      _server = server;
      _database = database;
      _username = username;
      _password = password;
      _appType = appType;
      // Trimmed in line with the other generators.
      _websiteName = websiteName.Trim();
      this.Generate();
    }

    /// <summary>
    /// Generates the VB code
    /// </summary>
    private void Generate()
    {
      // A StreamWriter opened on a path replaces any existing file at that path.
      using (System.IO.StreamWriter sw = new System.IO.StreamWriter(_fullFileNamePath))
      {
        StringBuilder sb = new StringBuilder();

        //========================================
        // include all necessary namespace pointers
        //========================================
        sb.AppendLine("Imports System");
        sb.AppendLine("Imports System.Data");
        sb.AppendLine("Imports System.Data.SqlClient");
        sb.AppendLine("");

        // MVC output places the class directly in the data-layer namespace; other project types
        // prefix it with the configured namespace.
        if (_appType == ApplicationType.ASPNETMVC)
        {
          sb.AppendLine("Namespace " + MyConstants.WordDataLayer);
        }
        else
        {
          sb.AppendLine("Namespace " + _nameSpace + "." + MyConstants.WordDataLayer);
        }

        sb.AppendLine("     Public NotInheritable Class " + MyConstants.WordDbase);
        sb.AppendLine("         Private Sub New()");
        sb.AppendLine("         End Sub");
        sb.AppendLine("");
        sb.AppendLine("         Public Shared Function GetConnection() As SqlConnection");
        // Server, database, user and password go into a VB string literal, so each quote in them is
        // doubled.
        string connectionString = "Data Source=" + _server + ";Initial Catalog=" + _database + ";User ID=" + _username + ";Password=" + _password;
        sb.AppendLine("             Dim connectionString As String = \"" + connectionString.Replace("\"", "\"\"") + "\"");
        sb.AppendLine("             Dim connection As New SqlConnection(connectionString)");
        // The emitted function returns an already opened connection, so the generated caller is
        // responsible for closing it.
        sb.AppendLine("             connection.Open()");

        sb.AppendLine("             Return connection");
        sb.AppendLine("         End Function");
        sb.AppendLine("");
        // The two GetCommand overloads differ by parameter order: name then connection for stored
        // procedures, connection then SQL for text commands.
        sb.AppendLine("         Public Shared Function GetCommand(storedProcedureName As String, connection As SqlConnection) As SqlCommand");
        sb.AppendLine("             Dim command As New SqlCommand(storedProcedureName, connection)");
        sb.AppendLine("             command.CommandType = CommandType.StoredProcedure");
        sb.AppendLine("             Return command");
        sb.AppendLine("         End Function");
        sb.AppendLine("");
        sb.AppendLine("         Public Shared Function GetCommand(connection As SqlConnection, sql As String) As SqlCommand");
        sb.AppendLine("             Dim command As New SqlCommand(sql, connection)");
        sb.AppendLine("             command.CommandType = CommandType.Text");
        sb.AppendLine("             Return command");
        sb.AppendLine("         End Function");
        sb.AppendLine("");
        sb.AppendLine("         Public Shared Function GetDbaseDataSet(command As SqlCommand) As DataSet");
        sb.AppendLine("             Dim adapter As New SqlDataAdapter(command)");
        sb.AppendLine("             Dim dataset As DataSet = DirectCast(Activator.CreateInstance(GetType(DataSet)), DataSet)");
        sb.AppendLine("             adapter.Fill(dataset)");
        // The emitted code disposes only the adapter; the command and its connection stay with the
        // caller.
        sb.AppendLine("             adapter.Dispose()");
        sb.AppendLine("             Return dataset");
        sb.AppendLine("         End Function");

        //========================================
        // last lines of code
        //========================================
        sb.AppendLine("     End Class");
        sb.AppendLine("End Namespace");

        sw.Write(sb.ToString());
      }
    }

    #endregion
  }
}
