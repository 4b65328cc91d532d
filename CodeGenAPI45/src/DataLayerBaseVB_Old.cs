/*
 * Builds the text of a Visual Basic data-access base class for one database table and writes it to
 * a file. Everything happens in the constructor: it stores its arguments in fields and calls
 * Generate. Generate opens the output file, appends a header, then the constructor, then each
 * method through the Write* helpers, all into one StringBuilder, and writes it out at the end.
 * Every helper reads the same fields. The stored-procedure flag decides the form of each generated
 * method. It also decides the signatures of the generated SelectShared and InsertUpdate helpers,
 * which the other generated methods call.
 */
using System;
using CodeGenAPI45.Enum;
using CodeGenAPI45.Code.Enum;
using System.Text;
using System.IO;
using System.Data;

namespace CodeGenAPI45
{
    public class DataLayerBaseVB_Old
    {
        /// <summary>
        /// These fields are set once by the full constructor, before Generate runs. After that they
        /// are only read, by the Write* helpers.
        /// </summary>
        Table _table;
        Tables _selectedTables;
        /// <summary>
        /// Neither this table nor the target framework is used directly here; both are only passed
        /// to Functions.WriteRelatedTableStringBuilder.
        /// </summary>
        DataTable _referencedTables;
        string _fileExtension;
        string _nameSpace;
        string _directory;
        TargetFramework _targetFramework;
        /// <summary>
        /// When true, generated methods call a named stored procedure through Dbase.GetCommand.
        /// When false, they get their SQL from the generated {Table}Sql class and build a
        /// SqlCommand from it.
        /// </summary>
        bool _isUseStoredProcedure;
        int _spPrefixSuffixIndex;
        string _storedProcPrefix;
        string _storedProcSuffix;

        /// <summary>
        /// Sets no fields and writes nothing. Generate is private, so an instance made this way
        /// never produces a file.
        /// </summary>
        public DataLayerBaseVB_Old() { }

        // constructor
        public DataLayerBaseVB_Old(Table table, Tables selectedTables, DataTable referencedTables, string nameSpace, string path, string dataLayerBaseDirectory,
            TargetFramework targetFramework, string fileExtension, bool isUseStoredProcedure, 
            int spPrefixSuffixIndex, string storedProcPrefix, string storedProcSuffix)
        {
            _table = table;
            _selectedTables = selectedTables;
            _referencedTables = referencedTables;
            _fileExtension = fileExtension;
            _nameSpace = nameSpace;
            // The two strings are joined with nothing between them, so the caller must supply any
            // path separator in one of them.
            _directory = path + dataLayerBaseDirectory;
            _targetFramework = targetFramework;
            _isUseStoredProcedure = isUseStoredProcedure;
            _spPrefixSuffixIndex = spPrefixSuffixIndex;
            _storedProcPrefix = storedProcPrefix;
            _storedProcSuffix = storedProcSuffix;
            // The generation and file I/O run inside the constructor, so any exception from
            // writing the file comes out of the new expression. The call comes last because
            // Generate reads every field assigned above.
            Generate();
        }

        void Generate()
        {
            // The file name is the table name, MyConstants.WordDataLayerBase and the extension.
            // That matches the generated class name below, so file and class share a name. The
            // writer is opened before any text is built, so the file is created or emptied even if
            // a later step throws.
            using (StreamWriter sw = new StreamWriter(_directory + _table.Name + MyConstants.WordDataLayerBase + _fileExtension))
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("Imports System \r\n");
                sb.Append("Imports System.Data \r\n");
                sb.Append("Imports System.Data.SqlClient \r\n");
                // Generated methods use the table's entity type by its bare name; this import
                // makes it resolvable in the generated file.
                sb.Append("Imports " + _nameSpace + ".BusinessObject \r\n");
                sb.Append(" \r\n");
                sb.Append("Namespace " + _nameSpace + ".DataLayer.Base\r\n");
                sb.Append("\r\n");
                sb.Append("     ''' <summary>\r\n");
                sb.Append("     ''' Base class for " + _table.Name + "DataLayer.  Do not make changes to this class,\r\n");
                sb.Append("     ''' instead, put additional code in the " + _table.Name + "DataLayer class \r\n");
                sb.Append("     ''' </summary>\r\n");
                sb.Append("     Public Class " + _table.Name + MyConstants.WordDataLayerBase + "\r\n");
                
                // The generated constructor is Friend and empty; every generated method is Shared.
                WriteConstructor(sb);
                WriteMethods(sb);

                sb.Append("     End Class \r\n");
                sb.Append("End Namespace \r\n");

                // The whole class is written in a single call, after all helpers have appended
                // their parts.
                sw.Write(sb.ToString());
            }
        }

        void WriteConstructor(StringBuilder sb)
        {
            sb.Append("\r\n");
            sb.Append("         ' constructor \r\n");
            sb.Append("         Friend Sub New()\r\n");
            sb.Append("         End Sub \r\n");
        }

