/*
 * Writes a VB.NET source file that holds the base data-access class for one database table, and
 * builds all of it by joining strings. The parameterized constructor stores its settings in fields
 * and then calls Generate. Generate opens the output file, writes the Imports and Namespace
 * header, and hands off either to WriteMethods, which emits full ADO.NET bodies, or to
 * WriteMethodsExpress, which emits stubs that throw NotImplementedException. Every Write method
 * appends VB text to one shared StringBuilder, so the order of the calls is the order of members
 * in the generated class. The emitted methods call each other by name, so the set of helpers
 * written for each application type must stay in step with the callers written for that type.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using CodeGenAPI45.Code.Enum;
using CodeGenAPI45.Enum;

namespace CodeGenAPI45
{
    /// <summary>
    /// Generates the VB.NET DataLayerBase class of a table
    /// </summary>
    public class DataLayerBaseVB
    {
        // private fields
        private Table _table;
        /// <summary>
        /// These three fields are only handed on to Functions.WriteRelatedTableStringBuilder, which
        /// inserts related-table loading code into SelectByPrimaryKey, SelectAllDynamicWhere and
        /// the row-mapping function. No other member here reads them.
        /// </summary>
        private Tables _selectedTables;
        private DataTable _referencedTables;
        private string _nameSpace;
        private string _directory;
        private const string _fileExtension = ".vb";
        private TargetFramework _targetFramework;
        /// <summary>
        /// This flag picks one of two shapes for almost every generated member. When true, the code
        /// calls named stored procedures through Dbase.GetCommand. When false, it uses SQL text
        /// from the companion class named after the table followed by Sql, run through a plain
        /// SqlCommand.
        /// </summary>
        private bool _isUseStoredProcedure;
        /// <summary>
        /// The index, prefix and suffix are only passed to Functions.GetStoredProcName or
        /// GetStoredProcNameBy to build each stored procedure name that is embedded in the
        /// generated code.
        /// </summary>
        private int _spPrefixSuffixIndex;
        private string _storedProcPrefix;
        private string _storedProcSuffix;
        private const CodeGenAPI45.Enum.Language _language = CodeGenAPI45.Enum.Language.VB;
        /// <summary>
        /// _generateFrom, _appVersion and _appType decide which members are generated. Tables gets
        /// the full set and any other source gets only the select members. ProfessionalPlus gets
        /// working bodies and every other version gets stubs. ASPNET45 adds paging, counting,
        /// totals and search members, and ASPNETMVC changes the namespace and how nullable bit
        /// columns are handled.
        /// </summary>
        private DatabaseObjectToGenerateFrom _generateFrom;
        private ApplicationVersion _appVersion;
        private ApplicationType _appType;
        /// <summary>
        /// Holds the trimmed website name. It is read only when _appType is ASPNETMVC, to form the
        /// BusinessObject import.
        /// </summary>
        private string _websiteName;

        /// <summary>
        /// Default constructor
        /// </summary>
        public DataLayerBaseVB()
        {
        }

        /// <summary>
        /// Instantiates this class with Table, and namespace
        /// </summary>
        public DataLayerBaseVB(Table table, Tables selectedTables, DataTable referencedTables, string nameSpace, string path, TargetFramework targetFramework, bool isUseStoredProcedure, int spPrefixSuffixIndex, string storedProcPrefix, string storedProcSuffix, DatabaseObjectToGenerateFrom generateFrom, ApplicationVersion appVersion, ApplicationType appType = ApplicationType.ASPNET, string websiteName = "")
        {
            // Every argument is copied into a field before Generate runs, because Generate and all
            // Write methods read only these fields. Constructing the object is what produces the
            // file.
            this._table = table;
            this._selectedTables = selectedTables;
            this._referencedTables = referencedTables;
            this._nameSpace = nameSpace;
            // The path and the DataLayerBase directory constant are joined by plain concatenation.
            // Any separator between them must already be part of one of the two strings.
            this._directory = path + MyConstants.DirectoryDataLayerBase;
            this._targetFramework = targetFramework;
            this._isUseStoredProcedure = isUseStoredProcedure;
            this._spPrefixSuffixIndex = spPrefixSuffixIndex;
            this._storedProcPrefix = storedProcPrefix;
            this._storedProcSuffix = storedProcSuffix;
            this._generateFrom = generateFrom;
            this._appVersion = appVersion;
            this._appType = appType;
            // Trim is called on the argument itself, so callers must pass a non-null websiteName
            // even for application types that never use it.
            this._websiteName = websiteName.Trim();
            // Generate runs inside the constructor, so an I/O failure while creating the output
            // file surfaces as an exception from the constructor call. The parameterless
            // constructor leaves every field unset and writes nothing.
            Generate();
        }

        /// <summary>
        /// Builds the whole class in memory and writes it to disk once. The file name is the
        /// directory, the table name, WordDataLayerBase and .vb in that order. StreamWriter created
        /// from a path creates the file or truncates an existing one. If a Write method throws
        /// before sw.Write, the using block still closes the writer, leaving an empty file.
        /// </summary>
        private void Generate()
        {
            // get file path
            string filePath = this._directory + this._table.Name + MyConstants.WordDataLayerBase + _fileExtension;

            using (StreamWriter sw = new StreamWriter(filePath))
            {
                StringBuilder sb = new StringBuilder();

                sb.AppendLine("Imports System");
                sb.AppendLine("Imports System.Data");
                sb.AppendLine("Imports System.Data.SqlClient");

		// MVC output imports BusinessObject under the website name and declares a relative
		// namespace, which VB places under the project's root namespace. Every other application
		// type prefixes both the import and the namespace with _nameSpace.
		if (this._appType == ApplicationType.ASPNETMVC)
                {
                  sb.AppendLine("Imports " + this._websiteName + ".BusinessObject");
                  sb.AppendLine("");
                  sb.AppendLine("Namespace DataLayer.Base");
                }
                else
                {
                  sb.AppendLine("Imports " + this._nameSpace + ".BusinessObject");
                  sb.AppendLine("");
                  sb.AppendLine("Namespace " + this._nameSpace + ".DataLayer.Base");
                }

                sb.AppendLine("     ''' <summary>");
                sb.AppendLine("     ''' Base class for " + this._table.Name + "DataLayer.  Do not make changes to this class,");
                sb.AppendLine("     ''' instead, put additional code in the " + this._table.Name + "DataLayer class");
                sb.AppendLine("     ''' </summary>");
                // The class name is the table name plus WordDataLayerBase, the same stem Generate
                // uses for the file name, so each file holds exactly the class it is named after.
                sb.AppendLine("     Public Class " + this._table.Name + MyConstants.WordDataLayerBase);

                // write constructor
                WriteConstructor(sb);

                // Only ProfessionalPlus gets working method bodies. Every other ApplicationVersion
                // value takes the stub path, which emits similar public signatures whose bodies
                // throw NotImplementedException.
                if (this._appVersion == ApplicationVersion.ProfessionalPlus)
                {
                    // write methods
                    WriteMethods(sb);
                }
                else
                { // express version
                    WriteMethodsExpress(sb);
                }

                // These lines close the Class and Namespace blocks opened above. Each Write method
                // must therefore leave its own Function or Sub fully closed, or the generated file
                // will not compile.
                sb.AppendLine("     End Class");
                sb.AppendLine("End Namespace");

                // write to stream
                sw.Write(sb.ToString());                
            }
        }

        /// <summary>
        /// Emits an empty public parameterless constructor. Because Generate calls it before either
        /// method writer, it always comes first in the generated class.
        /// </summary>
        private void WriteConstructor(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         ' constructor");
            sb.AppendLine("         Public Sub New()");
            sb.AppendLine("         End Sub");
        }

        /// <summary>
        /// Chooses the members of the full version. A key-only table, where
        /// IsContainsPrimaryAndForeignKeyColumnsOnly is true, gets no SelectByPrimaryKey and no
        /// Update. Drop-down data needs exactly one primary key. ASPNET45 adds counting, paging,
        /// totals and search members. Any source other than Tables gets only SelectAll and
        /// SelectShared, and both branches end with CreateFromDataRowShared.
        /// </summary>
        private void WriteMethods(StringBuilder sb)
        {
            if (this._generateFrom == DatabaseObjectToGenerateFrom.Tables)
            {
                if (!this._table.IsContainsPrimaryAndForeignKeyColumnsOnly)
                {
                    WriteSelectByPrimaryKeyMethod(sb);
                }
                // The ASPNET45 members emitted here call GetRecordCountShared, the paging overload
                // of SelectShared, and AddSearchCommandParamsShared. Those helpers are written
                // only under the same ASPNET45 checks, here and in WriteSelectSharedMethod, so the
                // conditions must change together.
                if (this._appType == ApplicationType.ASPNET45)
                {
                    WriteGetRecordCountMethod(sb);
                    WriteGetRecordByCountMethods(sb);
                    WriteGetRecordCountSharedMethods(sb);
                    WriteGetRecordCountDynamicWhere(sb);
                    WriteSelectSkipAndTakeMethod(sb);
                    WriteSelectSkipAndTakeByMethods(sb);
                    WriteSelectSkipAndTakeDynamicWhereMethod(sb);
                    // SelectTotals reads one total column per money or decimal column, so it is
                    // emitted only when at least one such column exists.
                    if (this._table.IsContainsMoneyOrDecimalField)
                    {
                        WriteSelectTotalsMethod(sb);
                    }
                }
                WriteSelectAllMethod(sb);
                WriteSelectAllDynamicWhereMethod(sb);
                WriteCollectionByMethods(sb);
                // The drop-down method reads a single key column through FirstPrimaryKeyName.
                // Tables with a composite key, or with only key columns, skip it.
                if (!this._table.IsContainsPrimaryAndForeignKeyColumnsOnly &&
                    this._table.PrimaryKeyCount == 1)
                {
                    WriteSelectDropDownListData(sb);
                }
                // SelectShared is written after its callers. VB does not require members to be
                // declared before use, so this placement affects only the layout of the file.
                WriteSelectSharedMethod(sb);
                WriteInsertMethod(sb);
                if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
                {
                    WriteUpdateMethod(sb);
                }
                WriteInsertUpdateMethod(sb);
                WriteDeleteMethod(sb);
                // The generated GetRecordCountDynamicWhere and SelectSkipAndTakeDynamicWhere call
                // AddSearchCommandParamsShared. Both are also written only for ASPNET45, so the
                // helper exists whenever its callers do.
                if (this._appType == ApplicationType.ASPNET45)
                {
                    WriteAddSearchCommandParamsSharedMethod(sb);
                }
            }
            else
            {
                WriteSelectAllMethod(sb);
                WriteSelectSharedMethod(sb);
            }

            // SelectShared maps its rows with it for every application type
            WriteCreateFromDataRowSharedMethod(sb);
        }

        /// <summary>
        /// Emits SelectByPrimaryKey. The generated method takes one argument per key column, adds
        /// one command parameter per key, runs the query through Dbase.GetDbaseDataSet and maps
        /// only the first row of the first result table into a new object. When that table has no
        /// rows, the object stays Nothing and the method returns Nothing.
        /// </summary>
        private void WriteSelectByPrimaryKeyMethod(StringBuilder sb)
        {
            string storedProcName;
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Selects a record by primary key(s)");
            sb.AppendLine("         ''' </summary>");
            // The default branch and the ASPNET45 branch emit identical text. Every application
            // type other than ASPNET45 takes the default branch.
            switch (_appType)
            {
                default:
                    sb.AppendLine("         Public Shared Function SelectByPrimaryKey(" + Functions.GetCommaDelimitedPrimaryKeysAndType(this._table, CodeGenAPI45.Enum.Language.VB) + ") As " + this._table.Name);
                    if (_isUseStoredProcedure)
                    {
                        storedProcName = Functions.GetStoredProcName(_table, StoredProcName.SelectByPrimaryKey, this._spPrefixSuffixIndex, this._storedProcPrefix, this._storedProcSuffix);
                        sb.AppendLine("              Dim storedProcName As String = \"" + storedProcName + "\"");
                        sb.AppendLine("              Dim connection As SqlConnection = Dbase.GetConnection()");
                        sb.AppendLine("              Dim command As SqlCommand = Dbase.GetCommand(storedProcName, connection)");
                    }
                    else
                    {
                        sb.AppendLine("              Dim sql As String = " + _table.Name + "Sql.SelectByPrimaryKey()");
                        sb.AppendLine("              Dim connection As SqlConnection = Dbase.GetConnection()");
                        sb.AppendLine("              Dim command As New SqlCommand(sql, connection)");
                    }
                    break;
                case ApplicationType.ASPNET45:
                    sb.AppendLine("         Public Shared Function SelectByPrimaryKey(" + Functions.GetCommaDelimitedPrimaryKeysAndType(this._table, CodeGenAPI45.Enum.Language.VB) + ") As " + this._table.Name);
                    if (this._isUseStoredProcedure)
                    {
                        storedProcName = Functions.GetStoredProcName(this._table, StoredProcName.SelectByPrimaryKey, this._spPrefixSuffixIndex, this._storedProcPrefix, this._storedProcSuffix);
                        sb.AppendLine("              Dim storedProcName As String = \"" + storedProcName + "\"");
                        sb.AppendLine("              Dim connection As SqlConnection = Dbase.GetConnection()");
                        sb.AppendLine("              Dim command As SqlCommand = Dbase.GetCommand(storedProcName, connection)");
                    }
                    else
                    {
                        sb.AppendLine("              Dim sql As String = " + this._table.Name + "Sql.SelectByPrimaryKey()");
                        sb.AppendLine("              Dim connection As SqlConnection = Dbase.GetConnection()");
                        sb.AppendLine("              Dim command As New SqlCommand(sql, connection)");
                    }
                    break;
            }

            sb.AppendLine("");
            sb.AppendLine("              ' parameters");
            // Parameter names always use the column's camel-style name. When a key column has the
            // same name as its table, compared case-insensitively, the generated argument
            // reference gets a 1 appended to that camel name while the @ parameter name stays
            // unsuffixed.
            foreach (Column c in this._table.PrimaryKeyColumns)
            {
                if (c.Name.ToLower() == this._table.Name.ToLower())
                {
                    sb.AppendLine("              command.Parameters.AddWithValue(\"@" + c.NameCamelStyle + "\", " + c.NameCamelStyle + "1)");
                }
                else
                {
                    sb.AppendLine("              command.Parameters.AddWithValue(\"@" + c.NameCamelStyle + "\", " + c.NameCamelStyle + ")");
                }
            }

            sb.AppendLine("");
            sb.AppendLine("              Dim ds As DataSet = Dbase.GetDbaseDataSet(command)");
            sb.AppendLine("              Dim " + this._table.VariableObjName + " As " + this._table.Name + " = Nothing");
            sb.AppendLine("");
            sb.AppendLine("              If ds.Tables(0).Rows.Count > 0 Then");
            sb.AppendLine("                  " + this._table.VariableObjName + " = New " + this._table.Name + "()");

            // arrayIndex advances for every column in _table.Columns, not only for sysname ones,
            // and sysname columns are read by that ordinal position. Example: if the third column
            // in Columns is sysname, arrayIndex is 2 when it is reached and the generated code
            // reads Rows(0)(2). This relies on the result set listing its columns in the same
            // order as Columns.
            int arrayIndex = 0;
            foreach (Column c in this._table.Columns)
            {
                // A nullable column gets a DBNull check that falls back to Nothing. Under
                // ASPNETMVC, a nullable bit column skips the check and is assigned directly.
                // Non-nullable columns take the direct branch below, and so does every column when
                // the application type is none of the three named here.
                if ((c.IsNullable && (this._appType == ApplicationType.ASPNET ||
                    this._appType == ApplicationType.ASPNET45)) ||
                    (c.IsNullable && this._appType == ApplicationType.ASPNETMVC &&
                    c.SQLDataType != SQLType.bit))
                {
                    sb.AppendLine("");
                    if (c.IsForeignKey)
                    {
                        // Nullable foreign key branch. A sysname key is tested and read by
                        // ordinal, any other key by column name, and both are cast with DirectCast
                        // to SystemType. This branch has no XElement parsing.
                        if (c.SQLDataType == SQLType.sysname)
                        {
                            sb.AppendLine("                  If Not ds.Tables(0).Rows(0)(" + arrayIndex + ").Equals(System.DBNull.Value) Then");
                            sb.AppendLine("                      " + this._table.VariableObjName + "." + c.Name + " = DirectCast(ds.Tables(0).Rows(0)(" + arrayIndex + "), " + c.SystemType + ")");
                        }
                        else
                        {
                            sb.AppendLine("                  If Not ds.Tables(0).Rows(0)(\"" + c.Name + "\").Equals(System.DBNull.Value) Then");
                            sb.AppendLine("                      " + this._table.VariableObjName + "." + c.Name + " = DirectCast(ds.Tables(0).Rows(0)(\"" + c.Name + "\"), " + c.SystemType + ")");
                        }
                        sb.AppendLine("                  Else");
                        sb.AppendLine("                      " + this._table.VariableObjName + "." + c.Name + " = Nothing");
                        sb.AppendLine("                  End If");
                        sb.AppendLine("");
                    }
                    else
                    {
                        // Non-key nullable branch. The If test and the assignment are chosen
                        // separately but on the same sysname check. A sysname column is tested and
                        // read by ordinal, an XElement column is parsed from the field's string
                        // form, and every other type is cast directly.
                        if (c.SQLDataType == SQLType.sysname)
                        {
                            sb.AppendLine("                  If Not ds.Tables(0).Rows(0)(" + arrayIndex + ").Equals(System.DBNull.Value) Then");
                        }
                        else
                        {
                            sb.AppendLine("                  If Not ds.Tables(0).Rows(0)(\"" + c.Name + "\").Equals(System.DBNull.Value) Then");
                        }
                        if (c.SQLDataType == SQLType.sysname)
                        {
                            sb.AppendLine("                      " + this._table.VariableObjName + "." + c.Name + " = DirectCast(ds.Tables(0).Rows(0)(" + arrayIndex + "), " + c.SystemType + ")");
                        }
                        else if (c.SystemType == "System.Xml.Linq.XElement")
                        {
                            // XElement values are stored in the row as text, so they are rebuilt
                            // with XElement.Parse rather than cast.
                            sb.AppendLine("                      " + this._table.VariableObjName + "." + c.Name + " = System.Xml.Linq.XElement.Parse(ds.Tables(0).Rows(0)(\"" + c.Name + "\").ToString())");
                        }
                        else
                        {
                            sb.AppendLine("                      " + this._table.VariableObjName + "." + c.Name + " = DirectCast(ds.Tables(0).Rows(0)(\"" + c.Name + "\"), " + c.SystemType + ")");
                        }
                        sb.AppendLine("                  Else");
                        sb.AppendLine("                      " + this._table.VariableObjName + "." + c.Name + " = Nothing");
                        sb.AppendLine("                  End If");
                    }
                }
                else
                {
                    // Direct assignment with no DBNull check. A uniqueidentifier column whose
                    // system type is string is read with ToString, because a DirectCast from the
                    // Guid held in the row to String fails at run time.
                    if (c.SQLDataType == SQLType.sysname)
                    {
                        sb.AppendLine("                  " + this._table.VariableObjName + "." + c.Name + " = DirectCast(ds.Tables(0).Rows(0)(" + arrayIndex + "), " + c.SystemType + ")");
                    }
                    else if (c.SystemType == "System.Xml.Linq.XElement")
                    {
                        sb.AppendLine("                  " + this._table.VariableObjName + "." + c.Name + " = System.Xml.Linq.XElement.Parse(ds.Tables(0).Rows(0)(\"" + c.Name + "\").ToString())");
                    }
                    else if (c.StoredProcParameter == "uniqueidentifier" && c.SystemType.ToLower() == "string")
                    {
                        sb.AppendLine("                  " + this._table.VariableObjName + "." + c.Name + " = ds.Tables(0).Rows(0)(\"" + c.Name + "\").ToString()");
                    }
                    else
                    {
                        sb.AppendLine("                  " + this._table.VariableObjName + "." + c.Name + " = DirectCast(ds.Tables(0).Rows(0)(\"" + c.Name + "\"), " + c.SystemType + ")");
                    }
                }
                arrayIndex++;
            }

            sb.AppendLine("");
            // Related-table loading text is inserted before End If. It can therefore use the
            // populated object, and it is skipped when no row matched.
            Functions.WriteRelatedTableStringBuilder(this._table, sb, RelatedTablePart.DataLayerBaseWriteSelectByPrimaryKeyMethod, this._selectedTables, this._referencedTables, this._targetFramework, CodeGenAPI45.Enum.Language.VB);
            sb.AppendLine("              End If");
            sb.AppendLine("");
            sb.AppendLine("            command.Dispose()");
            sb.AppendLine("            connection.Close()");
            sb.AppendLine("            connection.Dispose()");
            sb.AppendLine("            ds.Dispose()");
            sb.AppendLine("");
            sb.AppendLine("            Return " + this._table.VariableObjName);
            sb.AppendLine("         End Function");
        }

        /// <summary>
        /// Emits GetRecordCount as a one-line delegation to GetRecordCountShared. The stored
        /// procedure form passes the procedure name with isUseStoredProc set to True. The SQL form
        /// passes Nothing for the name, False, and the text from the Sql class as dynamicSQL.
        /// Neither form passes a filter name, so the shared method adds no parameter.
        /// </summary>
        private void WriteGetRecordCountMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Gets the total number of records in the " + this._table.Name + " table");
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Shared Function GetRecordCount() As Integer");

            if (this._isUseStoredProcedure)
            {
                string sp = Functions.GetStoredProcName(this._table, StoredProcName.GetRecordCount, this._spPrefixSuffixIndex, this._storedProcPrefix, this._storedProcSuffix);
                sb.AppendLine("             Return GetRecordCountShared(\"" + sp + "\", Nothing, Nothing, True, Nothing)");
            }
            else
            {
                sb.AppendLine("             Dim sql As String = " + this._table.Name + "Sql.GetRecordCount()");
                sb.AppendLine("             Return GetRecordCountShared(Nothing, Nothing, Nothing, False, sql)");
            }

            sb.AppendLine("         End Function");
        }

        /// <summary>
        /// Emits one counting method per foreign key column. The param argument is the column's
        /// camel-style name, which is exactly the Case label GetRecordCountShared matches to add
        /// the @ parameter, so both sides must keep building it from NameCamelStyle. In SQL mode
        /// the value goes both to the Sql class method and, as paramValue, to the command.
        /// </summary>
        private void WriteGetRecordByCountMethods(StringBuilder sb)
        {
            foreach (Column c in this._table.Columns)
            {
                if (c.IsForeignKey)
                {
                    sb.AppendLine("");
                    sb.AppendLine("         ''' <summary>");
                    sb.AppendLine("         ''' Gets the total number of records in the " + this._table.Name + " table by " + c.Name);
                    sb.AppendLine("         ''' </summary>");
                    sb.AppendLine("         Public Shared Function GetRecordCountBy" + c.Name + "(" + c.NameCamelStyle + " As " + c.SystemType + ") As Integer");

                    if (this._isUseStoredProcedure)
                    {
                        string sp = Functions.GetStoredProcNameBy(this._table, c, this._spPrefixSuffixIndex, this._storedProcPrefix, this._storedProcSuffix, StoredProcName.GetRecordCountBy);
                        sb.AppendLine("             Return GetRecordCountShared(\"" + sp + "\", \"" + c.NameCamelStyle + "\", " + c.NameCamelStyle + ", True, Nothing)");
                    }
                    else
                    {
                        sb.AppendLine("             Dim sql As String = " + _table.Name + "Sql.GetRecordCountBy" + c.Name + "(" + c.NameCamelStyle + ")");
                        sb.AppendLine("             Return GetRecordCountShared(Nothing, \"" + c.NameCamelStyle + "\", " + c.NameCamelStyle + ", False, sql)");
                    }

                    sb.AppendLine("         End Function");
                }
            }
        }

        /// <summary>
        /// Emits the helper that every count method uses. It builds the command from storedProcName
        /// or from dynamicSQL according to isUseStoredProc. It adds at most one foreign key
        /// parameter chosen by param, then reads the integer column RecordCount from the first row.
        /// An empty result gives 0.
        /// </summary>
        private void WriteGetRecordCountSharedMethods(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         Public Shared Function GetRecordCountShared(Optional ByVal storedProcName As String = Nothing, Optional ByVal param As String = Nothing, Optional ByVal paramValue As Object = Nothing, Optional ByVal isUseStoredProc As Boolean = True, Optional ByVal dynamicSQL As String = Nothing) As Integer");
            sb.AppendLine("              Dim connection As SqlConnection = Dbase.GetConnection()");
            sb.AppendLine("              Dim command As SqlCommand");
            sb.AppendLine("");
            sb.AppendLine("              If isUseStoredProc Then");
            sb.AppendLine("                  command = Dbase.GetCommand(storedProcName, connection)");
            sb.AppendLine("              Else");
            sb.AppendLine("                  command = new SqlCommand(dynamicSQL, connection)");
            sb.AppendLine("              End If");

            // When the table has no foreign keys, no Select Case is written, so param and
            // paramValue are accepted but ignored. When it has some, a param that names no foreign
            // key falls to Case Else and adds nothing.
            if (this._table.ForeignKeyCount > 0)
            {
                sb.AppendLine("");
                sb.AppendLine("              ' parameters");
                sb.AppendLine("              Select Case param");

                foreach (Column c in this._table.Columns)
                {
                    if (c.IsForeignKey)
                    {
                        sb.AppendLine("                  Case \"" + c.NameCamelStyle + "\"");
                        sb.AppendLine("                      command.Parameters.AddWithValue(\"@" + c.NameCamelStyle + "\", paramValue)");
                    }
                }
                sb.AppendLine("                  Case Else");
                sb.AppendLine("                      Exit Select");
                sb.AppendLine("              End Select");
            }

            sb.AppendLine("");
            sb.AppendLine("              Dim ds As DataSet = Dbase.GetDbaseDataSet(command)");
            sb.AppendLine("              Dim recordCount As Integer = 0");
            sb.AppendLine("");
            sb.AppendLine("              If ds.Tables(0).Rows.Count > 0 Then");
            // DirectCast to Integer requires the count to come back as a SQL int. A bigint arrives
            // boxed as Long, and DirectCast does not convert it.
            sb.AppendLine("                  recordCount = DirectCast(ds.Tables(0).Rows(0)(\"RecordCount\"), Integer)");
            sb.AppendLine("              End If");
            sb.AppendLine("");
            sb.AppendLine("              command.Dispose()");
            sb.AppendLine("              connection.Close()");
            sb.AppendLine("              connection.Dispose()");
            sb.AppendLine("              ds.Dispose()");
            sb.AppendLine("");
            sb.AppendLine("              Return recordCount");
            sb.AppendLine("         End Function");
        }

        /// <summary>
        /// Emits a filtered count whose parameter list comes from
        /// Functions.GetCommaDelimitedParamsForSearchMethod. The body passes those arguments on to
        /// AddSearchCommandParamsShared in the order given by
        /// GetCommaDelimitedParamsForPassingToSearchMethod, so the two lists must match. The
        /// procedure name is computed first but written only in the stored procedure branch.
        /// </summary>
        private void WriteGetRecordCountDynamicWhere(StringBuilder sb)
        {
            string sp = Functions.GetStoredProcName(this._table, StoredProcName.GetRecordCountWhereDynamic, this._spPrefixSuffixIndex, this._storedProcPrefix, this._storedProcSuffix);
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Gets the total number of records in the " + this._table.Name + " table based on search parameters");
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Shared Function GetRecordCountDynamicWhere(" + Functions.GetCommaDelimitedParamsForSearchMethod(this._table, CodeGenAPI45.Enum.Language.VB) + ") As Integer");

            if (!this._isUseStoredProcedure)
            {
                sb.AppendLine("              Dim sql As String = " + this._table.Name + "Sql.GetRecordCountDynamicWhere()");
                sb.AppendLine("              Dim connection As SqlConnection = Dbase.GetConnection()");
                sb.AppendLine("              Dim command As SqlCommand = new SqlCommand(sql, connection)");
            }
            else
            {
                sb.AppendLine("              Dim storedProcName As String = \"" + sp + "\"");
                sb.AppendLine("              Dim connection As SqlConnection = Dbase.GetConnection()");
                sb.AppendLine("              Dim command As SqlCommand = Dbase.GetCommand(storedProcName, connection)");
            }

            sb.AppendLine("");
            sb.AppendLine("              ' search parameters");
            sb.AppendLine("              AddSearchCommandParamsShared(command, " + Functions.GetCommaDelimitedParamsForPassingToSearchMethod(this._table) + ")");
            sb.AppendLine("");
            sb.AppendLine("              Dim ds As DataSet = Dbase.GetDbaseDataSet(command)");
            sb.AppendLine("              Dim recordCount As Integer = 0");
            sb.AppendLine("");
            sb.AppendLine("              If ds.Tables(0).Rows.Count > 0 Then");
            sb.AppendLine("                  recordCount = DirectCast(ds.Tables(0).Rows(0)(\"RecordCount\"), Integer)");
            sb.AppendLine("              End If");
            sb.AppendLine("");
            sb.AppendLine("              command.Dispose()");
            sb.AppendLine("              connection.Close()");
            sb.AppendLine("              connection.Dispose()");
            sb.AppendLine("              ds.Dispose()");
            sb.AppendLine("");
            sb.AppendLine("              Return recordCount");
            sb.AppendLine("         End Function");
        }

        /// <summary>
        /// Emits a paging method that hands sortByExpression, start and ending to SelectShared. The
        /// two calls differ because the two ASPNET45 forms of SelectShared differ. The stored
        /// procedure form has isUseStoredProc and dynamicSQL before the paging arguments, and the
        /// SQL form goes straight from paramValue to sortByExpression.
        /// </summary>
        private void WriteSelectSkipAndTakeMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Selects " + this._table.Name + " records sorted by the sortByExpression and returns records between the start and end");
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Shared Function SelectSkipAndTake(sortByExpression As String, start As Integer, ending As Integer) As " + this._table.Name + MyConstants.WordCollection);

            if (this._isUseStoredProcedure)
            {
                string sp = Functions.GetStoredProcName(this._table, StoredProcName.SelectSkipAndTake, this._spPrefixSuffixIndex, this._storedProcPrefix, this._storedProcSuffix);
                sb.AppendLine("             Return SelectShared(\"" + sp + "\", Nothing, Nothing, True, Nothing, sortByExpression, start, ending)");
            }
            else
            {
                sb.AppendLine("             Dim sql As String = " + this._table.Name + "Sql.SelectSkipAndTake()");
                sb.AppendLine("             Return SelectShared(sql, Nothing, Nothing, sortByExpression, start, ending)");
            }
            sb.AppendLine("         End Function");
        }

        /// <summary>
        /// Emits one paging method per foreign key column. As with the count methods, the
        /// camel-style column name is passed as param so that SelectShared's Select Case adds the
        /// key as a parameter. In SQL mode the key value is also given to the matching Sql class
        /// method.
        /// </summary>
        private void WriteSelectSkipAndTakeByMethods(StringBuilder sb)
        {
            foreach (Column c in this._table.Columns)
            {
                if (c.IsForeignKey)
                {
                    sb.AppendLine("");
                    sb.AppendLine("         ''' <summary>");
                    sb.AppendLine("         ''' Selects records by " + c.Name + " as a collection (List) of " + this._table.Name + " sorted by the sortByExpression and returns the maximumRows (# of records) starting from the startRowIndex");
                    sb.AppendLine("         ''' </summary>");
                    sb.AppendLine("         Public Shared Function SelectSkipAndTakeBy" + c.Name + "(sortByExpression As String, start As Integer, ending As Integer, " + c.NameCamelStyle + " As " + c.SystemType + ") As " + this._table.Name + MyConstants.WordCollection);

                    if (this._isUseStoredProcedure)
                    {
                        string sp = Functions.GetStoredProcNameBy(this._table, c, this._spPrefixSuffixIndex, this._storedProcPrefix, this._storedProcSuffix, StoredProcName.SelectSkipAndTakeBy);
                        sb.AppendLine("             Return SelectShared(\"" + sp + "\", \"" + c.NameCamelStyle + "\", " + c.NameCamelStyle + ", True, Nothing, sortByExpression, start, ending)");
                    }
                    else
                    {
                        sb.AppendLine("             Dim sql As String = " + _table.Name + "Sql.SelectSkipAndTakeBy" + c.Name + "(" + c.NameCamelStyle + ")");
                        sb.AppendLine("             Return SelectShared(sql, \"" + c.NameCamelStyle + "\", " + c.NameCamelStyle + ", sortByExpression, start, ending)");
                    }

                    sb.AppendLine("         End Function");
                }
            }
        }

        private void WriteSelectSkipAndTakeDynamicWhereMethod(StringBuilder sb)
        {
            string sp = Functions.GetStoredProcName(this._table, StoredProcName.SelectSkipAndTakeWhereDynamic, this._spPrefixSuffixIndex, this._storedProcPrefix, this._storedProcSuffix);
            sb.AppendLine("");
            sb.AppendLine("         Public Shared Function SelectSkipAndTakeDynamicWhere(" + Functions.GetCommaDelimitedParamsForSearchMethod(this._table, CodeGenAPI45.Enum.Language.VB) + ", sortByExpression As String, start As Integer, ending  As Integer) As " + this._table.Name + MyConstants.WordCollection);

            if (!this._isUseStoredProcedure)
            {
                sb.AppendLine("              Dim sql As String = " + this._table.Name + "Sql.SelectSkipAndTakeDynamicWhere()");
                sb.AppendLine("              Dim connection As SqlConnection = Dbase.GetConnection()");
                sb.AppendLine("              Dim command As SqlCommand = new SqlCommand(sql, connection)");
            }
            else
            {
                sb.AppendLine("              Dim storedProcName As String = \"" + sp + "\"");
                sb.AppendLine("              Dim connection As SqlConnection = Dbase.GetConnection()");
                sb.AppendLine("              Dim command As SqlCommand = Dbase.GetCommand(storedProcName, connection)");
            }

            sb.AppendLine("");
            sb.AppendLine("              ' select, skip, take, sort parameters");
            sb.AppendLine("              command.Parameters.AddWithValue(\"@start\", start)");
            sb.AppendLine("              command.Parameters.AddWithValue(\"@end\", ending)");
            sb.AppendLine("              command.Parameters.AddWithValue(\"@sortByExpression\", sortByExpression)");

            sb.AppendLine("");
            sb.AppendLine("              ' search parameters");
            sb.AppendLine("              AddSearchCommandParamsShared(command, " + Functions.GetCommaDelimitedParamsForPassingToSearchMethod(this._table) + ")");
            sb.AppendLine("");
            sb.AppendLine("              Dim ds As DataSet = Dbase.GetDbaseDataSet(command)");
            sb.AppendLine("              Dim " + this._table.VariableObjCollectionName + " As " + this._table.Name + MyConstants.WordCollection + " = New " + this._table.Name + MyConstants.WordCollection + "()");
            sb.AppendLine("");
            sb.AppendLine("              If ds.Tables(0).Rows.Count > 0 Then");
            sb.AppendLine("                  For Each dr As DataRow in ds.Tables(0).Rows");
            sb.AppendLine("                      Dim " + this._table.VariableObjName + " As " + this._table.Name + " = Create" + this._table.Name + "FromDataRowShared(dr)");
            sb.AppendLine("                      " + this._table.VariableObjCollectionName + ".Add(" + this._table.VariableObjName + ")");
            sb.AppendLine("                  Next");
            sb.AppendLine("              End If");
            sb.AppendLine("");
            sb.AppendLine("              command.Dispose()");
            sb.AppendLine("              connection.Close()");
            sb.AppendLine("              connection.Dispose()");
            sb.AppendLine("              ds.Dispose()");
            sb.AppendLine("");
            sb.AppendLine("              Return " + this._table.VariableObjCollectionName);
            sb.AppendLine("         End Function");
        }

        /// <summary>
        /// Emits SelectTotals. The generated method reads one row and copies each money or decimal
        /// column's total, from a column named after it plus WordTotal, into the property of the
        /// same name. The object is created only when a row exists, so an empty result returns
        /// Nothing, and a DBNull total leaves that property at its default.
        /// </summary>
        private void WriteSelectTotalsMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Gets the grand total or sum of fields with a money of decimal data type");
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Shared Function SelectTotals() As " + this._table.Name);

            if (this._isUseStoredProcedure)
            {
                string sp = Functions.GetStoredProcName(_table, StoredProcName.SelectTotals, this._spPrefixSuffixIndex, this._storedProcPrefix, this._storedProcSuffix);
                sb.AppendLine("              Dim storedProcName As String = \"" + sp + "\"");
                sb.AppendLine("              Dim connection As SqlConnection = Dbase.GetConnection()");
                sb.AppendLine("              Dim command As SqlCommand = Dbase.GetCommand(storedProcName, connection)");
            }
            else
            {
                sb.AppendLine("              Dim sql  As String = " + this._table.Name + "Sql.SelectTotals()");
                sb.AppendLine("              Dim connection As SqlConnection = Dbase.GetConnection()");
                sb.AppendLine("              Dim command As SqlCommand = new SqlCommand(sql, connection)");
            }

            sb.AppendLine("");
            sb.AppendLine("              Dim ds As DataSet = Dbase.GetDbaseDataSet(command)");
            sb.AppendLine("              Dim " + this._table.VariableObjName + " As " + this._table.Name + " = Nothing");
            sb.AppendLine("");
            sb.AppendLine("              If ds.Tables(0).Rows.Count > 0 Then");
            sb.AppendLine("                  " + this._table.VariableObjName + " = New " + this._table.Name + "()");
            sb.AppendLine("");

            foreach (Column c in this._table.Columns)
            {
                if (c.IsMoneyOrDecimalField)
                {
                    sb.AppendLine("                 If Not DbNull.Value.Equals(ds.Tables(0).Rows(0)(\"" + c.Name + MyConstants.WordTotal + "\")) Then");
                    sb.AppendLine("                      " + this._table.VariableObjName + "." + c.Name + MyConstants.WordTotal + " = DirectCast(ds.Tables(0).Rows(0)(\"" + c.Name + MyConstants.WordTotal + "\"), " + c.SystemType + ")");
                    sb.AppendLine("                 End If");
                }
            }

            sb.AppendLine("              End If");
            sb.AppendLine("");
            sb.AppendLine("              command.Dispose()");
            sb.AppendLine("              connection.Close()");
            sb.AppendLine("              connection.Dispose()");
            sb.AppendLine("              ds.Dispose()");
            sb.AppendLine("");
            sb.AppendLine("              Return " + this._table.VariableObjName);
            sb.AppendLine("         End Function");
        }

        /// <summary>
        /// Emits SelectAll through SelectShared. String.Empty as param matches no Case in
        /// SelectShared, so no filter parameter is added. In SQL mode the argument count must fit
        /// SelectShared's SQL form, which takes three leading parameters under ASPNET45 and only
        /// the SQL text otherwise.
        /// </summary>
        private void WriteSelectAllMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Selects all " + this._table.Name);
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Shared Function SelectAll() As " + this._table.Name + MyConstants.WordCollection);

            if (this._isUseStoredProcedure)
            {
                string sp = Functions.GetStoredProcName(this._table, StoredProcName.SelectAll, this._spPrefixSuffixIndex, this._storedProcPrefix, this._storedProcSuffix);
                sb.AppendLine("             Return SelectShared(\"" + sp + "\", String.Empty, Nothing)");
            }
            else
            {
                sb.AppendLine("             Dim sql As String = " + this._table.Name + "Sql.SelectAll()");

                if (this._appType == ApplicationType.ASPNET45)
                {
                    sb.AppendLine("             Return SelectShared(sql, String.Empty, Nothing)");
                }
                else
                {
                    sb.AppendLine("             Return SelectShared(sql)");
                }
            }

            sb.AppendLine("         End Function");
        }

        /// <summary>
        /// Emits one of two unrelated SelectAllDynamicWhere methods. The stored procedure form
        /// takes typed filter arguments and maps rows inline. The SQL form takes raw WHERE text and
        /// delegates to SelectShared.
        /// </summary>
        private void WriteSelectAllDynamicWhereMethod(StringBuilder sb)
        {
            sb.AppendLine("");

            // Builds the signature and the AddWithValue lines in one pass, skipping binary and
            // spatial columns. Value-typed columns are declared as System.Nullable(Of T) so
            // callers can leave a filter unset. Example: an integer column and a string column
            // give one argument as System.Nullable of the integer type and one as the string type,
            // and RemoveLastComma then drops the trailing separator.
            if (this._isUseStoredProcedure)
            {
                StringBuilder strFilter = new StringBuilder();
                StringBuilder strParam = new StringBuilder();
                string sp = Functions.GetStoredProcName(_table, StoredProcName.SelectAllWhereDynamic, this._spPrefixSuffixIndex, this._storedProcPrefix, this._storedProcSuffix);
                foreach (Column c in this._table.Columns)
                {
                    if (!c.IsBinaryOrSpatialDataType)
                    {
                        if (!Functions.IsValueType(c))
                        {
                            strFilter.Append(c.NameCamelStyle + " As " + c.SystemType + ", ");
                        }
                        else
                        {
                            strFilter.Append(c.NameCamelStyle + " As System.Nullable(Of " + c.SystemType + "), ");
                        }
                        strParam.AppendLine("              command.Parameters.AddWithValue(\"@" + c.NameCamelStyle + "\", " + c.NameCamelStyle + ")");
                    }
                }
                sb.AppendLine("         ''' <summary>");
                sb.AppendLine("         ''' Selects records based on the passed filters as a collection (List) of " + this._table.Name + ".");
                sb.AppendLine("         ''' </summary>");
                sb.AppendLine("         Public Shared Function SelectAllDynamicWhere(" + Functions.RemoveLastComma(strFilter.ToString()) + ") As " + this._table.Name + MyConstants.WordCollection);
                sb.AppendLine("              Dim storedProcName As String = \"" + sp + "\"");
                sb.AppendLine("              Dim connection As SqlConnection = Dbase.GetConnection()");
                sb.AppendLine("              Dim command As SqlCommand = Dbase.GetCommand(storedProcName, connection)");
                sb.AppendLine("");
                sb.AppendLine("              ' parameters");
                sb.AppendLine(strParam.ToString());
                sb.AppendLine("");
                sb.AppendLine("              Dim ds As DataSet = Dbase.GetDbaseDataSet(command)");
                sb.AppendLine("              Dim " + this._table.VariableObjCollectionName + " As New " + this._table.Name + MyConstants.WordCollection + "()");
                sb.AppendLine("              Dim " + this._table.VariableObjName + " As " + this._table.Name);
                sb.AppendLine("");
                sb.AppendLine("              If ds.Tables(0).Rows.Count > 0 Then");
                sb.AppendLine("                 For Each dr As DataRow In ds.Tables(0).Rows");
                sb.AppendLine("                     " + this._table.VariableObjName + " = New " + this._table.Name + "()");
                // Rows are mapped inline here, not through CreateFromDataRowShared. The rules
                // match that function except that every nullable column gets a DBNull check,
                // including bit columns under ASPNETMVC. The arrayIndex ordinal rule for sysname
                // columns is the same as in SelectByPrimaryKey.
                int arrayIndex = 0;
                foreach (Column c in this._table.Columns)
                {
                    if (c.IsNullable)
                    {
                        sb.AppendLine("");
                        if (c.IsForeignKey)
                        {
                            if (c.SQLDataType == SQLType.sysname)
                            {
                                sb.AppendLine("                     If Not System.DbNull.Value.Equals(dr(" + arrayIndex + ")) Then");
                            }
                            else
                            {
                                sb.AppendLine("                     If Not System.DbNull.Value.Equals(dr(\"" + c.Name + "\")) Then");
                            }
                            if (c.SQLDataType == SQLType.sysname)
                            {
                                sb.AppendLine("                         " + this._table.VariableObjName + "." + c.Name + " = DirectCast(dr(" + arrayIndex + "), " + c.SystemType + ")");
                            }
                            else if (c.SystemType == "System.Xml.Linq.XElement")
                            {
                                sb.AppendLine("                         " + this._table.VariableObjName + "." + c.Name + " = System.Xml.Linq.XElement.Parse(dr(\"" + c.Name + "\").ToString())");
                            }
                            else if (c.SystemType.ToLower() == "string")
                            {
                                sb.AppendLine("                         " + this._table.VariableObjName + "." + c.Name + " = dr(\"" + c.Name + "\").ToString()");
                            }
                            else
                            {
                                sb.AppendLine("                         " + this._table.VariableObjName + "." + c.Name + " = DirectCast(dr(\"" + c.Name + "\"), " + c.SystemType + ")");
                            }
                            sb.AppendLine("                     Else");
                            sb.AppendLine("                         " + this._table.VariableObjName + "." + c.Name + " = Nothing");
                            sb.AppendLine("                     End If");
                            sb.AppendLine("");
                        }
                        else
                        {
                            if (c.SQLDataType == SQLType.sysname)
                            {
                                sb.AppendLine("                     If Not System.DbNull.Value.Equals(dr(" + arrayIndex + ")) Then");
                            }
                            else
                            {
                                sb.AppendLine("                     If Not System.DbNull.Value.Equals(dr(\"" + c.Name + "\")) Then");
                            }
                            if (c.SQLDataType == SQLType.sysname)
                            {
                                sb.AppendLine("                         " + this._table.VariableObjName + "." + c.Name + " = DirectCast(dr(" + arrayIndex + "), " + c.SystemType + ")");
                            }
                            else if (c.SystemType == "System.Xml.Linq.XElement")
                            {
                                sb.AppendLine("                         " + this._table.VariableObjName + "." + c.Name + " = System.Xml.Linq.XElement.Parse(dr(\"" + c.Name + "\").ToString())");
                            }
                            else if (c.SystemType.ToLower() == "string")
                            {
                                sb.AppendLine("                         " + this._table.VariableObjName + "." + c.Name + " = dr(\"" + c.Name + "\").ToString()");
                            }
                            else
                            {
                                sb.AppendLine("                         " + this._table.VariableObjName + "." + c.Name + " = DirectCast(dr(\"" + c.Name + "\"), " + c.SystemType + ")");
                            }
                            sb.AppendLine("                     Else");
                            sb.AppendLine("                         " + this._table.VariableObjName + "." + c.Name + " = Nothing");
                            sb.AppendLine("                     End If");
                        }
                    }
                    else
                    {
                        if (c.SQLDataType == SQLType.sysname)
                        {
                            sb.AppendLine("                     " + this._table.VariableObjName + "." + c.Name + " = DirectCast(dr(" + arrayIndex + "), " + c.SystemType + ")");
                        }
                        else if (c.SystemType == "System.Xml.Linq.XElement")
                        {
                            sb.AppendLine("                     " + this._table.VariableObjName + "." + c.Name + " = System.Xml.Linq.XElement.Parse(dr(\"" + c.Name + "\").ToString())");
                        }
                        else if (c.SystemType.ToLower() == "string")
                        {
                            sb.AppendLine("                     " + this._table.VariableObjName + "." + c.Name + " = dr(\"" + c.Name + "\").ToString()");
                        }
                        else
                        {
                            sb.AppendLine("                     " + this._table.VariableObjName + "." + c.Name + " = DirectCast(dr(\"" + c.Name + "\"), " + c.SystemType + ")");
                        }
                    }
                    arrayIndex++;
                }
                // Related-table text is placed inside the row loop, after the columns are set and
                // before the object is added, so it runs once per row.
                Functions.WriteRelatedTableStringBuilder(this._table, sb, RelatedTablePart.DataLayerBaseWriteSelectSharedMethod, this._selectedTables, this._referencedTables, this._targetFramework, CodeGenAPI45.Enum.Language.VB);
                sb.AppendLine("");
                sb.AppendLine("                     " + this._table.VariableObjCollectionName + ".Add(" + this._table.VariableObjName + ")");
                sb.AppendLine("                 Next");
                sb.AppendLine("              End If");
                sb.AppendLine("");
                sb.AppendLine("              command.Dispose()");
                sb.AppendLine("              connection.Close()");
                sb.AppendLine("              connection.Dispose()");
                sb.AppendLine("              ds.Dispose()");
                sb.AppendLine("");
                sb.AppendLine("              Return " + this._table.VariableObjCollectionName);
                sb.AppendLine("         End Function");
            }
            else
            {
                // The SQL form appends the caller's text after WHERE exactly as given, with no
                // parameters. The table is addressed as bracketed owner and name taken from
                // OwnerOriginal and NameOriginal, so names that need quoting still resolve in SQL
                // Server.
                sb.AppendLine("         ''' <summary>");
                sb.AppendLine("         ''' Selects records based on the passed filters as a collection (List) of " + this._table.Name + ".");
                sb.AppendLine("         ''' Pass in the where clause, you don't need to pass the WHERE keyword,");
                sb.AppendLine("         ''' e.g. \"ProductID = 1 AND ProductName LIKE '%steak%'\"");
                sb.AppendLine("         ''' </summary>");
                sb.AppendLine("         Public Shared Function SelectAllDynamicWhere(whereSql As String) As " + this._table.Name + MyConstants.WordCollection);
                sb.AppendLine("             Dim sql As String = \"SELECT * FROM [" + this._table.OwnerOriginal + "].[" + this._table.NameOriginal + "] WHERE \" & whereSql");

                if (this._appType == ApplicationType.ASPNET45)
                {
                    sb.AppendLine("             Return SelectShared(sql, String.Empty, Nothing)");
                }
                else
                {
                    sb.AppendLine("             Return SelectShared(sql)");
                }

                sb.AppendLine("         End Function");
            }
        }

        /// <summary>
        /// Emits one Select...CollectionBy method per foreign key column. A repeated referenced
        /// table gets a numeric suffix from one counter shared by all tables. Example: keys
        /// referencing Customer, Customer, Order, Customer yield CustomerCollectionBy names ending
        /// in Customer, Customer1, Order and Customer2. That holds when IsInCommaDelimitedList
        /// reports a name already recorded in duplicatedProcBy.
        /// </summary>
        private void WriteCollectionByMethods(StringBuilder sb)
        {
            StringBuilder duplicatedProcBy = new StringBuilder();
            int duplicateCounter = 0;
            foreach (Column c in this._table.Columns)
            {
                if (c.IsForeignKey)
                {
                    string functionNameDuplicateCounter = c.ForeignKeyTableName;
                    if (Functions.IsInCommaDelimitedList(duplicatedProcBy, c.ForeignKeyTableName))
                    {
                        duplicateCounter++;
                        functionNameDuplicateCounter += duplicateCounter.ToString();
                    }
                    // The procedure name is built for every foreign key, but it is written only
                    // when stored procedures are used.
                    var sp = Functions.GetStoredProcNameBy(_table, c, this._spPrefixSuffixIndex, this._storedProcPrefix, this._storedProcSuffix, StoredProcName.SelectAllBy);
                    sb.AppendLine("");
                    sb.AppendLine("         ''' <summary>");
                    sb.AppendLine("         ''' Selects all " + this._table.Name + " by " + c.ForeignKeyTableName + ", related to column " + c.Name);
                    sb.AppendLine("         ''' </summary>");
                    sb.AppendLine("         Public Shared Function Select" + this._table.Name + "CollectionBy" + functionNameDuplicateCounter + "(" + c.ForeignKeyColumnNameCamelStyle + " As " + c.ForeignKeySystemType + ") As " + this._table.Name + MyConstants.WordCollection);

                    if (this._isUseStoredProcedure)
                    {
                        // The filter name passed is the local column's camel name, which matches
                        // SelectShared's Case label. The value passed is the method argument,
                        // which is named after the referenced column, so the two names can differ.
                        sb.AppendLine("             Return SelectShared(\"" + sp + "\", \"" + c.NameCamelStyle + "\", " + c.ForeignKeyColumnNameCamelStyle + ")");
                    }
                    else
                    {
                        // The Sql class method uses the same suffixed name as the VB function.
                        // Duplicate references therefore resolve to the matching SelectAllBy
                        // variant there too.
                        sb.AppendLine("             Dim sql As String = " + this._table.Name + "Sql.SelectAllBy" + functionNameDuplicateCounter + "(" + c.ForeignKeyColumnNameCamelStyle + ")");

                        if (this._appType == ApplicationType.ASPNET45)
                        {
                            sb.AppendLine("             Return SelectShared(sql, \"" + c.NameCamelStyle + "\", " + c.ForeignKeyColumnNameCamelStyle + ")");
                        }
                        else
                        {
                            // Outside ASPNET45, the SQL form of SelectShared accepts only the SQL
                            // text. The key value reaches the database only through whatever
                            // SelectAllBy builds from its argument.
                            sb.AppendLine("             Return SelectShared(sql)");
                        }
                    }

                    sb.AppendLine("         End Function");

                    // The referenced table is recorded after its method is written, so the first
                    // column that references a given table gets no suffix.
                    duplicatedProcBy.Append(c.ForeignKeyTableName + ",");
                }
            }
        }

        /// <summary>
        /// Emits the drop-down data method. For each row, it fills only the first primary key and
        /// the DataTextField column of a new object and collects those objects. Other properties
        /// stay at their defaults. An empty result gives an empty collection.
        /// </summary>
        private void WriteSelectDropDownListData(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Selects " + this._table.FirstPrimaryKeyName + " and " + this._table.DataTextField + " columns for use with a DropDownList web control");
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Shared Function Select" + this._table.Name + MyConstants.WordDropDownListData + "() As " + this._table.Name + MyConstants.WordCollection);

            if (this._isUseStoredProcedure)
            {
                string sp = Functions.GetStoredProcName(this._table, StoredProcName.SelectDropDownListData, this._spPrefixSuffixIndex, this._storedProcPrefix, this._storedProcSuffix);
                sb.AppendLine("              Dim storedProcName As String = \"" + sp + "\"");
                sb.AppendLine("              Dim connection As SqlConnection = Dbase.GetConnection()");
                sb.AppendLine("              Dim command As SqlCommand = Dbase.GetCommand(storedProcName, connection)");
            }
            else
            {
                sb.AppendLine("              Dim sql As String = " + this._table.Name + "Sql.Select" + this._table.Name + MyConstants.WordDropDownListData + "()");
                sb.AppendLine("              Dim connection As SqlConnection = Dbase.GetConnection()");
                sb.AppendLine("              Dim command As SqlCommand = Dbase.GetCommand(connection, sql)");
            }

            sb.AppendLine("");
            sb.AppendLine("              Dim ds As DataSet = Dbase.GetDbaseDataSet(command)");
            sb.AppendLine("              Dim " + this._table.VariableObjCollectionName + " As New " + this._table.Name + MyConstants.WordCollection + "()");
            sb.AppendLine("              Dim " + this._table.VariableObjName + " As " + this._table.Name);
            sb.AppendLine("");
            sb.AppendLine("              If ds.Tables(0).Rows.Count > 0 Then");
            sb.AppendLine("                 For Each dr As DataRow In ds.Tables(0).Rows");
            sb.AppendLine("                     " + this._table.VariableObjName + " = New " + this._table.Name + "()");
            sb.AppendLine("                     " + this._table.VariableObjName + "." + this._table.FirstPrimaryKeyName + " = DirectCast(dr(\"" + this._table.FirstPrimaryKeyName + "\"), " + this._table.FirstPrimaryKeySystemType + ")");

            // A nullable text field is checked for DBNull and set to Nothing when absent. The key
            // column is always cast directly, because a primary key cannot be null.
            if (this._table.IsDataTextFieldNullable)
            {
                sb.AppendLine("");
                sb.AppendLine("                     If Not dr(\"" + this._table.DataTextField + "\").Equals(System.DBNull.Value) Then");
                sb.AppendLine("                         " + this._table.VariableObjName + "." + this._table.DataTextField + " = DirectCast(dr(\"" + this._table.DataTextField + "\"), " + this._table.DataTextFieldSystemType + ")");
                sb.AppendLine("                     Else");
                sb.AppendLine("                         " + this._table.VariableObjName + "." + this._table.DataTextField + " = Nothing");
                sb.AppendLine("                     End If");
            }
            else
            {
                sb.AppendLine("                     " + this._table.VariableObjName + "." + this._table.DataTextField + " = DirectCast(dr(\"" + this._table.DataTextField + "\"), " + this._table.DataTextFieldSystemType + ")");
            }

            sb.AppendLine("");
            sb.AppendLine("                     " + this._table.VariableObjCollectionName + ".Add(" + this._table.VariableObjName + ")");
            sb.AppendLine("                 Next");
            sb.AppendLine("              End If");
            sb.AppendLine("");
            sb.AppendLine("              command.Dispose()");
            sb.AppendLine("              connection.Close()");
            sb.AppendLine("              connection.Dispose()");
            sb.AppendLine("              ds.Dispose()");
            sb.AppendLine("");
            sb.AppendLine("              Return " + this._table.VariableObjCollectionName);
            sb.AppendLine("         End Function");
        }

        /// <summary>
        /// Emits SelectShared, the helper that most select methods delegate to. Its signature
        /// depends on the mode and on ASPNET45. Under ASPNET45 it adds optional paging arguments,
        /// and in stored procedure mode also isUseStoredProc and dynamicSQL, so the paging methods
        /// can supply SQL text or a procedure name through the same function.
        /// </summary>
        private void WriteSelectSharedMethod(StringBuilder sb)
        {
            sb.AppendLine("");

            if (this._isUseStoredProcedure)
            {
                if (this._appType == ApplicationType.ASPNET45)
                {
                    sb.AppendLine("         Public Shared Function SelectShared(storedProcName As String, param As String, paramValue As Object, Optional ByVal isUseStoredProc As Boolean = True, Optional ByVal dynamicSQL As String = Nothing, Optional ByVal sortByExpression As String = Nothing, Optional ByVal start As Integer? = Nothing, Optional ByVal ending As Integer? = Nothing) As " + this._table.Name + MyConstants.WordCollection);
                }
                else
                {
                    sb.AppendLine("         Public Shared Function SelectShared(storedProcName As String, param As String, paramValue As Object) As " + this._table.Name + MyConstants.WordCollection);
                }

                sb.AppendLine("              Dim connection As SqlConnection = Dbase.GetConnection()");
                sb.AppendLine("              Dim command As SqlCommand");
                sb.AppendLine("");

                // Only the ASPNET45 stored procedure form can switch to SQL text at run time.
                // Every other stored procedure form always calls Dbase.GetCommand with the
                // procedure name.
                if (this._appType == ApplicationType.ASPNET45)
                {
                    sb.AppendLine("              If isUseStoredProc Then");
                    sb.AppendLine("                  command = Dbase.GetCommand(storedProcName, connection)");
                    sb.AppendLine("              Else");
                    sb.AppendLine("                  command = new SqlCommand(dynamicSQL, connection)");
                    sb.AppendLine("              End If");
                }
                else
                {
                    sb.AppendLine("              command = Dbase.GetCommand(storedProcName, connection)");
                }

                if (this._appType == ApplicationType.ASPNET45)
                {
                    sb.AppendLine("");
                    sb.AppendLine("              ' select, skip, take, sort parameters");
                    // Paging parameters are added only when sortByExpression is non-empty and both
                    // start and ending are given. Example: SelectAll passes three arguments, so
                    // sortByExpression stays Nothing and the procedure receives no @start, @end or
                    // @sortByExpression.
                    sb.AppendLine("              If Not [String].IsNullOrEmpty(sortByExpression) AndAlso start IsNot Nothing AndAlso ending IsNot Nothing Then");
                    sb.AppendLine("                  command.Parameters.AddWithValue(\"@start\", start.Value)");
                    sb.AppendLine("                  command.Parameters.AddWithValue(\"@end\", ending.Value)");
                    sb.AppendLine("                  command.Parameters.AddWithValue(\"@sortByExpression\", sortByExpression)");
                    sb.AppendLine("              End If");
                }

                // One Case per foreign key, labelled with the camel-style column name that the By
                // methods pass as param. It adds @ plus that name with paramValue. Any other
                // param, including String.Empty from SelectAll, hits Case Else and adds nothing.
                if (this._table.ForeignKeyCount > 0)
                {
                    sb.AppendLine("");
                    sb.AppendLine("              ' parameters");
                    sb.AppendLine("              Select Case param");

                    foreach (Column c in this._table.Columns)
                    {
                        if (c.IsForeignKey)
                        {
                            sb.AppendLine("                  Case \"" + c.NameCamelStyle + "\"");
                            sb.AppendLine("                      command.Parameters.AddWithValue(\"@" + c.NameCamelStyle + "\", paramValue)");
                            sb.AppendLine("                      Exit Select");
                        }
                    }
                    sb.AppendLine("                  Case Else");
                    sb.AppendLine("                      Exit Select");
                    sb.AppendLine("              End Select");
                }
            }
            else
            {
                // In SQL mode without ASPNET45, the function takes only the SQL text and adds no
                // parameters, so callers must pass complete SQL.
                if (this._appType == ApplicationType.ASPNET45)
                {
                    sb.AppendLine("         Public Shared Function SelectShared(sql As String, param As String, paramValue As Object, Optional ByVal sortByExpression As String = Nothing, Optional ByVal start As Integer? = Nothing, Optional ByVal ending As Integer? = Nothing) As " + this._table.Name + MyConstants.WordCollection);
                }
                else
                {
                    sb.AppendLine("         Public Shared Function SelectShared(sql As String) As " + this._table.Name + MyConstants.WordCollection);
                }

                sb.AppendLine("              Dim connection As SqlConnection = Dbase.GetConnection()");
                sb.AppendLine("              Dim command As New SqlCommand(sql, connection)");

                if (this._appType == ApplicationType.ASPNET45)
                {
                    sb.AppendLine("");
                    sb.AppendLine("              ' select, skip, take, sort parameters");
                    sb.AppendLine("              If Not [String].IsNullOrEmpty(sortByExpression) AndAlso start IsNot Nothing AndAlso ending IsNot Nothing");
                    sb.AppendLine("                  command.Parameters.AddWithValue(\"@start\", start.Value)");
                    sb.AppendLine("                  command.Parameters.AddWithValue(\"@end\", ending.Value)");
                    sb.AppendLine("                  command.Parameters.AddWithValue(\"@sortByExpression\", sortByExpression)");
                    sb.AppendLine("              End If");

                    // In the ASPNET45 SQL form, the foreign key parameter is still added by name.
                    // The SQL text returned by the Sql class must therefore refer to the same @
                    // parameter.
                    if (this._table.ForeignKeyCount > 0)
                    {
                        sb.AppendLine("");
                        sb.AppendLine("              ' parameters");
                        sb.AppendLine("              Select Case param");

                        foreach (Column c in this._table.Columns)
                        {
                            if (c.IsForeignKey)
                            {
                                sb.AppendLine("                  Case \"" + c.NameCamelStyle + "\"");
                                sb.AppendLine("                      command.Parameters.AddWithValue(\"@" + c.NameCamelStyle + "\", paramValue)");
                                sb.AppendLine("                      Exit Select");
                            }
                        }
                        sb.AppendLine("                  Case Else");
                        sb.AppendLine("                      Exit Select");
                        sb.AppendLine("              End Select");
                    }
                }
            }

            // This tail is shared by every form. Each row goes through Create...FromDataRowShared,
            // which WriteMethods always emits, and an empty result returns an empty collection.
            sb.AppendLine("");
            sb.AppendLine("              Dim ds As DataSet = Dbase.GetDbaseDataSet(command)");
            sb.AppendLine("              Dim " + this._table.VariableObjCollectionName + " As New " + this._table.Name + MyConstants.WordCollection + "()");
            sb.AppendLine("");
            sb.AppendLine("              If ds.Tables(0).Rows.Count > 0 Then");
            sb.AppendLine("                 For Each dr As DataRow In ds.Tables(0).Rows");
            sb.AppendLine("                     Dim " + this._table.VariableObjName + " As " + this._table.Name + " = Create" + this._table.Name + "FromDataRowShared(dr)");
            sb.AppendLine("                     " + this._table.VariableObjCollectionName + ".Add(" + this._table.VariableObjName + ")");
            sb.AppendLine("                 Next");
            sb.AppendLine("              End If");
            sb.AppendLine("");
            sb.AppendLine("              command.Dispose()");
            sb.AppendLine("              connection.Close()");
            sb.AppendLine("              connection.Dispose()");
            sb.AppendLine("              ds.Dispose()");
            sb.AppendLine("");
            sb.AppendLine("              Return " + this._table.VariableObjCollectionName);

            sb.AppendLine("         End Function");
        }

        /// <summary>
        /// Emits Insert. Functions.GetInsertMethodReturnType decides its shape. A return type of
        /// void, compared case-insensitively, gives a Sub whose body calls InsertUpdate without
        /// Return. Any other value gives a Function that returns InsertUpdate's result. In both
        /// cases isUpdate is False.
        /// </summary>
        private void WriteInsertMethod(StringBuilder sb)
        {
            string returnType = Functions.GetInsertMethodReturnType(this._table);
            string strReturn = "Return ";
            if (returnType.ToLower() == "void")
            {
                strReturn = string.Empty;
            }
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Inserts a record");
            sb.AppendLine("         ''' </summary>");
            if (returnType.ToLower() == "void")
            {
                sb.AppendLine("         Public Shared Sub Insert(" + this._table.VariableObjName + " As " + this._table.Name + ")");
            }
            else
            {
                sb.AppendLine("         Public Shared Function Insert(" + this._table.VariableObjName + " As " + this._table.Name + ") As " + returnType);
            }

            if (this._isUseStoredProcedure)
            {
                string sp = Functions.GetStoredProcName(this._table, StoredProcName.Insert, this._spPrefixSuffixIndex, this._storedProcPrefix, this._storedProcSuffix);
                sb.AppendLine("             Dim storedProcName As String = \"" + sp + "\"");
                sb.AppendLine("             " + strReturn + "InsertUpdate(" + this._table.VariableObjName + ", False, storedProcName)");
            }
            else
            {
                sb.AppendLine("             " + strReturn + "InsertUpdate(" + this._table.VariableObjName + ", False)");
            }
            if (returnType.ToLower() == "void")
            {
                sb.AppendLine("         End Sub");
            }
            else
            {
                sb.AppendLine("         End Function");
            }
        }

        /// <summary>
        /// Emits Update as a Sub that forwards to InsertUpdate with isUpdate True, adding the
        /// procedure name in stored procedure mode. It is skipped for key-only tables, which have
        /// no non-key column to change.
        /// </summary>
        private void WriteUpdateMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Updates a record");
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Shared Sub Update(" + this._table.VariableObjName + " As " + this._table.Name + ")");

            if (this._isUseStoredProcedure)
            {
                string sp = Functions.GetStoredProcName(this._table, StoredProcName.Update, this._spPrefixSuffixIndex, this._storedProcPrefix, this._storedProcSuffix);
                sb.AppendLine("             Dim storedProcName As String = \"" + sp + "\"");
                sb.AppendLine("             InsertUpdate(" + this._table.VariableObjName + ", True, storedProcName)");
            }
            else
            {
                sb.AppendLine("             InsertUpdate(" + this._table.VariableObjName + ", True)");
            }
            sb.AppendLine("         End Sub");
        }

        /// <summary>
        /// Emits the private InsertUpdate that Insert and Update share. It builds the command from
        /// the procedure name or from the Sql class's Insert or Update text, swaps missing nullable
        /// values for DBNull, and adds the key and column parameters. It then runs the command,
        /// returning the first key when the insert return type is not void.
        /// </summary>
        private void WriteInsertUpdateMethod(StringBuilder sb)
        {
            string returnType = Functions.GetInsertMethodReturnType(this._table);

            sb.AppendLine("");

            if (this._isUseStoredProcedure)
            {
                if (returnType.ToLower() == "void")
                {
                    sb.AppendLine("         Private Shared Sub InsertUpdate(ByVal " + this._table.VariableObjName + " As " + this._table.Name + ", isUpdate As Boolean, storedProcName As String)");
                }
                else
                {
                    sb.AppendLine("         Private Shared Function InsertUpdate(ByVal " + this._table.VariableObjName + " As " + this._table.Name + ", isUpdate As Boolean, storedProcName As String) As " + returnType);
                }
            }
            else
            {
                if (returnType.ToLower() == "void")
                {
                    sb.AppendLine("         Private Shared Sub InsertUpdate(ByVal " + this._table.VariableObjName + " As " + this._table.Name + ", ByVal isUpdate As Boolean)");
                }
                else
                {
                    sb.AppendLine("         Private Shared Function InsertUpdate(ByVal " + this._table.VariableObjName + " As " + this._table.Name + ", ByVal isUpdate As Boolean) As " + returnType);
                }
            }

            sb.AppendLine("             Dim connection As SqlConnection = Dbase.GetConnection()");
            if (this._isUseStoredProcedure)
            {
                sb.AppendLine("             Dim command As SqlCommand = Dbase.GetCommand(storedProcName, connection)");
            }
            else
            {
                sb.AppendLine("             Dim sql As String = String.Empty");
                sb.AppendLine("");
                sb.AppendLine("             If isUpdate Then");
                sb.AppendLine("                 sql = " + this._table.Name + "Sql.Update()");
                sb.AppendLine("             Else");
                sb.AppendLine("                 sql = " + this._table.Name + "Sql.Insert()");
                sb.AppendLine("             End If");
                sb.AppendLine("");
                sb.AppendLine("             Dim command As New SqlCommand(sql, connection)");
            }

            sb.AppendLine("");
            // Each nullable column gets a local Object named after the column that holds its
            // property value, so it can be replaced by DBNull below. MVC bit columns are left out
            // here and in the next loop because they are sent straight from the property. counter
            // only decides whether a blank line follows these declarations.
            int counter = 0;
            foreach (Column c in this._table.Columns)
            {
                if (c.IsNullable)
                {
                    if (this._appType != ApplicationType.ASPNETMVC ||
                        c.SQLDataType != SQLType.bit)
                    {
                        sb.AppendLine("             Dim " + c.NameCamelStyle + " As Object = " + this._table.VariableObjName + "." + c.Name);
                        counter++;
                    }
                }
            }
            if (counter > 0)
            {
                sb.AppendLine("");
            }

            foreach (Column c in this._table.Columns)
            {
                if (c.IsNullable)
                {
                    if (this._appType != ApplicationType.ASPNETMVC ||
                        c.SQLDataType != SQLType.bit)
                    {
                        // Strings count as missing when null or empty, and other types when
                        // Nothing. Example: a nullable string column holding an empty string is
                        // sent as DBNull, not as an empty value.
                        if (c.SystemType.ToLower() == "string")
                        {
                            sb.AppendLine("             If String.IsNullOrEmpty(" + this._table.VariableObjName + "." + c.Name + ") Then");
                        }
                        else
                        {
                            sb.AppendLine("             If " + this._table.VariableObjName + "." + c.Name + " Is Nothing Then");
                        }
                        sb.AppendLine("                 " + c.NameCamelStyle + " = System.DBNull.Value");
                        sb.AppendLine("             End If");
                        sb.AppendLine("");
                    }
                }
            }

            // Key parameters depend on how many keys the database fills itself. When all are
            // auto-filled, keys are added only for updates. When none are, every key is always
            // added. In the mixed case, keys flagged IsPrimaryKeyUnique are added only for updates
            // and the rest always. Example: one identity key gives an @ parameter on update only.
            if (this._table.PrimaryKeyAutoFilledCount == this._table.PrimaryKeyCount)
            {
                sb.AppendLine("             ' for update only");
                sb.AppendLine("             If isUpdate Then");
                foreach (Column c in this._table.PrimaryKeyColumns)
                {
                    sb.AppendLine("                 command.Parameters.AddWithValue(\"@" + c.NameCamelStyle + "\", " + this._table.VariableObjName + "." + c.Name + ")");
                }
                sb.AppendLine("             End If");
                sb.AppendLine("");
            }
            else if (this._table.PrimaryKeyAutoFilledCount == 0)
            {
                foreach (Column c in this._table.PrimaryKeyColumns)
                {
                    sb.AppendLine("             command.Parameters.AddWithValue(\"@" + c.NameCamelStyle + "\", " + this._table.VariableObjName + "." + c.Name + ")");
                }
            }
            else // auto incremented columns exist
            {
                sb.AppendLine("             ' for update only");
                sb.AppendLine("             If isUpdate Then");
                foreach (Column c in this._table.PrimaryKeyColumns)
                {
                    if (c.IsPrimaryKeyUnique)
                    {
                        sb.AppendLine("                 command.Parameters.AddWithValue(\"@" + c.NameCamelStyle + "\", " + this._table.VariableObjName + "." + c.Name + ")");
                    }
                }
                sb.AppendLine("             End If");
                sb.AppendLine("");
                foreach (Column c in this._table.PrimaryKeyColumns)
                {
                    if (!c.IsPrimaryKeyUnique)
                    {
                        sb.AppendLine("             command.Parameters.AddWithValue(\"@" + c.NameCamelStyle + "\", " + this._table.VariableObjName + "." + c.Name + ")");
                    }
                }
            }
            foreach (Column c in this._table.Columns)
            {
                // the stored procedures take no identity, computed, newid() or getdate() column
                if (!c.IsPrimaryKey && !(this._isUseStoredProcedure && (c.IsIdentity || c.IsComputed || c.IsUniqueIdWithNewId || c.IsDateWithGetDate)))
                {
                    // Non-nullable values go straight from the property. XElement properties are
                    // sent as their string form.
                    if (!c.IsNullable)
                    {
                        if (c.SystemType == "System.Xml.Linq.XElement")
                        {
                            sb.AppendLine("             command.Parameters.AddWithValue(\"@" + c.NameCamelStyle + "\", " + this._table.VariableObjName + "." + c.Name + ".ToString())");
                        }
                        else
                        {
                            sb.AppendLine("             command.Parameters.AddWithValue(\"@" + c.NameCamelStyle + "\", " + this._table.VariableObjName + "." + c.Name + ")");
                        }
                    }
                    else
                    {
                        // A nullable XElement local may already hold DBNull, so it is converted to
                        // a string only when it does not.
                        if (c.SystemType == "System.Xml.Linq.XElement")
                        {
                            sb.AppendLine("             command.Parameters.AddWithValue(\"@" + c.NameCamelStyle + "\", If(" + c.NameCamelStyle + " Is System.DBNull.Value, " + c.NameCamelStyle + ", " + c.NameCamelStyle + ".ToString()))");
                        }
                        else
                        {
                            // Under ASPNETMVC a nullable bit column has no local copy, so its
                            // property is passed directly.
                            if (this._appType == ApplicationType.ASPNETMVC &&
                                c.SQLDataType == SQLType.bit)
                            {
                                sb.AppendLine("             command.Parameters.AddWithValue(\"@" + c.NameCamelStyle + "\", " + this._table.VariableObjName + "." + c.Name + ")");
                            }
                            else
                            {
                                sb.AppendLine("             command.Parameters.AddWithValue(\"@" + c.NameCamelStyle + "\", " + c.NameCamelStyle + ")");
                            }
                        }
                    }
                }
            }
            // The return variable starts as the object's current first key, so an update returns
            // that key unchanged. On insert it is replaced by the first column of the first row
            // from ExecuteScalar. The insert SQL or procedure must return the new key as exactly
            // the first key's type for DirectCast to succeed.
            string newlyCreatedVarName = "newlyCreated" + this._table.FirstPrimaryKeyName;
            sb.AppendLine("");
            if (returnType != "void")
            {
                sb.AppendLine("             ' execute and return value");
                sb.AppendLine("             Dim " + newlyCreatedVarName + " As " + this._table.FirstPrimaryKeySystemType + " = " + this._table.VariableObjName + "." + this._table.FirstPrimaryKeyName);
                sb.AppendLine("");
                sb.AppendLine("             If isUpdate Then");
                sb.AppendLine("                 command.ExecuteNonQuery()");
                sb.AppendLine("             Else");
                sb.AppendLine("                 " + newlyCreatedVarName + " = DirectCast(command.ExecuteScalar(), " + this._table.FirstPrimaryKeySystemType + ")");
                sb.AppendLine("             End If");
            }
            else
            {
                sb.AppendLine("             command.ExecuteNonQuery()");
            }
            sb.AppendLine("");
            sb.AppendLine("             command.Dispose()");
            sb.AppendLine("             connection.Close()");
            sb.AppendLine("             connection.Dispose()");
            // The generated Return is emitted only for non-void return types, after the command
            // and connection are disposed. The local value stays valid after disposal.
            if (returnType != "void")
            {
                sb.AppendLine("");
                sb.AppendLine("             Return " + newlyCreatedVarName);
            }
            if (returnType.ToLower() == "void")
            {
                sb.AppendLine("         End Sub");
            }
            else
            {
                sb.AppendLine("         End Function");
            }
            sb.AppendLine("");
        }

        /// <summary>
        /// Emits Delete, taking the same key arguments as SelectByPrimaryKey and using the same
        /// rule that adds 1 to a key named like its table. The generated Try/Finally disposes the
        /// command and closes the connection even when ExecuteNonQuery throws.
        /// </summary>
        private void WriteDeleteMethod(StringBuilder sb)
        {
            // No leading blank line is written because WriteInsertUpdateMethod, which always runs
            // just before, ends its output with one.
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Deletes a record based on primary key(s)");
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Shared Sub Delete(" + Functions.GetCommaDelimitedPrimaryKeysAndType(this._table, CodeGenAPI45.Enum.Language.VB) + ")");

            if (this._isUseStoredProcedure)
            {
                string sp = Functions.GetStoredProcName(this._table, StoredProcName.Delete, this._spPrefixSuffixIndex, this._storedProcPrefix, this._storedProcSuffix);
                sb.AppendLine("             Dim connection As SqlConnection = Dbase.GetConnection()");
                sb.AppendLine("             Dim command As SqlCommand = Dbase.GetCommand(\"" + sp + "\", connection)");
            }
            else
            {
                sb.AppendLine("             Dim sql As String = " + this._table.Name + "Sql.Delete()");
                sb.AppendLine("             Dim connection As SqlConnection = Dbase.GetConnection()");
                sb.AppendLine("             Dim command As SqlCommand = New SqlCommand(sql, connection)");

            }
            sb.AppendLine("");

            foreach (Column c in this._table.PrimaryKeyColumns)
            {
                if (c.Name.ToLower() == this._table.Name.ToLower())
                {
                    sb.AppendLine("             command.Parameters.AddWithValue(\"@" + c.NameCamelStyle + "\", " + c.NameCamelStyle + "1)");
                }
                else
                {
                    sb.AppendLine("             command.Parameters.AddWithValue(\"@" + c.NameCamelStyle + "\", " + c.NameCamelStyle + ")");
                }
            }

            sb.AppendLine("");
            sb.AppendLine("             ' execute stored proc");
            sb.AppendLine("             Try");
            sb.AppendLine("                 command.ExecuteNonQuery()");
            sb.AppendLine("             Finally");
            sb.AppendLine("                 command.Dispose()");
            sb.AppendLine("                 connection.Close()");
            sb.AppendLine("                 connection.Dispose()");
            sb.AppendLine("             End Try");
            sb.AppendLine("         End Sub");
        }

        /// <summary>
        /// Emits AddSearchCommandParamsShared. The per-column If blocks are collected in
        /// sbAddParams and appended after the header. Every non-binary, non-spatial column gets a
        /// parameter: the argument when it is present, or DBNull when the string is empty or the
        /// value is Nothing. The statement therefore always receives every search parameter.
        /// </summary>
        private void WriteAddSearchCommandParamsSharedMethod(StringBuilder sb)
        {
            StringBuilder sbAddParams = new StringBuilder();

            foreach (Column c in this._table.Columns)
            {
                if (!c.IsBinaryOrSpatialDataType)
                {
                    string fieldType = Functions.GetFieldType(c);
                    // Only a field type of exactly String gets the IsNullOrEmpty test. Every other
                    // type is tested with Is Nothing, which relies on
                    // GetCommaDelimitedParamsForSearchMethod declaring value types as nullable.
                    if (fieldType == "String")
                    {
                        sbAddParams.AppendLine("              If Not [String].IsNullOrEmpty(" + c.NameCamelStyle + ") Then");
                    }
                    else
                    {
                        sbAddParams.AppendLine("              If Not " + c.NameCamelStyle + " Is Nothing Then");
                    }
                    sbAddParams.AppendLine("                  command.Parameters.AddWithValue(\"@" + c.NameCamelStyle + "\", " + c.NameCamelStyle + ")");
                    sbAddParams.AppendLine("              Else");
                    sbAddParams.AppendLine("                  command.Parameters.AddWithValue(\"@" + c.NameCamelStyle + "\", System.DBNull.Value)");
                    sbAddParams.AppendLine("              End If");
                    sbAddParams.AppendLine("");
                }
            }

            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Adds search parameters to the Command object");
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Private Shared Sub AddSearchCommandParamsShared(command As SqlCommand, " + Functions.GetCommaDelimitedParamsForSearchMethod(this._table, CodeGenAPI45.Enum.Language.VB) + ")");
            sb.Append(sbAddParams.ToString());
            sb.AppendLine("         End Sub");
        }

        /// <summary>
        /// Emits the private row-to-object function used by SelectShared and
        /// SelectSkipAndTakeDynamicWhere. It applies the nullability rules of SelectByPrimaryKey
        /// but reads from the DataRow it is given. Every string-typed column is read with ToString,
        /// not only uniqueidentifier ones, and related-table text runs before the object is
        /// returned.
        /// </summary>
        private void WriteCreateFromDataRowSharedMethod(StringBuilder sb)
        {
            int arrayIndex = 0;
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Creates a " + this._table.Name + " object from the passed data row");
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Private Shared Function Create" + this._table.Name + "FromDataRowShared(dr As DataRow) As " + this._table.Name);
            sb.AppendLine("             Dim " + this._table.VariableObjName + " As " + this._table.Name + " = New " + this._table.Name + "()");
            sb.AppendLine("");
            foreach (Column c in this._table.Columns)
            {
                // Same rule as in SelectByPrimaryKey: nullable columns get a DBNull check, except
                // bit columns under ASPNETMVC, and columns under other application types are
                // assigned directly.
                if ((c.IsNullable && (this._appType == ApplicationType.ASPNET ||
                    this._appType == ApplicationType.ASPNET45)) ||
                    (c.IsNullable && this._appType == ApplicationType.ASPNETMVC &&
                    c.SQLDataType != SQLType.bit))
                {
                    sb.AppendLine("");
                    if (c.IsForeignKey)
                    {
                        if (c.SQLDataType == SQLType.sysname)
                        {
                            sb.AppendLine("             If Not DbNull.Value.Equals(dr(" + arrayIndex + ")) Then");
                        }
                        else
                        {
                            sb.AppendLine("             If Not DbNull.Value.Equals(dr(\"" + c.Name + "\")) Then");
                        }
                        if (c.SQLDataType == SQLType.sysname)
                        {
                            sb.AppendLine("                 " + this._table.VariableObjName + "." + c.Name + " = DirectCast(dr(" + arrayIndex + "), " + c.SystemType + ")");
                        }
                        else if (c.SystemType == "System.Xml.Linq.XElement")
                        {
                            sb.AppendLine("                 " + this._table.VariableObjName + "." + c.Name + " = System.Xml.Linq.XElement.Parse(dr(\"" + c.Name + "\").ToString())");
                        }
                        else if (c.SystemType.ToLower() == "string")
                        {
                            sb.AppendLine("                 " + this._table.VariableObjName + "." + c.Name + " = dr(\"" + c.Name + "\").ToString()");
                        }
                        else
                        {
                            sb.AppendLine("                 " + this._table.VariableObjName + "." + c.Name + " = DirectCast(dr(\"" + c.Name + "\"), " + c.SystemType + ")");
                        }
                        sb.AppendLine("             Else");
                        sb.AppendLine("                 " + this._table.VariableObjName + "." + c.Name + " = Nothing");
                        sb.AppendLine("             End If");
                        sb.AppendLine("");
                    }
                    else
                    {
                        if (c.SQLDataType == SQLType.sysname)
                        {
                            sb.AppendLine("             If Not DbNull.Value.Equals(dr(" + arrayIndex + ")) Then");
                        }
                        else
                        {
                            sb.AppendLine("             If Not DbNull.Value.Equals(dr(\"" + c.Name + "\")) Then");
                        }
                        if (c.SQLDataType == SQLType.sysname)
                        {
                            sb.AppendLine("                 " + this._table.VariableObjName + "." + c.Name + " = DirectCast(dr(" + arrayIndex + "), " + c.SystemType + ")");
                        }
                        else if (c.SystemType == "System.Xml.Linq.XElement")
                        {
                            sb.AppendLine("                 " + this._table.VariableObjName + "." + c.Name + " = System.Xml.Linq.XElement.Parse(dr(\"" + c.Name + "\").ToString())");
                        }
                        else if (c.SystemType.ToLower() == "string")
                        {
                            sb.AppendLine("                 " + this._table.VariableObjName + "." + c.Name + " = dr(\"" + c.Name + "\").ToString()");
                        }
                        else
                        {
                            sb.AppendLine("                 " + this._table.VariableObjName + "." + c.Name + " = DirectCast(dr(\"" + c.Name + "\"), " + c.SystemType + ")");
                        }
                        sb.AppendLine("             Else");
                        sb.AppendLine("                 " + this._table.VariableObjName + "." + c.Name + " = Nothing");
                        sb.AppendLine("             End If");
                    }
                }
                else
                {
                    if (c.SQLDataType == SQLType.sysname)
                    {
                        sb.AppendLine("             " + this._table.VariableObjName + "." + c.Name + " = DirectCast(dr(" + arrayIndex + "), " + c.SystemType + ")");
                    }
                    else if (c.SystemType == "System.Xml.Linq.XElement")
                    {
                        sb.AppendLine("             " + this._table.VariableObjName + "." + c.Name + " = System.Xml.Linq.XElement.Parse(dr(\"" + c.Name + "\").ToString())");
                    }
                    else if (c.SystemType.ToLower() == "string")
                    {
                        sb.AppendLine("             " + this._table.VariableObjName + "." + c.Name + " = dr(\"" + c.Name + "\").ToString()");
                    }
                    else
                    {
                        sb.AppendLine("             " + this._table.VariableObjName + "." + c.Name + " = DirectCast(dr(\"" + c.Name + "\"), " + c.SystemType + ")");
                    }
                }
                // The ordinal used for sysname columns is the column's position in _table.Columns.
                // The DataRow must list its columns in that order.
                arrayIndex++;
            }

            Functions.WriteRelatedTableStringBuilder(this._table, sb, RelatedTablePart.DataLayerBaseWriteSelectSharedMethod, this._selectedTables, this._referencedTables, this._targetFramework, CodeGenAPI45.Enum.Language.VB);
            sb.AppendLine("");
            sb.AppendLine("             Return " + this._table.VariableObjName);
            sb.AppendLine("         End Function");
        }

        /// <summary>
        /// Chooses the stub members for non-ProfessionalPlus versions, following the same
        /// table-shape and ASPNET45 conditions as WriteMethods. It ignores _generateFrom. It writes
        /// no SelectAllDynamicWhere, GetRecordCountShared, AddSearchCommandParamsShared or
        /// row-mapping function, since none of the stubs call them.
        /// </summary>
        private void WriteMethodsExpress(StringBuilder sb)
        {
            if (!this._table.IsContainsPrimaryAndForeignKeyColumnsOnly)
            {
                WriteSelectByPrimaryKeyMethodExpress(sb);
            }
            if (this._appType == ApplicationType.ASPNET45)
            {
                WriteGetRecordCountMethodExpress(sb);
                WriteGetRecordByCountMethodsExpress(sb);
                WriteGetRecordCountDynamicWhereExpress(sb);
                WriteSelectSkipAndTakeMethodExpress(sb);
                WriteSelectSkipAndTakeByMethodsExpress(sb);
                WriteSelectSkipAndTakeDynamicWhereMethodExpress(sb);
                if (this._table.IsContainsMoneyOrDecimalField)
                {
                    WriteSelectTotalsMethodExpress(sb);
                }
            }
            WriteSelectAllMethodExpress(sb);
            WriteCollectionByMethodsExpress(sb);
            if (!this._table.IsContainsPrimaryAndForeignKeyColumnsOnly &&
                this._table.PrimaryKeyCount == 1)
            {
                WriteSelectDropDownListDataExpress(sb);
            }
            WriteSelectSharedMethodExpress(sb);
            WriteInsertMethodExpress(sb);
            if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
            {
                WriteUpdateMethodExpress(sb);
            }
            WriteInsertUpdateMethodExpress(sb);
            WriteDeleteMethodExpress(sb);
        }

        /// <summary>
        /// Each Express writer emits the full signature with a body that throws
        /// NotImplementedException. The class compiles and callers bind to the same method names,
        /// but every call fails at run time until code is added.
        /// </summary>
        private void WriteSelectByPrimaryKeyMethodExpress(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Selects a record by primary key(s)");
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Shared Function SelectByPrimaryKey(" + Functions.GetCommaDelimitedPrimaryKeysAndType(this._table, CodeGenAPI45.Enum.Language.VB) + ") As " + this._table.Name);
            sb.AppendLine("              ' add your code here");
            sb.AppendLine("              Throw New NotImplementedException()");
            sb.AppendLine("         End Function");
        }

        private void WriteSelectAllMethodExpress(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Selects all " + this._table.Name);
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Shared Function SelectAll() As " + this._table.Name + MyConstants.WordCollection);
            sb.AppendLine("              ' add your code here");
            sb.AppendLine("              Throw New NotImplementedException()");
            sb.AppendLine("         End Function");
        }

        /// <summary>
        /// Uses the same shared-counter suffix scheme as WriteCollectionByMethods. Example: two
        /// keys referencing one table give names ending in the table name and then the table name
        /// followed by 1, matching the full version. The computed procedure name is not written
        /// into the stub.
        /// </summary>
        private void WriteCollectionByMethodsExpress(StringBuilder sb)
        {
            StringBuilder duplicatedProcBy = new StringBuilder();
            int duplicateCounter = 0;
            foreach (Column c in this._table.Columns)
            {
                if (c.IsForeignKey)
                {
                    string functionNameDuplicateCounter = c.ForeignKeyTableName;
                    if (Functions.IsInCommaDelimitedList(duplicatedProcBy, c.ForeignKeyTableName))
                    {
                        duplicateCounter++;
                        functionNameDuplicateCounter += duplicateCounter.ToString();
                    }
                    var sp = Functions.GetStoredProcNameBy(this._table, c, this._spPrefixSuffixIndex, this._storedProcPrefix, this._storedProcSuffix, StoredProcName.SelectAllBy);
                    sb.AppendLine("");
                    sb.AppendLine("         ''' <summary>");
                    sb.AppendLine("         ''' Selects all " + this._table.Name + " by " + c.ForeignKeyTableName + ", related to column " + c.Name);
                    sb.AppendLine("         ''' </summary>");
                    sb.AppendLine("         Public Shared Function Select" + this._table.Name + "CollectionBy" + functionNameDuplicateCounter + "(" + c.ForeignKeyColumnNameCamelStyle + " As " + c.ForeignKeySystemType + ") As " + this._table.Name + MyConstants.WordCollection);
                    sb.AppendLine("              ' add your code here");
                    sb.AppendLine("              Throw New NotImplementedException()");
                    sb.AppendLine("         End Function");
                    duplicatedProcBy.Append(c.ForeignKeyTableName + ",");
                }
            }
        }

        private void WriteSelectDropDownListDataExpress(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Selects " + this._table.FirstPrimaryKeyName + " and " + this._table.DataTextField + " columns for use with a DropDownList web control");
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Shared Function Select" + this._table.Name + MyConstants.WordDropDownListData + "() As " + this._table.Name + MyConstants.WordCollection);
            sb.AppendLine("              ' add your code here");
            sb.AppendLine("              Throw New NotImplementedException()");
            sb.AppendLine("         End Function");
        }

        /// <summary>
        /// The stub SelectShared always has the three-argument stored procedure signature, whatever
        /// the mode or application type.
        /// </summary>
        private void WriteSelectSharedMethodExpress(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         Public Shared Function SelectShared(storedProcName As String, param As String, paramValue As Object) As " + this._table.Name + MyConstants.WordCollection);
            sb.AppendLine("              ' add your code here");
            sb.AppendLine("              Throw New NotImplementedException()");
            sb.AppendLine("         End Function");
        }

        /// <summary>
        /// Follows the same void check as WriteInsertMethod, so the stub is a Sub or a Function of
        /// GetInsertMethodReturnType's type.
        /// </summary>
        private void WriteInsertMethodExpress(StringBuilder sb)
        {
            string returnType = Functions.GetInsertMethodReturnType(this._table);
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Inserts a record");
            sb.AppendLine("         ''' </summary>");
            if (returnType.ToLower() == "void")
            {
                sb.AppendLine("         Public Shared Sub Insert(" + this._table.VariableObjName + " As " + this._table.Name + ")");
            }
            else
            {
                sb.AppendLine("         Public Shared Function Insert(" + this._table.VariableObjName + " As " + this._table.Name + ") As " + returnType);
            }
            sb.AppendLine("              ' add your code here");
            sb.AppendLine("              Throw New NotImplementedException()");
            if (returnType.ToLower() == "void")
            {
                sb.AppendLine("         End Sub");
            }
            else
            {
                sb.AppendLine("         End Function");
            }
        }

        private void WriteUpdateMethodExpress(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Updates a record");
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Shared Sub Update(" + this._table.VariableObjName + " As " + this._table.Name + ")");
            sb.AppendLine("              ' add your code here");
            sb.AppendLine("              Throw New NotImplementedException()");
            sb.AppendLine("         End Sub");
        }

        /// <summary>
        /// The stub InsertUpdate always declares storedProcName, unlike the full version, which
        /// omits it in SQL mode. Its output ends with a blank line that the following Delete stub
        /// relies on.
        /// </summary>
        private void WriteInsertUpdateMethodExpress(StringBuilder sb)
        {
            string returnType = Functions.GetInsertMethodReturnType(this._table);
            sb.AppendLine("");
            if (returnType.ToLower() == "void")
            {
                sb.AppendLine("         Private Shared Sub InsertUpdate(ByVal " + this._table.VariableObjName + " As " + this._table.Name + ", isUpdate As Boolean, storedProcName As String)");
            }
            else
            {
                sb.AppendLine("         Private Shared Function InsertUpdate(ByVal " + this._table.VariableObjName + " As " + this._table.Name + ", isUpdate As Boolean, storedProcName As String) As " + returnType);
            }
            sb.AppendLine("              ' add your code here");
            sb.AppendLine("              Throw New NotImplementedException()");
            if (returnType.ToLower() == "void")
            {
                sb.AppendLine("         End Sub");
            }
            else
            {
                sb.AppendLine("         End Function");
            }
            sb.AppendLine("");
        }

        private void WriteDeleteMethodExpress(StringBuilder sb)
        {
            // Like WriteDeleteMethod, this starts without a blank line because the InsertUpdate
            // stub written just before ends with one.
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Deletes a record based on primary key(s)");
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Shared Sub Delete(" + Functions.GetCommaDelimitedPrimaryKeysAndType(this._table, CodeGenAPI45.Enum.Language.VB) + ")");
            sb.AppendLine("              ' add your code here");
            sb.AppendLine("              Throw New NotImplementedException()");
            sb.AppendLine("         End Sub");
        }

        private void WriteGetRecordCountMethodExpress(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Gets the total number of records in the " + this._table.Name + " table");
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Shared Function GetRecordCount() As Integer");
            sb.AppendLine("              ' add your code here");
            sb.AppendLine("              Throw New NotImplementedException()");
            sb.AppendLine("         End Function");
        }

        /// <summary>
        /// One counting stub per foreign key column, with the same name and argument type as the
        /// full GetRecordCountBy methods.
        /// </summary>
        private void WriteGetRecordByCountMethodsExpress(StringBuilder sb)
        {
            foreach (Column c in this._table.Columns)
            {
                if (c.IsForeignKey)
                {
                    sb.AppendLine("");
                    sb.AppendLine("         ''' <summary>");
                    sb.AppendLine("         ''' Gets the total number of records in the " + this._table.Name + " table by " + c.Name);
                    sb.AppendLine("         ''' </summary>");
                    sb.AppendLine("         Public Shared Function GetRecordCountBy" + c.Name + "(" + c.NameCamelStyle + " As " + c.SystemType + ") As Integer");
                    sb.AppendLine("              ' add your code here");
                    sb.AppendLine("              Throw New NotImplementedException()");
                    sb.AppendLine("         End Function");
                }
            }
        }

        /// <summary>
        /// The stub keeps the search argument list from GetCommaDelimitedParamsForSearchMethod. The
        /// procedure name computed here is not written into the stub.
        /// </summary>
        private void WriteGetRecordCountDynamicWhereExpress(StringBuilder sb)
        {
            string sp = Functions.GetStoredProcName(this._table, StoredProcName.GetRecordCountWhereDynamic, this._spPrefixSuffixIndex, this._storedProcPrefix, this._storedProcSuffix);
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Gets the total number of records in the " + this._table.Name + " table based on search parameters");
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Shared Function GetRecordCountDynamicWhere(" + Functions.GetCommaDelimitedParamsForSearchMethod(this._table, CodeGenAPI45.Enum.Language.VB) + ") As Integer");
            sb.AppendLine("              ' add your code here");
            sb.AppendLine("              Throw New NotImplementedException()");
            sb.AppendLine("         End Function");
        }

        private void WriteSelectSkipAndTakeMethodExpress(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Selects " + this._table.Name + " records sorted by the sortByExpression and returns records between the start and end");
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Shared Function SelectSkipAndTake(sortByExpression As String, start As Integer, ending As Integer) As " + this._table.Name + MyConstants.WordCollection);
            sb.AppendLine("              ' add your code here");
            sb.AppendLine("              Throw New NotImplementedException()");
            sb.AppendLine("         End Function");
        }

        /// <summary>
        /// One paging stub per foreign key column. The key argument comes last after
        /// sortByExpression, start and ending, as in the full version.
        /// </summary>
        private void WriteSelectSkipAndTakeByMethodsExpress(StringBuilder sb)
        {
            foreach (Column c in this._table.Columns)
            {
                if (c.IsForeignKey)
                {
                    sb.AppendLine("");
                    sb.AppendLine("         ''' <summary>");
                    sb.AppendLine("         ''' Selects records by " + c.Name + " as a collection (List) of " + this._table.Name + " sorted by the sortByExpression and returns the maximumRows (# of records) starting from the startRowIndex");
                    sb.AppendLine("         ''' </summary>");
                    sb.AppendLine("         Public Shared Function SelectSkipAndTakeBy" + c.Name + "(sortByExpression As String, start As Integer, ending As Integer, " + c.NameCamelStyle + " As " + c.SystemType + ") As " + this._table.Name + MyConstants.WordCollection);
                    sb.AppendLine("              ' add your code here");
                    sb.AppendLine("              Throw New NotImplementedException()");
                    sb.AppendLine("         End Function");
                }
            }
        }

        /// <summary>
        /// Carries the same search arguments followed by the paging arguments as the full
        /// SelectSkipAndTakeDynamicWhere. The computed procedure name is not used in the stub body.
        /// </summary>
        private void WriteSelectSkipAndTakeDynamicWhereMethodExpress(StringBuilder sb)
        {
            string sp = Functions.GetStoredProcName(this._table, StoredProcName.SelectSkipAndTakeWhereDynamic, this._spPrefixSuffixIndex, this._storedProcPrefix, this._storedProcSuffix);
            sb.AppendLine("");
            sb.AppendLine("         Public Shared Function SelectSkipAndTakeDynamicWhere(" + Functions.GetCommaDelimitedParamsForSearchMethod(this._table, CodeGenAPI45.Enum.Language.VB) + ", sortByExpression As String, start As Integer, ending  As Integer) As " + this._table.Name + MyConstants.WordCollection);
            sb.AppendLine("              ' add your code here");
            sb.AppendLine("              Throw New NotImplementedException()");
            sb.AppendLine("         End Function");
        }

        /// <summary>
        /// Emitted only when the table has a money or decimal column, the same condition the full
        /// SelectTotals uses.
        /// </summary>
        private void WriteSelectTotalsMethodExpress(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         ''' <summary>");
            sb.AppendLine("         ''' Gets the grand total or sum of fields with a money of decimal data type");
            sb.AppendLine("         ''' </summary>");
            sb.AppendLine("         Public Shared Function SelectTotals() As " + this._table.Name);
            sb.AppendLine("              ' add your code here");
            sb.AppendLine("              Throw New NotImplementedException()");
            sb.AppendLine("         End Function");
        }
    }
}
