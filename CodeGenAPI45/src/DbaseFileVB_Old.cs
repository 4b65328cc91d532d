/*
 * Emits a VB source file with a Dbase helper class in the {namespace}.DataLayer namespace. The
 * helper opens a SQL Server connection from a connection string fixed at generation time, makes
 * stored-procedure and text commands, and fills DataSets. Both constructors are private, and the
 * one with parameters writes the file at once. The file is written only when it does not exist
 * yet, so edits to a generated Dbase file survive later runs.
 */
using System;
using System.IO;
using System.Text;

namespace CodeGenAPI45
{
    public sealed class DbaseFileVB_Old
    {
        private string _fileExtension;
        private string _nameSpace;
        private string _directory;
        private string _server;
        private string _database;
        private string _username;
        private string _password;

        private DbaseFileVB_Old()
        {
        }

        /// <summary>
        /// The folder is path and helperDirectory joined as plain strings, and "Dbase" plus the
        /// extension is appended directly. The joined folder therefore needs a trailing separator,
        /// and fileExtension needs its leading dot, e.g. .vb gives Dbase.vb.
        /// </summary>
        private DbaseFileVB_Old(string fileExtension, string nameSpace, string path, string helperDirectory, string server, string database, string username, string password)
        {
            _fileExtension = fileExtension;
            _nameSpace = nameSpace;
            _directory = path + helperDirectory;
            _server = server;
            _database = database;
            _username = username;
            _password = password;
            Generate();
        }

        private void Generate()
        {
            string path = _directory + "Dbase" + _fileExtension;
            // An existing file is kept unchanged even when server, database or credentials differ,
            // so the file must be deleted for new values to take effect.
            if (!File.Exists(path))
            {
                using (StreamWriter sw = new StreamWriter(path))
                {
                    StringBuilder sb = new StringBuilder();

                    sb.AppendLine("Imports System");
                    sb.AppendLine("Imports System.Data");
                    sb.AppendLine("Imports System.Data.SqlClient");
                    sb.AppendLine("");
                    sb.AppendLine("Namespace " + _nameSpace + ".DataLayer");
                    sb.AppendLine("    Public NotInheritable Class Dbase");
                    sb.AppendLine("        Private Sub New()");
                    sb.AppendLine("        End Sub");
                    sb.AppendLine("");
                    sb.AppendLine("        Public Shared Function GetConnection() As SqlConnection");
                    // Server, database, user and password go into a VB string literal, so each
                    // double quote in them is doubled.
                    sb.AppendLine("            Dim connectionString As String = \"" + ("Data Source=" + _server + ";Initial Catalog=" + _database + ";User ID=" + _username + ";Password=" + _password).Replace("\"", "\"\"") + "\"");
                    sb.AppendLine("            Dim connection As New SqlConnection(connectionString)");
                    // The generated GetConnection returns a connection that is already open, so
                    // code calling it must close or dispose it.
                    sb.AppendLine("            connection.Open()");
                    sb.AppendLine("");
                    sb.AppendLine("            Return connection");
                    sb.AppendLine("        End Function");
                    sb.AppendLine("");
                    // The two generated GetCommand overloads differ only in parameter order. With
                    // the name first the command runs a stored procedure, and with the connection
                    // first it runs plain SQL text.
                    sb.AppendLine("        Public Shared Function GetCommand(storedProcedureName As String, connection As SqlConnection) As SqlCommand");
                    sb.AppendLine("            Dim command As New SqlCommand(storedProcedureName, connection)");
                    sb.AppendLine("            command.CommandType = CommandType.StoredProcedure");
                    sb.AppendLine("");
                    sb.AppendLine("            Return command");
                    sb.AppendLine("        End Function");
                    sb.AppendLine("");
                    sb.AppendLine("        Public Shared Function GetCommand(connection As SqlConnection, sql As String) As SqlCommand");
                    sb.AppendLine("            Dim command As New SqlCommand(sql, connection)");
                    sb.AppendLine("            command.CommandType = CommandType.Text");
                    sb.AppendLine("");
                    sb.AppendLine("            Return command");
                    sb.AppendLine("        End Function");
                    sb.AppendLine("");
                    sb.AppendLine("        Public Shared Function GetDbaseDataSet(command As SqlCommand) As DataSet");
                    sb.AppendLine("            Dim adapter As New SqlDataAdapter(command)");
                    // The generated code disposes only the adapter, not the command or the
                    // connection. Fill leaves an already open connection, such as one from
                    // GetConnection, open.
                    sb.AppendLine("            Dim dataset As DataSet = DirectCast(Activator.CreateInstance(GetType(DataSet)), DataSet)");
                    sb.AppendLine("            adapter.Fill(dataset)");
                    sb.AppendLine("            adapter.Dispose()");
                    sb.AppendLine("");
                    sb.AppendLine("            Return dataset");
                    sb.AppendLine("        End Function");
                    sb.AppendLine("    End Class");
                    sb.AppendLine("End Namespace");
                    sw.Write(sb.ToString());
                }
            }
        }
    }
}