        void WriteMethods(StringBuilder sb)
        {
            // Tables with only primary-key and foreign-key columns get no SelectByPrimaryKey and
            // no Update. WriteInsertUpdateMethod checks the same property, so its
            // non-stored-procedure update branch stays consistent with this.
            if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
            {
                WriteSelectByPrimaryKeyMethod(sb);
            }

            // SelectAll and the collection-by methods both return through the SelectShared method
            // generated next, so all three depend on the same stored-procedure flag.
            WriteSelectAllMethod(sb);
            WriteCollectionByMethods(sb);
            WriteSelectSharedMethod(sb);
            // Insert and, when present, Update are thin wrappers around the private InsertUpdate
            // written next.
            WriteInsertMethod(sb);

            if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
            {
                WriteUpdateMethod(sb);
            }

            WriteInsertUpdateMethod(sb);
            WriteDeleteMethod(sb);
        }

        void WriteSelectByPrimaryKeyMethod(StringBuilder sb)
        {
            sb.Append("\r\n");
            sb.Append("         ''' <summary>\r\n");
            sb.Append("         ''' Selects a record by primary key(s)\r\n");
            sb.Append("         ''' </summary>\r\n");
            sb.Append("         Public Shared Function SelectByPrimaryKey(" + Functions.GetCommaDelimitedPrimaryKeysAndType(_table, Language.VB) + ") As " + _table.Name + "\r\n");

            // In stored-procedure mode the procedure name is fixed into the generated code as a
            // string literal. Otherwise the SQL text comes from {Table}Sql.SelectByPrimaryKey() at
            // run time.
            if (_isUseStoredProcedure)
            {
                string storedProcName = Functions.GetStoredProcName(_table, StoredProcName.SelectByPrimaryKey,
                    _spPrefixSuffixIndex, _storedProcPrefix, _storedProcSuffix);

                sb.Append("              Dim sql As String = \"" + storedProcName + "\" \r\n");
                sb.Append("              Dim connection As SqlConnection = Dbase.GetConnection() \r\n");
                sb.Append("              Dim command As SqlCommand = Dbase.GetCommand(sql, connection) \r\n");
            }
            else
            {
                sb.Append("              Dim sql As String = " + _table.Name + "Sql.SelectByPrimaryKey() \r\n");
                sb.Append("              Dim connection As SqlConnection = Dbase.GetConnection() \r\n");
                sb.Append("              Dim command As New SqlCommand(sql, connection) \r\n");
            }

            sb.Append("              Try \r\n");
            sb.Append("\r\n");
            sb.Append("              ' parameters\r\n");

            // Each key becomes a parameter named "@" plus its camel-case name. The value is the VB
            // variable of that same name, so the generated method signature must use those names.
            foreach (Column column in _table.PrimaryKeyColumns)
            {
                sb.Append("              command.Parameters.AddWithValue(\"@" + column.NameCamelStyle + "\", " + column.NameCamelStyle + ") \r\n");
            }

            sb.Append("\r\n");
            sb.Append("              Dim ds As DataSet = Dbase.GetDbaseDataSet(command) \r\n");
            // The object starts as Nothing and is only created when the query returns a row, so a
            // missing key makes the generated method return Nothing.
            sb.Append("              Dim " + _table.VariableObjName + " As " + _table.Name + " = Nothing \r\n");
            sb.Append("\r\n");
            sb.Append("              If ds.Tables(0).Rows.Count > 0 Then \r\n");
            sb.Append("                  " + _table.VariableObjName + " = New " + _table.Name + "() \r\n");

            Table relatedTable;
            string variable;
            string variableAlt;

            // Every column is copied from the first row. Nullable columns are guarded against
            // DBNull and set to Nothing instead. Non-nullable columns are cast directly, which
            // assumes the column never holds NULL. XML columns are parsed from their string form
            // rather than cast.
            foreach(Column column in _table.Columns)
            {
                if (column.IsNullable)
                {
                    sb.Append("\r\n");
                    if (column.IsForeignKey)
                    {
                        // The match compares "owner.name" strings. For example, a column whose
                        // foreign key points to dbo.Customer matches only a selected table with
                        // Owner "dbo" and Name "Customer".
                        relatedTable = _selectedTables.Find(t => t.Owner + "." + t.Name ==
                           column.ForeignKeyTableOwner + "." + column.ForeignKeyTableName);

                        sb.Append("                  If Not ds.Tables(0).Rows(0)(\"" + column.Name + "\").Equals(System.DBNull.Value) Then \r\n");
                        sb.Append("                      " + _table.VariableObjName + "." + column.Name + " = DirectCast(ds.Tables(0).Rows(0)(\"" + column.Name + "\"), " + column.SystemType + ") \r\n");

                        if (relatedTable != null)
                        {
                            // When the parent table is among the selected tables, the related
                            // object is loaded through the parent's DataLayer.SelectByPrimaryKey.
                            // The foreign-key value assigned on the line before is passed in, so
                            // these two generated lines must stay in this order.
                            variable = Functions.GetNoneKeywordVariableName(column.ForeignKeyTableName, Language.VB);
                            sb.Append("                      " + _table.VariableObjName + "." + variable + " = " + column.ForeignKeyTableName
                                + "DataLayer.SelectByPrimaryKey(" + _table.VariableObjName + "." + column.Name + ") \r\n");
                        }

                        // In the DBNull branch both the key property and, if generated, the
                        // related object are cleared to Nothing.
                        sb.Append("                  Else\r\n");
                        sb.Append("                      " + _table.VariableObjName + "." + column.Name + " = Nothing \r\n");

                        if (relatedTable != null)
                        {
                            variableAlt = Functions.GetNoneKeywordVariableName(column.ForeignKeyTableName, Language.VB);
                            sb.Append("                      " + _table.VariableObjName + "." + variableAlt + " = Nothing \r\n");
                        }

                        sb.Append("                  End If \r\n");
                    }
                    else
                    {
                        // Nullable columns that are not foreign keys get the same DBNull guard,
                        // but no related-object lookup.
                        sb.Append("                  If Not ds.Tables(0).Rows(0)(\"" + column.Name + "\").Equals(System.DBNull.Value) Then \r\n");

                        if (column.SystemType == "System.Xml.Linq.XElement")
                        {
                            sb.Append("                      " + _table.VariableObjName + "." + column.Name + " = System.Xml.Linq.XElement.Parse(ds.Tables(0).Rows(0)(\"" + column.Name + "\").ToString()) \r\n");
                        }
                        else
                        {
                            sb.Append("                      " + _table.VariableObjName + "." + column.Name + " = DirectCast(ds.Tables(0).Rows(0)(\"" + column.Name + "\"), " + column.SystemType + ") \r\n");
                        }

                        sb.Append("                  Else\r\n");
                        sb.Append("                      " + _table.VariableObjName + "." + column.Name + " = Nothing \r\n");
                        sb.Append("                  End If \r\n");
                    }
                }
                else if (column.SystemType == "System.Xml.Linq.XElement")
                {
                    // Non-nullable foreign keys also come through here or the next branch, so no
                    // related object is loaded for them in this loop.
                    sb.Append("                  " + _table.VariableObjName + "." + column.Name + " = System.Xml.Linq.XElement.Parse(ds.Tables(0).Rows(0)(\"" + column.Name + "\").ToString()) \r\n");
                }
                else
                {
                    sb.Append("                  " + _table.VariableObjName + "." + column.Name + " = DirectCast(ds.Tables(0).Rows(0)(\"" + column.Name + "\"), " + column.SystemType + ") \r\n");
                }
            }

            sb.Append("\r\n");

            // Extra code for related tables is appended inside the "rows > 0" block, after the
            // columns are filled and before End If, so it can use the populated object.
            Functions.WriteRelatedTableStringBuilder(_table, sb, RelatedTablePart.DataLayerBaseWriteSelectByPrimaryKeyMethod, _selectedTables, _referencedTables, _targetFramework, Language.VB);

            sb.Append("              End If \r\n");
            sb.Append("\r\n");
            sb.Append("            ds.Dispose() \r\n");
            sb.Append("            Return " + _table.VariableObjName + "\r\n");
            // The generated cleanup is in a Finally block, so an exception earlier in the
            // generated method still runs these Dispose and Close calls.
            sb.Append("              Finally \r\n");
            sb.Append("            command.Dispose() \r\n");
            sb.Append("            connection.Close() \r\n");
            sb.Append("            connection.Dispose() \r\n");
            sb.Append("              End Try \r\n");
            sb.Append("         End Function \r\n");
        }

