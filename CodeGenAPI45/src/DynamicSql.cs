/*
 * Generates a C# source file holding an internal static class whose methods each return the SQL
 * text of one table operation. Constructing with the full argument list stores the settings and
 * immediately writes the file. Generate opens the file, writes the class header and calls
 * WriteMethods, which picks the operations to emit from the generate-from source, the application
 * type and the table's shape. WriteMethodsBy repeats an operation once per foreign key column.
 * WriteMethod turns the statement lines returned by StoredProcedure.GetSqlLines into escaped
 * sb.Append calls in the generated code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CodeGenAPI45.Code.Enum;

namespace CodeGenAPI45
{
    /// <summary>
    /// Writes the C# dynamic SQL class [TableName]Sql that the C# data layer (DataLayerBase) calls
    /// when stored procedures are not chosen. Each method returns the statement of one operation;
    /// its values are parameters, which the data layer adds to the command. The statements are the
    /// ones StoredProcedure puts in the procedures of the same operations.
    /// </summary>
    public class DynamicSql
    {
        #region Parent Variables

        /// <summary>
        /// Appended to the file name in Generate, so this class only ever writes C# output.
        /// </summary>
        private const string _fileExtension = ".cs";

        #endregion

        #region Variables

        private Table _table;
        private Tables _selectedTables;
        private string _nameSpace;
        private string _directory;
        private DatabaseObjectToGenerateFrom _generateFrom;
        private ApplicationType _appType;
        private bool _isSqlVersion2012OrHigher;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves every field unset and writes nothing; only the full constructor produces a file.
        /// </summary>
        public DynamicSql()
        {
        }

        public DynamicSql(Table table, Tables selectedTables, string nameSpace, string path, DatabaseObjectToGenerateFrom generateFrom,
            ApplicationType appType, bool isSqlVersion2012OrHigher)
        {
            _table = table;
            _selectedTables = selectedTables;
            _nameSpace = nameSpace;
            // Joined by plain concatenation, and Generate appends the file name to this string the
            // same way, so the separators must already be part of path or the folder constant.
            _directory = path + MyConstants.DirectoryDynamicSQL;
            _generateFrom = generateFrom;
            _appType = appType;
            _isSqlVersion2012OrHigher = isSqlVersion2012OrHigher;

            // Runs last so that every field above is set before the file is written; constructing
            // an instance is what writes the file.
            Generate();
        }

        #endregion

        #region Methods

        #region General Methods

        /// <summary>
        /// Main method. Writes the class to [TableName]Sql.cs in the DynamicSQL folder.
        /// </summary>
        private void Generate()
        {
            // The file is named table name + WordSQL + .cs, and because StreamWriter is opened
            // without append, an existing file of that name is overwritten.
            using (StreamWriter sw = new StreamWriter(_directory + _table.Name + MyConstants.WordSQL + _fileExtension))
            {
                // The whole file is built in memory and written by the single Write call at the
                // end of this block.
                StringBuilder sb = new StringBuilder();

                // write namespace
                sb.AppendLine("using System;");
                sb.AppendLine("using System.Text;");
                sb.AppendLine("");
                sb.AppendLine("namespace " + _nameSpace + ".DataLayer.Base");
                sb.AppendLine("{");
                sb.AppendLine("     /// <summary>");
                sb.AppendLine("     /// Dynamic SQL for " + _table.Name + MyConstants.WordDataLayerBase + ".  Do not make changes to this class,");
                sb.AppendLine("     /// instead, put additional code in the " + _table.Name + "DataLayer class.");
                sb.AppendLine("     /// Values are passed as parameters: the data layer adds them to the command.");
                sb.AppendLine("     /// </summary>");
                sb.AppendLine("     internal sealed class " + _table.Name + MyConstants.WordSQL);
                sb.AppendLine("     {");
                // A private constructor keeps the generated class from being instantiated, so
                // callers use only its static methods.
                sb.AppendLine("         private " + _table.Name + MyConstants.WordSQL + "()");
                sb.AppendLine("         {");
                sb.AppendLine("         }");

                // The methods must land between the private constructor and the class's closing
                // brace, so this call sits after the header lines and before the closing ones.
                WriteMethods(sb);

                // end of class
                sb.AppendLine("     }");

                // end of namespace
                sb.AppendLine("}");

                sw.Write(sb.ToString());
            }
        }

        #endregion

        #region Writing Methods

        /// <summary>
        /// Writes the methods the data layer calls, under the same conditions as DataLayerBase
        /// </summary>
        private void WriteMethods(StringBuilder sb)
        {
            // Tables get the full set of operations. Any other source gets only record count,
            // paging and SelectAll, with no key-based or write methods.
            if (_generateFrom == DatabaseObjectToGenerateFrom.Tables)
            {
                // A table made only of primary and foreign key columns gets neither
                // SelectByPrimaryKey nor Update.
                if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
                    WriteMethod(sb, "Selects a record by primary key(s)", "SelectByPrimaryKey()", StoredProcName.SelectByPrimaryKey, null);

                // Counts, paging, dynamic-where searches and totals are emitted only for the
                // ASPNET45 application type.
                if (_appType == ApplicationType.ASPNET45)
                {
                    WriteMethod(sb, "Gets the total number of records", "GetRecordCount()", StoredProcName.GetRecordCount, null);
                    WriteMethodsBy(sb, "GetRecordCountBy", StoredProcName.GetRecordCountBy);
                    WriteMethod(sb, "Gets the total number of records based on search parameters", "GetRecordCountDynamicWhere()", StoredProcName.GetRecordCountWhereDynamic, null);
                    WriteMethod(sb, "Selects the records between @start and @end sorted by @sortByExpression", "SelectSkipAndTake()", StoredProcName.SelectSkipAndTake, null);
                    WriteMethodsBy(sb, "SelectSkipAndTakeBy", StoredProcName.SelectSkipAndTakeBy);
                    WriteMethod(sb, "Selects @end records after the first @start sorted by @sortByExpression, based on search parameters", "SelectSkipAndTakeDynamicWhere()", StoredProcName.SelectSkipAndTakeWhereDynamic, null);

                    if (_table.IsContainsMoneyOrDecimalField)
                        WriteMethod(sb, "Gets the grand total or sum of fields with a money or decimal data type", "SelectTotals()", StoredProcName.SelectTotals, null);
                }

                WriteMethod(sb, "Selects all records", "SelectAll()", StoredProcName.SelectAll, null);

                if (_appType == ApplicationType.ASPNET45)
                    WriteMethod(sb, "Selects records based on search parameters", "SelectAllDynamicWhere()", StoredProcName.SelectAllWhereDynamic, null);

                WriteMethodsBy(sb, "SelectAllBy", StoredProcName.SelectAllBy);

                // The drop-down query pairs one key value with one text column, so it is written
                // only when the table has exactly one primary key.
                if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly && _table.PrimaryKeyCount == 1)
                    WriteMethod(sb, "Selects " + _table.FirstPrimaryKeyName + " and " + _table.DataTextField + " for use with a DropDownList web control", "Select" + _table.Name + MyConstants.WordDropDownListData + "()", StoredProcName.SelectDropDownListData, null);

                WriteMethod(sb, "Inserts a record", "Insert()", StoredProcName.Insert, null);

                if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
                    WriteMethod(sb, "Updates a record", "Update()", StoredProcName.Update, null);

                WriteMethod(sb, "Deletes a record based on primary key(s)", "Delete()", StoredProcName.Delete, null);
            }
            else
            {
                if (_appType == ApplicationType.ASPNET45)
                {
                    WriteMethod(sb, "Gets the total number of records", "GetRecordCount()", StoredProcName.GetRecordCount, null);
                    WriteMethod(sb, "Selects the records between @start and @end sorted by @sortByExpression", "SelectSkipAndTake()", StoredProcName.SelectSkipAndTake, null);
                    WriteMethodsBy(sb, "SelectSkipAndTakeBy", StoredProcName.SelectSkipAndTakeBy);
                }

                WriteMethod(sb, "Selects all records", "SelectAll()", StoredProcName.SelectAll, null);
            }
        }

        /// <summary>
        /// Writes one "By" method per foreign key column, named and typed as the data layer calls
        /// it. The value argument is not part of the statement: the data layer passes it as
        /// "@" + the column's camel-style name.
        /// </summary>
        private void WriteMethodsBy(StringBuilder sb, string methodName, StoredProcName storedProcName)
        {
            // Columns are visited in table order, and only foreign key columns produce a method,
            // so a table without foreign keys gets no By methods from this call.
            foreach (Column col in _table.Columns)
            {
                if (col.IsForeignKey)
                {
                    // Both branches name the method after the local column's Name. SelectAllBy
                    // types its argument with the referenced column's type and camel-style name,
                    // and the other By methods use the local column's own type and name.
                    if (storedProcName == StoredProcName.SelectAllBy)
                        WriteMethod(sb, "Selects all records by " + col.ForeignKeyTableName + ", related to column " + col.Name, methodName + col.Name + "(" + col.ForeignKeySystemType + " " + col.ForeignKeyColumnNameCamelStyle + ")", storedProcName, col);
                    else
                        WriteMethod(sb, "Related to column " + col.Name, methodName + col.Name + "(" + col.SystemType + " " + col.NameCamelStyle + ")", storedProcName, col);
                }
            }
        }

        /// <summary>
        /// Writes one method that builds and returns the statement of the operation
        /// </summary>
        private void WriteMethod(StringBuilder sb, string summary, string signature, StoredProcName storedProcName, Column column)
        {
            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// " + summary);
            sb.AppendLine("         /// </summary>");
            // Each generated method is internal static and returns the statement as one string,
            // with the summary and signature taken unchanged from the caller.
            sb.AppendLine("         internal static string " + signature);
            sb.AppendLine("         {");
            sb.AppendLine("              StringBuilder sb = new StringBuilder();");
            sb.AppendLine("");

            // The column is passed on for By methods and is null otherwise, and the version flag
            // is passed on unchanged, so the lines are those StoredProcedure produces for the same
            // operation.
            foreach (string line in StoredProcedure.GetSqlLines(_table, storedProcName, column, _isSqlVersion2012OrHigher))
            {
                // Backslashes are doubled before quotes are escaped; in the other order the
                // backslash added before each quote would itself be doubled. For example a"b
                // becomes a\"b, and the trailing space keeps consecutive lines from running
                // together in the returned statement.
                sb.AppendLine("              sb.Append(\"" + line.Replace("\\", "\\\\").Replace("\"", "\\\"") + " \");");
            }

            sb.AppendLine("");
            sb.AppendLine("              return sb.ToString();");
            sb.AppendLine("         }");
        }

        #endregion

        #endregion
    }
}