        void WriteSelectAllMethod(StringBuilder sb)
        {
            sb.Append(" \r\n");
            sb.Append("         ''' <summary>\r\n");
            sb.Append("         ''' Selects all " + _table.Name + " \r\n");
            sb.Append("         ''' </summary> \r\n");
            sb.Append("         Public Shared Function SelectAll() As " + _table.Name + MyConstants.WordCollection + " \r\n");

            if (_isUseStoredProcedure)
            {
                string storedProcName = Functions.GetStoredProcName(_table, StoredProcName.SelectAll,
                    _spPrefixSuffixIndex, _storedProcPrefix, _storedProcSuffix);

                // Passing String.Empty as the parameter selector matches no Case in SelectShared,
                // so the procedure runs with no parameters.
                sb.Append("             Return SelectShared(\"" + storedProcName + "\", String.Empty, Nothing) \r\n");
            }
            else
            {
                // The one-argument SelectShared call matches the SQL-mode signature generated by
                // WriteSelectSharedMethod.
                sb.Append("             Dim sql As String = " + _table.Name + "Sql.SelectAll() \r\n");
                sb.Append("             Return SelectShared(sql) \r\n");
            }

            sb.Append("         End Function \r\n");
        }

        void WriteCollectionByMethods(StringBuilder sb)
        {
            StringBuilder sbUsed = new StringBuilder();
            string key;
            string storedProcName;
            // Shared by all repeated parent tables rather than kept per table, so suffixes keep
            // counting up across different names.
            int counter = 0;

            foreach (Column column in _table.Columns)
            {
                if (column.IsForeignKey)
                {
                    // The method-name key is the parent table name, with a counter added when that
                    // table was already used. For foreign keys to Customer, Customer, Address,
                    // Customer the keys are Customer, Customer1, Address, Customer2.
                    key = column.ForeignKeyTableName;

                    // Whole names are compared, so a table named "Order" does not match after
                    // "SubOrder," was recorded.
                    if (Functions.IsInCommaDelimitedList(sbUsed, column.ForeignKeyTableName))
                    {
                        counter++;
                        key = key + counter.ToString();
                    }

                    // The procedure name is derived from this table and the specific column, so
                    // two keys to the same parent table get different procedures.
                    storedProcName = Functions.GetStoredProcNameBy(_table, column, _spPrefixSuffixIndex, _storedProcPrefix, _storedProcSuffix, StoredProcName.SelectAllBy);

                    sb.Append(" \r\n");
                    sb.Append("         ''' <summary>\r\n");
                    sb.Append("         ''' Selects all " + _table.Name + " by " + column.ForeignKeyTableName + ", related to column " + column.Name + " \r\n");
                    sb.Append("         ''' </summary> \r\n");

                    // The generated parameter takes the parent column's camel-case name and system
                    // type, since the value is a key of the parent table.
                    sb.Append("         Public Shared Function Select" + _table.Name + "CollectionBy" + key + "(ByVal " + column.ForeignKeyColumnNameCamelStyle + " As " + column.ForeignKeySystemType + ") As " + _table.Name + MyConstants.WordCollection + " \r\n");

                    if (_isUseStoredProcedure)
                    {
                        // The column's camel-case name is passed as the selector string. It must
                        // equal one of the Case labels that WriteSelectSharedMethod generates from
                        // the same property.
                        sb.Append("             return SelectShared(\"" + storedProcName + "\", \"" + column.NameCamelStyle + "\", " + column.ForeignKeyColumnNameCamelStyle + ") \r\n");
                    }
                    else
                    {
                        // Relies on a {Table}Sql method named SelectAllBy plus the same key,
                        // including any numeric suffix.
                        sb.Append("             Dim sql As String = " + _table.Name + "Sql.SelectAllBy" + key + "(" + column.ForeignKeyColumnNameCamelStyle + ") \r\n");
                        sb.Append("             return SelectShared(sql) \r\n");
                    }

                    sb.Append("         End Function \r\n");

                    // Recorded after the method is written, so the first use of a parent table
                    // keeps the plain name and only later ones get a number.
                    sbUsed.Append(column.ForeignKeyTableName + ",");
                }
            }
        }

        void WriteSelectSharedMethod(StringBuilder sb)
        {
            sb.Append(" \r\n");

            // The signature differs by mode. In stored-procedure mode it takes a procedure name, a
            // parameter selector and a value; in SQL mode it takes the SQL text only. The callers
            // generated above use the matching form.
            if (_isUseStoredProcedure)
            {
                sb.Append("         Public Shared Function SelectShared(ByVal storedProcName As String, ByVal param As String, ByVal paramValue As Object) As " + _table.Name + MyConstants.WordCollection + " \r\n");
                sb.Append("              Dim connection As SqlConnection = Dbase.GetConnection() \r\n");
                sb.Append("              Dim command As SqlCommand = Dbase.GetCommand(storedProcName, connection) \r\n");

                // With no foreign keys there is no Select Case at all, and the selector and value
                // arguments are ignored.
                if (_table.ForeignKeyCount > 0)
                {
                    sb.Append(" \r\n");
                    sb.Append("              ' parameters \r\n");
                    // For example, a selector of "customerId" hits the Case for that column and
                    // adds "@customerId" with paramValue. Any other selector falls to Case Else
                    // and adds nothing.
                    sb.Append("              Select Case param \r\n");

                    foreach (Column column in _table.Columns)
                    {
                        if (column.IsForeignKey)
                        {
                            sb.Append("                  Case \"" + column.NameCamelStyle + "\" \r\n");
                            sb.Append("                      command.Parameters.AddWithValue(\"@" + column.NameCamelStyle + "\", paramValue) \r\n");
                            sb.Append("                      Exit Select \r\n");
                        }
                    }

                    sb.Append("                  Case Else \r\n");
                    sb.Append("                      Exit Select \r\n");
                    sb.Append("              End Select \r\n");
                }
            }
            else
            {
                sb.Append("         Public Shared Function SelectShared(ByVal sql As String) As " + _table.Name + MyConstants.WordCollection + " \r\n");
                sb.Append("              Dim connection As SqlConnection = Dbase.GetConnection() \r\n");
                sb.Append("               Dim command As New SqlCommand(sql, connection) \r\n");
            }

            sb.Append(" \r\n");
            sb.Append("              Try \r\n");
            sb.Append("              Dim ds As DataSet = Dbase.GetDbaseDataSet(command) \r\n");
            // The collection is created before the row check, so an empty result returns an empty
            // collection, not Nothing.
            sb.Append("              Dim " + _table.VariableObjCollectionName + " As New " + _table.Name + MyConstants.WordCollection + "() \r\n");
            sb.Append("              Dim " + _table.VariableObjName + " As " + _table.Name + " \r\n");
            sb.Append(" \r\n");

            sb.Append("              If ds.Tables(0).Rows.Count > 0 Then \r\n");
            sb.Append("                 For Each dr As DataRow In ds.Tables(0).Rows \r\n");
            // A new object is created for each DataRow, so no property values carry over from the
            // previous row.
            sb.Append("                    " + _table.VariableObjName + " = New " + _table.Name + "() \r\n");

            Table relatedTable;
            string variable;

            // Same per-column rules as in SelectByPrimaryKey, but reading from the loop's DataRow.
            // Here nullable foreign-key columns of XML type are also parsed.
            foreach (Column column in _table.Columns)
            {
                if (column.IsNullable)
                {
                    sb.Append(" \r\n");
                    if (column.IsForeignKey)
                    {
                        relatedTable = _selectedTables.Find(t => t.Owner + "." + t.Name ==
                            column.ForeignKeyTableOwner + "." + column.ForeignKeyTableName);

                        sb.Append("                     If Not dr(\"" + column.Name + "\").Equals(System.DBNull.Value) Then \r\n");

                        if (column.SystemType == "System.Xml.Linq.XElement")
                        {
                            sb.Append("                         " + _table.VariableObjName + "." + column.Name + " = System.Xml.Linq.XElement.Parse(dr(\"" + column.Name + "\").ToString()) \r\n");
                        }
                        else
                        {
                            sb.Append("                         " + _table.VariableObjName + "." + column.Name + " = DirectCast(dr(\"" + column.Name + "\"), " + column.SystemType + ") \r\n");
                        }

                        // for eager loading
                        if (relatedTable != null)
                        {
                            variable = Functions.GetNoneKeywordVariableName(column.ForeignKeyTableName, Language.VB);

                            sb.Append("                         " + _table.VariableObjName + "." + variable + " = " + column.ForeignKeyTableName
                                + "DataLayer.SelectByPrimaryKey(" + _table.VariableObjName + "." + column.Name + ") \r\n");
                        }

                        sb.Append("                     Else\r\n");
                        sb.Append("                         " + _table.VariableObjName + "." + column.Name + " = Nothing\r\n");

                        // for eager loading
                        if (relatedTable != null)
                        {
                            variable = Functions.GetNoneKeywordVariableName(column.ForeignKeyTableName, Language.VB);
                            sb.Append("                         " + _table.VariableObjName + "." + variable + " = Nothing \r\n");
                        }

                        sb.Append("                     End If \r\n");
                    }
                    else
                    {
                        sb.Append("                     If Not dr(\"" + column.Name + "\").Equals(System.DBNull.Value) Then \r\n");

                        if (column.SystemType == "System.Xml.Linq.XElement")
                        {
                            sb.Append("                         " + _table.VariableObjName + "." + column.Name
                            + " = System.Xml.Linq.XElement.Parse(dr(\"" + column.Name + "\").ToString()) \r\n");
                        }
                        else
                        {
                            sb.Append("                         " + _table.VariableObjName + "." + column.Name
                            + " = DirectCast(dr(\"" + column.Name + "\"), " + column.SystemType + ") \r\n");
                        }

                        sb.Append("                     Else \r\n");
                        sb.Append("                         " + _table.VariableObjName + "." + column.Name + " = Nothing \r\n");
                        sb.Append("                     End If \r\n");
                    }
                }
                else if (column.SystemType == "System.Xml.Linq.XElement")
                {
                    sb.Append("                   " + _table.VariableObjName + "." + column.Name
                        + " = System.Xml.Linq.XElement.Parse(dr(\"" + column.Name + "\").ToString()) \r\n");
                }
                else
                {
                    sb.Append("                   " + _table.VariableObjName + "." + column.Name + " = DirectCast(dr(\"" + column.Name + "\"), " + column.SystemType + ") \r\n");
                }
            }

            // The related-table code is placed inside the row loop, after the columns are set and
            // before the object is added, so it runs once per row.
            Functions.WriteRelatedTableStringBuilder(_table, sb, RelatedTablePart.DataLayerBaseWriteSelectSharedMethod, _selectedTables, _referencedTables, _targetFramework, Language.VB);

            sb.Append(" \r\n");
            // Each object is added only after all of its columns and related data are filled in.
            sb.Append("                   " + _table.VariableObjCollectionName + ".Add(" + _table.VariableObjName + ") \r\n");

            sb.Append("                 Next \r\n");
            sb.Append("              End If \r\n");
            sb.Append(" \r\n");
            sb.Append("              ds.Dispose() \r\n");
            sb.Append("              Return " + _table.VariableObjCollectionName + " \r\n");
            sb.Append("              Finally \r\n");
            sb.Append("              command.Dispose() \r\n");
            sb.Append("              connection.Close() \r\n");
            sb.Append("              connection.Dispose() \r\n");
            sb.Append("              End Try \r\n");
            sb.Append("         End Function \r\n");
        }

        void WriteInsertMethod(StringBuilder sb)
        {
            // The insert's return type comes from Functions. A value of "void" (any casing) makes
            // Insert a Sub with no Return keyword; any other value makes it a Function that
            // returns InsertUpdate's result.
            string returnType = Functions.GetInsertMethodReturnType(_table);
            string returnTypeWithReturnKeyWord = "Return ";

            if (returnType.ToLower() == "void")
            {
                returnTypeWithReturnKeyWord = string.Empty;
            }

            sb.Append(" \r\n");
            sb.Append("         ''' <summary>\r\n");
            sb.Append("         ''' Inserts a record \r\n");
            sb.Append("         ''' </summary> \r\n");

            // The same "void" test picks both the opening and the closing keyword below, so the
            // Sub or Function pair always matches.
            if (returnType.ToLower() == "void")
            {
                sb.Append("         Public Shared Sub Insert(ByVal " + _table.VariableObjName + " As " + _table.Name + ") \r\n");
            }
            else
            {
                sb.Append("         Public Shared Function Insert(ByVal " + _table.VariableObjName + " As " + _table.Name + ") As " + returnType + " \r\n");
            }

            if (_isUseStoredProcedure)
            {
                string storedProcName = Functions.GetStoredProcName(_table, StoredProcName.Insert, _spPrefixSuffixIndex, _storedProcPrefix, _storedProcSuffix);
                sb.Append("             Dim storedProcName As String = \"" + storedProcName + "\" \r\n");
                // False marks an insert. In stored-procedure mode the procedure name is passed as
                // a third argument, matching InsertUpdate's three-parameter signature in that
                // mode.
                sb.Append("             " + returnTypeWithReturnKeyWord + "InsertUpdate(" + _table.VariableObjName + ", False, storedProcName) \r\n");
            }
            else
            {
                sb.Append("             " + returnTypeWithReturnKeyWord + "InsertUpdate(" + _table.VariableObjName + ", False) \r\n");
            }

            if (returnType.ToLower() == "void")
            {
                sb.Append("         End Sub \r\n");
            }
            else
            {
                sb.Append("         End Function \r\n");
            }
        }

        void WriteUpdateMethod(StringBuilder sb)
        {
            sb.Append(" \r\n");
            sb.Append("         ''' <summary> \r\n");
            sb.Append("         ''' Updates a record \r\n");
            sb.Append("         ''' </summary> \r\n");
            // Passes True so InsertUpdate takes its update path; this wrapper only exists for
            // tables that are not key-only.
            sb.Append("         Public Shared Sub Update(" + _table.VariableObjName + " As " + _table.Name + ") \r\n");

            if (_isUseStoredProcedure)
            {
                string storedProcName = Functions.GetStoredProcName(_table, StoredProcName.Update, _spPrefixSuffixIndex, _storedProcPrefix, _storedProcSuffix);
                sb.Append("             Dim storedProcName As String = \"" + storedProcName + "\" \r\n");
                sb.Append("             InsertUpdate(" + _table.VariableObjName + ", True, storedProcName) \r\n");
            }
            else
            {
                sb.Append("             InsertUpdate(" + _table.VariableObjName + ", True) \r\n");
            }

            sb.Append("         End Sub \r\n");
        }

        void WriteInsertUpdateMethod(StringBuilder sb)
        {
            // The return type must come from the same call as in WriteInsertMethod, so
            // InsertUpdate's Sub or Function form matches what Insert expects.
            string returnType = Functions.GetInsertMethodReturnType(_table);

            sb.Append(" \r\n");

            // Four signatures come from two choices: the stored-procedure flag adds the procedure
            // name parameter, and a "void" return type makes it a Sub.
            if (_isUseStoredProcedure)
            {
                if (returnType.ToLower() == "void")
                {
                    sb.Append("         Private Shared Sub InsertUpdate(ByVal " + _table.VariableObjName + " As " + _table.Name + ", isUpdate As Boolean, storedProcName As String) \r\n");
                }
                else
                {
                    sb.Append("         Private Shared Function InsertUpdate(ByVal " + _table.VariableObjName + " As " + _table.Name + ", isUpdate As Boolean, storedProcName As String) As " + returnType + " \r\n");
                }
            }
            else
            {
                if (returnType.ToLower() == "void")
                {
                    sb.Append("         Private Shared Sub InsertUpdate(ByVal " + _table.VariableObjName + " As " + _table.Name + ", ByVal isUpdate As Boolean) \r\n");
                }
                else
                {
                    sb.Append("         Private Shared Function InsertUpdate(ByVal " + _table.VariableObjName + " As " + _table.Name + ", ByVal isUpdate As Boolean) As " + returnType + " \r\n");
                }
            }

            sb.Append("             Dim connection As SqlConnection = Dbase.GetConnection() \r\n");

            if (_isUseStoredProcedure)
            {
                sb.Append("             Dim command As SqlCommand = Dbase.GetCommand(storedProcName, connection) \r\n");
            }
            else
            {
                sb.Append("             Dim sql As String = String.Empty \r\n");
                sb.Append(" \r\n");
                // In SQL mode the statement is chosen at run time from isUpdate.
                sb.Append("             If isUpdate Then \r\n");

                if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
                {
                    sb.Append("                 sql = " + _table.Name + "Sql.Update() \r\n");
                }
                else
                { 
                    // For key-only tables the update branch leaves sql empty. No Update wrapper is
                    // generated for such tables, so only Insert reaches this private method.
                    sb.Append("                 ' does not support update \r\n");
                }

                sb.Append("             Else \r\n");
                sb.Append("                 sql = " + _table.Name + "Sql.Insert() \r\n");
                sb.Append("             End If \r\n");
                sb.Append(" \r\n");
                sb.Append("             Dim command As New SqlCommand(sql, connection) \r\n");
            }

            sb.Append(" \r\n");
            sb.Append("             Try \r\n");

            int counter = 0;

            // Each nullable column gets an Object local that starts as the property value. That
            // way it can later be swapped for DBNull without changing the property's type.
            foreach (Column column in _table.Columns)
            {
                if (column.IsNullable)
                {
                    sb.Append("             Dim " + column.NameCamelStyle + " As Object = " + _table.VariableObjName + "." + column.Name + " \r\n");
                    counter++;
                }
            }

            // Counts the locals only to decide whether a blank separator line is needed.
            if (counter > 0)
            {
                sb.Append(" \r\n");
            }

            foreach (Column column in _table.Columns)
            {
                if (column.IsNullable)
                {
                    // Strings are tested with IsNullOrEmpty, so an empty string is stored as NULL
                    // as well as Nothing.
                    if (column.SystemType.ToLower() == "string")
                    {
                        sb.Append("             If String.IsNullOrEmpty(" + _table.VariableObjName + "." + column.Name + ") Then \r\n");
                    }
                    else if (column.SystemType == "System.Xml.Linq.XElement")
                    {
                        sb.Append("             If " + _table.VariableObjName + "." + column.Name + " Is Nothing Then \r\n");
                    }
                    else
                    {
                        // If the property is a non-nullable value type, VB's "= Nothing" compares
                        // it with the type's default value, so for example 0 would be sent as
                        // DBNull.
                        sb.Append("             If " + _table.VariableObjName + "." + column.Name + " = Nothing Then \r\n");
                    }

                    sb.Append("                 " + column.NameCamelStyle + " = System.DBNull.Value \r\n");

                    // XML is sent as its string form, so a NULL stays DBNull rather than becoming
                    // DBNull's empty string.
                    if (column.SystemType == "System.Xml.Linq.XElement")
                    {
                        sb.Append("             Else \r\n");
                        sb.Append("                 " + column.NameCamelStyle + " = " + _table.VariableObjName + "." + column.Name + ".ToString() \r\n");
                    }

                    sb.Append("             End If \r\n");
                    sb.Append(" \r\n");
                }
            }
            
            // Primary keys are bound in three ways. If every key is auto-filled, all are bound
            // only on update, because an insert lets the database fill them. This branch also
            // covers a table with zero keys, which produces an empty "If isUpdate" block.
            if (_table.PrimaryKeyAutoFilledCount == _table.PrimaryKeyCount)
            {
                sb.Append("             ' for update only \r\n");
                sb.Append("             If isUpdate Then \r\n");

                foreach (Column column in _table.PrimaryKeyColumns)
                {
                    sb.Append("                 command.Parameters.AddWithValue(\"@" + column.NameCamelStyle + "\", " + _table.VariableObjName + "." + column.Name + ") \r\n");
                }

                sb.Append("             End If \r\n");
                sb.Append(" \r\n");
            }
            else if (_table.PrimaryKeyAutoFilledCount == 0)
            {
                // No key is auto-filled, so every key is bound for both insert and update.
                foreach (Column column in _table.PrimaryKeyColumns)
                {
                    sb.Append("             command.Parameters.AddWithValue(\"@" + column.NameCamelStyle + "\", " + _table.VariableObjName + "." + column.Name + ") \r\n");
                }
            }
            else
            {
                // Mixed keys, for example two keys with one auto-filled. Keys flagged
                // IsPrimaryKeyUnique are bound only on update; all others are bound on every call.
                sb.Append("             ' for update only \r\n");
                sb.Append("             If isUpdate Then \r\n");

                foreach (Column column in _table.PrimaryKeyColumns)
                {
                    if (column.IsPrimaryKeyUnique)
                    {
                        sb.Append("                 command.Parameters.AddWithValue(\"@" + column.NameCamelStyle + "\", " + _table.VariableObjName + "." + column.Name + ") \r\n");
                    }
                }

                sb.Append("             End If \r\n");
                sb.Append(" \r\n");

                foreach (Column column in _table.PrimaryKeyColumns)
                {
                    if (!column.IsPrimaryKeyUnique)
                    {
                        sb.Append("             command.Parameters.AddWithValue(\"@" + column.NameCamelStyle + "\", " + _table.VariableObjName + "." + column.Name + ") \r\n");
                    }
                }
            }

            // Non-key columns come next. Non-nullable values are passed straight from the object,
            // with XML converted by ToString. Nullable values are passed through the locals
            // prepared above, which now hold either the value or DBNull.
            foreach (Column column in _table.Columns)
            {
                if (!column.IsPrimaryKey)
                {
                    if (!column.IsNullable)
                    {
                        if (column.SystemType == "System.Xml.Linq.XElement")
                        {
                            sb.Append("             command.Parameters.AddWithValue(\"@" + column.NameCamelStyle + "\", " + _table.VariableObjName + "." + column.Name + ".ToString()) \r\n");
                        }
                        else
                        {
                            sb.Append("             command.Parameters.AddWithValue(\"@" + column.NameCamelStyle + "\", " + _table.VariableObjName + "." + column.Name + ") \r\n");
                        }
                    }
                    else
                    {
                        if (column.SystemType == "System.Xml.Linq.XElement")
                        {
                            // the local already holds the XML's string form or DBNull
                            sb.Append("             command.Parameters.AddWithValue(\"@" + column.NameCamelStyle + "\", " + column.NameCamelStyle + ") \r\n");
                        }
                        else
                        {
                            sb.Append("             command.Parameters.AddWithValue(\"@" + column.NameCamelStyle + "\", " + column.NameCamelStyle + ") \r\n");
                        }
                    }
                }
            }

            // Names the local that holds the returned key, e.g. "newlyCreatedCustomerID" when the
            // first key is CustomerID.
            string newlyCreatedId = "newlyCreated" + _table.FirstPrimaryKeyName;

            sb.Append(" \r\n");

            // The local starts as the object's current key, so an update returns that value
            // unchanged. An insert replaces it with ExecuteScalar's result, the first column of
            // the first row the insert statement returns, cast to the key's type.
            if (returnType != "void")
            {   
                sb.Append("             ' execute and return value \r\n");
                sb.Append("             Dim " + newlyCreatedId + " As " + _table.FirstPrimaryKeySystemType + " = " + _table.VariableObjName + "." + _table.FirstPrimaryKeyName + " \r\n");
                sb.Append(" \r\n");
                sb.Append("             If isUpdate Then \r\n");
                sb.Append("                 command.ExecuteNonQuery() \r\n");
                sb.Append("             Else \r\n");
                sb.Append("                 " + newlyCreatedId + " = DirectCast(command.ExecuteScalar(), " + _table.FirstPrimaryKeySystemType + ") \r\n");
                sb.Append("             End If \r\n");
            }
            else
            {
                sb.Append("             command.ExecuteNonQuery() \r\n");   
            }

            // The Return is placed inside the Try, so the Finally cleanup still runs after the
            // value is produced.
            if (returnType != "void")
            {
                sb.Append(" \r\n");
                sb.Append("             Return " + newlyCreatedId + " \r\n");
            }

            sb.Append("             Finally \r\n");
            sb.Append("             command.Dispose() \r\n");
            sb.Append("             connection.Close() \r\n");
            sb.Append("             connection.Dispose() \r\n");
            sb.Append("             End Try \r\n");

            if (returnType.ToLower() == "void")
            {
                sb.Append("         End Sub \r\n"); // end method
            }
            else
            {
                sb.Append("         End Function \r\n"); // end method
            }

            sb.Append(" \r\n");
        }

        void WriteDeleteMethod(StringBuilder sb)
        {
            sb.Append("         ''' <summary>\r\n");
            sb.Append("         ''' Deletes a record based on primary key(s) \r\n");
            sb.Append("         ''' </summary>\r\n");
            // Delete has no leading blank line of its own; it relies on InsertUpdate ending with
            // one, which holds because WriteMethods calls it right after.
            sb.Append("         Public Shared Sub Delete(" + Functions.GetCommaDelimitedPrimaryKeysAndType(_table, Language.VB) + ") \r\n");

            if (_isUseStoredProcedure)
            { 
                string storedProcName = Functions.GetStoredProcName(_table, StoredProcName.Delete, _spPrefixSuffixIndex, _storedProcPrefix, _storedProcSuffix);
                sb.Append("             Dim connection As SqlConnection = Dbase.GetConnection() \r\n");
                sb.Append("             Dim command As SqlCommand = Dbase.GetCommand(\"" + storedProcName + "\", connection) \r\n");
            }
            else
            {
                sb.Append("             Dim sql As String = " + _table.Name + "Sql.Delete() \r\n");
                sb.Append("             Dim connection As SqlConnection = Dbase.GetConnection() \r\n");
                sb.Append("             Dim command As SqlCommand = New SqlCommand(sql, connection) \r\n");
            }

            sb.Append(" \r\n");
            sb.Append("             Try \r\n");

            // Each key is bound from the VB argument with the same camel-case name, so these names
            // must match the parameter list generated in the Delete signature above.
            foreach (Column column in _table.PrimaryKeyColumns)
            {
                sb.Append("             command.Parameters.AddWithValue(\"@" + column.NameCamelStyle + "\", " + column.NameCamelStyle + ") \r\n");
            }

            sb.Append(" \r\n");
            sb.Append("             ' execute stored proc \r\n");
            sb.Append("             command.ExecuteNonQuery() \r\n");
            sb.Append("             Finally \r\n");
            sb.Append("             command.Dispose() \r\n");
            sb.Append("             connection.Close() \r\n");
            sb.Append("             connection.Dispose() \r\n");
            sb.Append("             End Try \r\n");
            sb.Append("         End Sub \r\n"); // end method
        }
    }
}
