/*
 * Generates the C# source of a static data-access base class for one database table and writes it
 * to a .cs file as soon as the full constructor runs. The constructor stores the generation
 * settings in fields and calls Generate. Generate opens the output file, writes the usings,
 * namespace and class header, and passes one shared StringBuilder to a chain of Write... methods,
 * each of which appends one emitted method. The ProfessionalPlus version emits working SqlClient
 * code that uses either stored-procedure names or a companion class named after the table with an
 * Sql suffix; every other version emits stubs that throw NotImplementedException. Which methods
 * appear, and which SelectShared overload they call, depends on the stored-procedure flag, the
 * application type and the table's key and column flags, so emitted callers and emitted helpers
 * must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using CodeGenAPI45.Code.Enum;

namespace CodeGenAPI45
{
    /// <summary>
    /// Holds one table's generation settings and, through Generate, turns them into a single file.
    /// None of the Write... methods returns text; each appends to the StringBuilder it is given, so
    /// the order in which WriteMethods or WriteMethodsExpress calls them is the order of the
    /// members in the emitted class.
    /// </summary>
    public class DataLayerBase
    {
        #region Parent Variables

        /// <summary>
        /// Appended after the table name and MyConstants.WordDataLayerBase to form the output file
        /// name inside _directory, so a table named Products yields Products, then that word, then
        /// .cs.
        /// </summary>
        private const string _fileExtension = ".cs";
        /// <summary>
        /// Passed to every Functions helper that builds parameter lists, key lists or related-table
        /// code. The text this class emits itself is C# throughout and never branches on this
        /// value.
        /// </summary>
        private const Enum.Language _language = Enum.Language.CSharp;
        
        #endregion
        
        #region Variables

        /// <summary>
        /// Table whose class is generated. Its Name, VariableObjName and VariableObjCollectionName
        /// are pasted into nearly every emitted line, and its key and column flags decide which
        /// methods are written. It must be set before Generate runs, which the full constructor
        /// ensures by assigning it first.
        /// </summary>
        private Table _table;
        /// <summary>
        /// Together with _referencedTables and _targetFramework, read only when
        /// WriteCreateFromDataRowSharedMethod passes the row-mapping method to
        /// Functions.WriteRelatedTableStringBuilder; no other method here reads them.
        /// </summary>
        private Tables _selectedTables;
        private DataTable _referencedTables;
        private string _nameSpace;
        private string _directory;
        private TargetFramework _targetFramework;
        /// <summary>
        /// Chooses how each emitted command is built. When true, a stored-procedure name resolved
        /// now by Functions.GetStoredProcName or GetStoredProcNameBy is embedded as a string
        /// literal and passed to Dbase.GetCommand. When false, the emitted code calls a method on
        /// the table's companion Sql class and builds a SqlCommand from the returned text. It also
        /// changes which SelectShared and InsertUpdate signatures are emitted.
        /// </summary>
        private bool _isUseStoredProcedure;
        /// <summary>
        /// Passed unchanged, with _storedProcPrefix and _storedProcSuffix, to the Functions
        /// stored-procedure name helpers; this class never inspects the three values itself.
        /// </summary>
        private int _spPrefixSuffixIndex;
        private string _storedProcPrefix;
        private string _storedProcSuffix;
        /// <summary>
        /// Tables selects the full read-write method set in WriteMethods; any other value gets a
        /// reduced set with no key lookup, insert, update or delete. WriteMethodsExpress does not
        /// look at this value.
        /// </summary>
        private DatabaseObjectToGenerateFrom _generateFrom;
        /// <summary>
        /// Only ProfessionalPlus produces working method bodies; every other value sends Generate
        /// to the stub writers.
        /// </summary>
        private ApplicationVersion _appVersion;
        /// <summary>
        /// ASPNET45 adds record counts, paging, totals and parameterized search, and enlarges the
        /// SelectShared signatures. ASPNETMVC changes how nullable bit columns are handled in
        /// InsertUpdate and in the row mapper. The constructor uses ASPNET when this argument is
        /// omitted.
        /// </summary>
        private ApplicationType _appType;
        
        #endregion

        #region Constructors

        /// <summary>
        /// Leaves every field at its default and writes no file; only the full constructor starts
        /// generation.
        /// </summary>
        public DataLayerBase()
        {
        }

        /// <summary>
        /// Generation happens entirely inside this constructor, so creating the object writes the
        /// file. All fields are assigned before Generate is called because Generate and every
        /// Write... method read them.
        /// </summary>
        public DataLayerBase(Table table, Tables selectedTables, DataTable referencedTables, string nameSpace, string path,
            TargetFramework targetFramework, bool isUseStoredProcedure, int spPrefixSuffixIndex, string storedProcPrefix,
            string storedProcSuffix, DatabaseObjectToGenerateFrom generateFrom, ApplicationVersion appVersion,
            ApplicationType appType = ApplicationType.ASPNET)
        {
            _table = table;
            _selectedTables = selectedTables;
            _referencedTables = referencedTables;
            _nameSpace = nameSpace;
            // The path is built by plain string concatenation with no separator added: path +
            // MyConstants.DirectoryDataLayerBase + table name + WordDataLayerBase + .cs. The
            // caller must format path so these pieces join into a valid location. The directory is
            // not created here.
            _directory = path + MyConstants.DirectoryDataLayerBase;
            _targetFramework = targetFramework;
            _isUseStoredProcedure = isUseStoredProcedure;
            _spPrefixSuffixIndex = spPrefixSuffixIndex;
            _storedProcPrefix = storedProcPrefix;
            _storedProcSuffix = storedProcSuffix;
            _generateFrom = generateFrom;
            _appVersion = appVersion;
            _appType = appType;
            
            // Runs last so that every setting above is visible. If it throws, the exception leaves
            // the constructor and no object is returned to the caller.
            Generate();
        }
        
        #endregion
        
        #region Methods

        #region General Methods

        /// <summary>
        /// Main method.  Generates all the methods and constructors
        /// </summary>
        private void Generate()
        {
            // file name will be [TableName_DataLayerBase.cs]
            using (StreamWriter sw = new StreamWriter(_directory + _table.Name + MyConstants.WordDataLayerBase + _fileExtension))
            {
                // All text is collected here and written to the file in one Write call at the end.
                // The StreamWriter is opened first, so an existing file of the same name is
                // overwritten as soon as generation starts. The using block closes the writer
                // after the text is written or when an exception leaves the block.
                StringBuilder sb = new StringBuilder();

                // write namespace
                sb.AppendLine("using System;");
                // System.Data and System.Data.SqlClient supply the DataSet, DataRow, SqlConnection
                // and SqlCommand types used in the working bodies. The entity and collection types
                // appear unqualified in the emitted code, which is why the BusinessObject
                // namespace under _nameSpace is imported.
                sb.AppendLine("using System.Data;");
                sb.AppendLine("using System.Data.SqlClient;");
                sb.AppendLine("using " + _nameSpace + ".BusinessObject;");
                sb.AppendLine("");
                // The emitted class is placed in _nameSpace.DataLayer.Base; for a namespace of
                // Shop this becomes Shop.DataLayer.Base.
                sb.AppendLine("namespace " + _nameSpace + ".DataLayer.Base");
                sb.AppendLine("{");
                sb.AppendLine("     /// <summary>");
                sb.AppendLine("     /// Base class for " + _table.Name + "DataLayer.  Do not make changes to this class,");
                sb.AppendLine("     /// instead, put additional code in the " + _table.Name + "DataLayer class");
                sb.AppendLine("     /// </summary>");
                // The class name uses the same concatenation as the file name minus .cs.
                // WriteConstructor repeats that concatenation, so both must change together.
                sb.AppendLine("     public class " + _table.Name + MyConstants.WordDataLayerBase);
                sb.AppendLine("     {");

                // write constructor
                WriteConstructor(sb);

                // write BLL methods
                if (_appVersion == ApplicationVersion.ProfessionalPlus )
                    WriteMethods(sb);
                else
                    WriteMethodsExpress(sb);

                // end of class
                sb.AppendLine("     }");

                // end of namespace
                sb.AppendLine("}");

                // write out contents of stringbuilder to the file and close it
                sw.Write(sb.ToString());
            }
        }
        #endregion
        #region Constructor

        /// <summary>
        /// Writes the class constructors
        /// </summary>
        private void WriteConstructor(StringBuilder sb)
        {
            // Emits only an empty public parameterless constructor. Every emitted data method is
            // static, and none of them creates an instance of this class.
            sb.AppendLine("         // constructor");
            sb.AppendLine("         public " + _table.Name + MyConstants.WordDataLayerBase + "()");
            sb.AppendLine("         {");
            sb.AppendLine("         }");
        }
        #endregion
        #region Methods

        #region Writing BLL Methods

        /// <summary>
        /// Writes BLL methods
        /// </summary>
        private void WriteMethods(StringBuilder sb)
        {
            // Tables gets the full set, including Insert, Update, InsertUpdate, Delete and the
            // search helpers. Any other source gets only counting, paging, SelectAll and
            // SelectShared. The row-mapping method is appended after the branch in both cases.
            if (_generateFrom == DatabaseObjectToGenerateFrom.Tables)
            {

                // A table flagged IsContainsPrimaryAndForeignKeyColumnsOnly gets neither
                // SelectByPrimaryKey nor Update (see the matching test before WriteUpdateMethod).
                // Insert, InsertUpdate and Delete are still written for it.
                if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
                    WriteSelectByPrimaryKeyMethod(sb);

                // These methods are written only for ASPNET45, and they depend on helpers written
                // in this branch. The record counts call GetRecordCountShared, the paging methods
                // call the ASPNET45 SelectShared overload, and the dynamic-where methods call
                // AddSearchCommandParamsShared, which is written at the end under a condition that
                // includes ASPNET45.
                if (_appType == ApplicationType.ASPNET45)
                {
                    WriteGetRecordCountMethod(sb);
                    WriteGetRecordByCountMethods(sb);
                    WriteGetRecordCountSharedMethods(sb);
                    WriteGetRecordCountDynamicWhere(sb);
                    WriteSelectSkipAndTakeMethod(sb);
                    WriteSelectSkipAndTakeByMethods(sb);
                    WriteSelectSkipAndTakeDynamicWhereMethod(sb);

                    // SelectTotals reads one Total field per money or decimal column, so it is
                    // written only when the table has at least one such column.
                    if (_table.IsContainsMoneyOrDecimalField)
                        WriteSelectTotalsMethod(sb);
                }

                WriteSelectAllMethod(sb);
                WriteSelectAllDynamicWhereMethod(sb);
                WriteCollectionByMethods(sb);

                // The drop-down method fills each object from FirstPrimaryKeyName and
                // DataTextField alone, so it is written only for a single-column key and only when
                // IsContainsPrimaryAndForeignKeyColumnsOnly is false.
                if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly && _table.PrimaryKeyCount == 1)
                    WriteSelectDropDownListData(sb);

                // SelectShared must be written in this branch because SelectAll, the collection-by
                // methods and, without stored procedures, the raw-SQL SelectAllDynamicWhere all
                // emit calls to it. Insert and Update depend on InsertUpdate in the same way.
                WriteSelectSharedMethod(sb);
                WriteInsertMethod(sb);

                if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
                    WriteUpdateMethod(sb);

                WriteInsertUpdateMethod(sb);
                WriteDeleteMethod(sb);

                // SelectAllDynamicWhere calls it with stored procedures too
                if (_isUseStoredProcedure || _appType == ApplicationType.ASPNET45)
                    WriteAddSearchCommandParamsSharedMethod(sb);
            }
            else
            {
                // This branch writes no GetRecordCountBy or dynamic-where methods.
                // WriteSelectSkipAndTakeByMethods still emits one paging method for each column
                // flagged IsForeignKey.
                if (_appType == ApplicationType.ASPNET45)
                {
                    WriteGetRecordCountMethod(sb);
                    WriteGetRecordCountSharedMethods(sb);
                    WriteSelectSkipAndTakeMethod(sb);
                    WriteSelectSkipAndTakeByMethods(sb);
                }

                // Among these three, SelectAll is written first and SelectShared last. The
                // sort-first overload is written only for ASPNET45 with stored procedures, and it
                // forwards to the main SelectShared.
                WriteSelectAllMethod(sb);
                WriteSelectSharedWithSortExpressionMethod(sb);
                WriteSelectSharedMethod(sb);
            }

            // SelectShared and SelectByPrimaryKey map their rows with it for every application type
            WriteCreateFromDataRowSharedMethod(sb);
        }

        /// <summary>
        /// Writes BLL method for SelectByPrimaryKey
        /// </summary>
        private void WriteSelectByPrimaryKeyMethod(StringBuilder sb)
        {
            // The emitted method takes every primary key as a parameter, binds each one by its
            // camel name, runs the command through Dbase.GetDbaseDataSet and maps the first
            // returned row. A two-column key produces two AddWithValue lines, in PrimaryKeyColumns
            // order.
            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Selects a record by primary key(s)");
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         public static " + _table.Name + " SelectByPrimaryKey(" + Functions.GetCommaDelimitedPrimaryKeysAndType(_table, _language) + ")");
            sb.AppendLine("         {");

            if (_isUseStoredProcedure)
            {
                string storedProcName = Functions.GetStoredProcName(_table, StoredProcName.SelectByPrimaryKey, _spPrefixSuffixIndex, _storedProcPrefix, _storedProcSuffix);

                // The name is resolved at generation time and embedded as a literal, so renaming a
                // stored procedure requires the class to be generated again.
                sb.AppendLine("              string storedProcName = \"" + storedProcName + "\";");
                sb.AppendLine("              SqlConnection connection = Dbase.GetConnection();");
                sb.AppendLine("              SqlCommand command = Dbase.GetCommand(storedProcName, connection);");
            }
            else
            {
                sb.AppendLine("              string sql = " + _table.Name + "Sql.SelectByPrimaryKey();");
                sb.AppendLine("              SqlConnection connection = Dbase.GetConnection();");
                sb.AppendLine("              SqlCommand command = new SqlCommand(sql, connection);");
            }

            sb.AppendLine("");
            sb.AppendLine("              // parameters");

            // The bound variable uses NameCamelStyle. The signature produced by
            // GetCommaDelimitedPrimaryKeysAndType must declare parameters with the same names, or
            // the emitted code will not compile.
            foreach (Column col in _table.PrimaryKeyColumns)
            {
                sb.AppendLine("              command.Parameters.AddWithValue(\"@" + col.NameCamelStyle + "\", " + col.NameCamelStyle + ");");
            }

            sb.AppendLine("");
            sb.AppendLine("              DataSet ds = Dbase.GetDbaseDataSet(command);");
            sb.AppendLine("              " + _table.Name + " " + _table.VariableObjName + " = null;");
            sb.AppendLine("");
            // An empty result leaves the returned object null, and rows after the first are
            // ignored. The row is mapped before the DataSet is disposed a few lines later.
            sb.AppendLine("              if (ds.Tables[0].Rows.Count > 0)");
            sb.AppendLine("                  " + _table.VariableObjName + " = Create" + _table.Name + "FromDataRowShared(ds.Tables[0].Rows[0]);");
            sb.AppendLine("");
            sb.AppendLine("              command.Dispose();");
            sb.AppendLine("              connection.Close();");
            sb.AppendLine("              connection.Dispose();");
            sb.AppendLine("              ds.Dispose();");
            sb.AppendLine("");
            sb.AppendLine("              return " + _table.VariableObjName + ";");
            sb.AppendLine("         }");
        }

        /// <summary>
        /// Writes BLL method for SelectAll
        /// </summary>
        private void WriteSelectAllMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Selects all " + _table.Name);
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " SelectAll()");
            sb.AppendLine("         {");

            // Both branches end in a call to the emitted SelectShared, and each call must match
            // the signature WriteSelectSharedMethod writes for the same settings. With stored
            // procedures, the three-argument call fills storedProcName, an empty param and a null
            // value, and leaves the optional arguments at their defaults.
            if (_isUseStoredProcedure)
            {
                string storedProcName = Functions.GetStoredProcName(_table, StoredProcName.SelectAll, _spPrefixSuffixIndex, _storedProcPrefix, _storedProcSuffix);

                sb.AppendLine("             return SelectShared(\"" + storedProcName + "\", String.Empty, null);");
            }
            else
            {
                sb.AppendLine("             string sql = " + _table.Name + "Sql.SelectAll();");

                // ASPNET45 without stored procedures has SelectShared(string sql, string param,
                // object paramValue, ...), so the empty param must be passed. Other application
                // types get the one-argument SelectShared(string sql).
                if (_appType == ApplicationType.ASPNET45)
                    sb.AppendLine("             return SelectShared(sql, String.Empty, null);");
                else
                    sb.AppendLine("             return SelectShared(sql);");
            }

            sb.AppendLine("         }");
        }

        /// <summary>
        /// Writes BLL method for GetRecordCount
        /// </summary>
        private void WriteGetRecordCountMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Gets the total number of records in the " + _table.Name + " table");
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         public static int GetRecordCount()");
            sb.AppendLine("         {");

            // GetRecordCountShared takes (storedProcName, param, paramValue, isUseStoredProc,
            // dynamicSQL). The stored-procedure call passes the name and true; the SQL call passes
            // a null name, false and the text. Only one of the two sources reaches the command.
            if (_isUseStoredProcedure)
            {
                string storedProcName = Functions.GetStoredProcName(_table, StoredProcName.GetRecordCount, _spPrefixSuffixIndex, _storedProcPrefix, _storedProcSuffix);

                sb.AppendLine("             return GetRecordCountShared(\"" + storedProcName + "\", null, null, true, null);");
            }
            else
            {
                sb.AppendLine("             string sql = " + _table.Name + "Sql.GetRecordCount();");
                sb.AppendLine("             return GetRecordCountShared(null, null, null, false, sql);");
            }

            sb.AppendLine("         }");
        }

        /// <summary>
        ///  GetRecordCountBy[fk column]
        /// </summary>
        /// <param name="sb"></param>
        private void WriteGetRecordByCountMethods(StringBuilder sb)
        {
            // One method is written per column flagged IsForeignKey, in column order; a table with
            // no foreign keys gets none. Each method passes its camel column name as the param
            // key, which the switch in GetRecordCountShared matches in order to bind @ plus that
            // name.
            foreach (Column col in _table.Columns)
            {
                if (col.IsForeignKey)
                {
                    sb.AppendLine("");
                    sb.AppendLine("         /// <summary>");
                    sb.AppendLine("         /// Gets the total number of records in the " + _table.Name + " table by " + col.Name);
                    sb.AppendLine("         /// </summary>");
                    sb.AppendLine("         public static int GetRecordCountBy" + col.Name + "(" + col.SystemType + " " + col.NameCamelStyle + ")");
                    sb.AppendLine("         {");

                    if (_isUseStoredProcedure)
                    {
                        string storedProcName = Functions.GetStoredProcNameBy(_table, col, _spPrefixSuffixIndex, _storedProcPrefix,
                            _storedProcSuffix, StoredProcName.GetRecordCountBy);

                        // For a foreign-key column CategoryID whose camel name is categoryID, this
                        // emits return GetRecordCountShared("<resolved name>", "categoryID",
                        // categoryID, true, null);.
                        sb.AppendLine("             return GetRecordCountShared(\"" + storedProcName + "\", \"" + col.NameCamelStyle + "\", " + col.NameCamelStyle + ", true, null);");
                    }
                    else
                    {
                        sb.AppendLine("             string sql = " + _table.Name + "Sql.GetRecordCountBy" + col.Name + "(" + col.NameCamelStyle + ");");
                        sb.AppendLine("             return GetRecordCountShared(null, \"" + col.NameCamelStyle + "\", " + col.NameCamelStyle + ", false, sql);");
                    }

                    sb.AppendLine("         }");
                }
            }
        }

        /// <summary>
        /// writes the GetRecordCountShared and its overloads
        /// </summary>
        private void WriteGetRecordCountSharedMethods(StringBuilder sb)
        {
            sb.AppendLine("");
            // Every parameter is optional, but the emitted callers in this class pass all five
            // positionally. isUseStoredProc decides whether storedProcName or dynamicSQL builds
            // the command; the other value is ignored.
            sb.AppendLine("         public static int GetRecordCountShared(string storedProcName = null, string param = null, " +
             "object paramValue = null, bool isUseStoredProc = true, string dynamicSQL = null)");
            sb.AppendLine("         {");
            sb.AppendLine("              SqlConnection connection = Dbase.GetConnection();");
            sb.AppendLine("              SqlCommand command;");
            sb.AppendLine("");
            sb.AppendLine("              if (isUseStoredProc)");
            sb.AppendLine("                  command = Dbase.GetCommand(storedProcName, connection);");
            sb.AppendLine("              else");
            sb.AppendLine("                  command = new SqlCommand(dynamicSQL, connection);");

            // The switch is emitted only when the table has foreign keys; for other tables, param
            // and paramValue are accepted but never read. A param that matches no case, such as
            // the null passed by GetRecordCount, falls to default and adds no parameter.
            if (_table.ForeignKeyCount > 0)
            {
                sb.AppendLine("");
                sb.AppendLine("              // parameters");
                sb.AppendLine("              switch (param)");
                sb.AppendLine("              {");

                foreach (Column col in _table.Columns)
                {
                    if (col.IsForeignKey)
                    {
                        sb.AppendLine("                  case \"" + col.NameCamelStyle + "\":");
                        sb.AppendLine("                      command.Parameters.AddWithValue(\"@" + col.NameCamelStyle + "\", paramValue);");
                        sb.AppendLine("                      break;");
                    }
                }

                sb.AppendLine("                  default:");
                sb.AppendLine("                      break;");
                sb.AppendLine("              }");
            }

            sb.AppendLine("");
            sb.AppendLine("              DataSet ds = Dbase.GetDbaseDataSet(command);");
            sb.AppendLine("              int recordCount = 0;");
            sb.AppendLine("");
            // The count is read from a column named RecordCount in the first row and cast to int,
            // so the stored procedure or SQL must return it under that name as an int. With no
            // rows, the method returns 0.
            sb.AppendLine("              if (ds.Tables[0].Rows.Count > 0)");
            sb.AppendLine("                  recordCount = (int)ds.Tables[0].Rows[0][\"RecordCount\"];");
            sb.AppendLine("");
            sb.AppendLine("              command.Dispose();");
            sb.AppendLine("              connection.Close();");
            sb.AppendLine("              connection.Dispose();");
            sb.AppendLine("              ds.Dispose();");
            sb.AppendLine("");
            sb.AppendLine("              return recordCount;");
            sb.AppendLine("         }");
        }

        /// <summary>
        /// GetRecordCountDynamicWhere
        /// </summary>
        private void WriteGetRecordCountDynamicWhere(StringBuilder sb)
        {
            // This method builds its own command instead of going through GetRecordCountShared
            // because the search binds one parameter per searchable column through
            // AddSearchCommandParamsShared. The stored-procedure name is resolved before the
            // branch but is written only in the stored-procedure branch.
            string storedProcName = Functions.GetStoredProcName(_table, StoredProcName.GetRecordCountWhereDynamic, _spPrefixSuffixIndex, _storedProcPrefix, _storedProcSuffix);

            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Gets the total number of records in the " + _table.Name + " table based on search parameters");
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         public static int GetRecordCountDynamicWhere(" + Functions.GetCommaDelimitedParamsForSearchMethod(_table, _language) + ")");
            sb.AppendLine("         {");

            if (!_isUseStoredProcedure)
            {
                sb.AppendLine("              string sql = " + _table.Name + "Sql.GetRecordCountDynamicWhere();");
                sb.AppendLine("              SqlConnection connection = Dbase.GetConnection();");
                sb.AppendLine("              SqlCommand command = new SqlCommand(sql, connection);");
            }
            else
            {
                sb.AppendLine("              string storedProcName = \"" + storedProcName + "\";");
                sb.AppendLine("              SqlConnection connection = Dbase.GetConnection();");
                sb.AppendLine("              SqlCommand command = Dbase.GetCommand(storedProcName, connection);");
            }

            sb.AppendLine("");
            sb.AppendLine("              // search parameters");
            // The arguments come from Functions.GetCommaDelimitedParamsForPassingToSearchMethod.
            // They must line up with the parameters that GetCommaDelimitedParamsForSearchMethod
            // declares, both on this method and on AddSearchCommandParamsShared.
            sb.AppendLine("              AddSearchCommandParamsShared(command, " + Functions.GetCommaDelimitedParamsForPassingToSearchMethod(_table) + ");");

            sb.AppendLine("");
            sb.AppendLine("              DataSet ds = Dbase.GetDbaseDataSet(command);");
            sb.AppendLine("              int recordCount = 0;");
            sb.AppendLine("");
            sb.AppendLine("              if (ds.Tables[0].Rows.Count > 0)");
            sb.AppendLine("                  recordCount = (int)ds.Tables[0].Rows[0][\"RecordCount\"];");
            sb.AppendLine("");
            sb.AppendLine("              command.Dispose();");
            sb.AppendLine("              connection.Close();");
            sb.AppendLine("              connection.Dispose();");
            sb.AppendLine("              ds.Dispose();");
            sb.AppendLine("");
            sb.AppendLine("              return recordCount;");
            sb.AppendLine("         }");
        }

        /// <summary>
        /// SelectSkipAndTakeMethod...
        /// </summary>
        /// <param name="sb"></param>
        private void WriteSelectSkipAndTakeMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Selects " + _table.Name + " records sorted by the sortByExpression and returns records between the start and end");
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " SelectSkipAndTake(string sortByExpression, int start, int end)");
            sb.AppendLine("         {");

            // Paging is delegated to SelectShared. The stored-procedure call uses the
            // eight-argument ASPNET45 form with a null param and value; the SQL call uses the
            // six-argument form. start and end are plain ints here, so SelectShared binds the
            // paging parameters whenever sortByExpression is non-empty.
            if (_isUseStoredProcedure)
            {
                string storedProcName = Functions.GetStoredProcName(_table, StoredProcName.SelectSkipAndTake, _spPrefixSuffixIndex, _storedProcPrefix, _storedProcSuffix);
                sb.AppendLine("             return SelectShared(\"" + storedProcName + "\", null, null, true, null, sortByExpression, start, end);");
            }
            else
            {
                sb.AppendLine("             string sql = " + _table.Name + "Sql.SelectSkipAndTake();");
                sb.AppendLine("             return SelectShared(sql, null, null, sortByExpression, start, end);");
            }

            sb.AppendLine("         }");
        }

        /// <summary>
        /// writes the SelectSkipAndTakeBy[FK] methods for each foreign key column
        /// </summary>
        private void WriteSelectSkipAndTakeByMethods(StringBuilder sb)
        {
            // One paging method is written per foreign-key column. Its extra argument is forwarded
            // as param key and value, so the switch in SelectShared binds that column's parameter
            // alongside the paging parameters.
            foreach (Column col in _table.Columns)
            {
                if (col.IsForeignKey)
                {
                    sb.AppendLine("");
                    sb.AppendLine("         /// <summary>");
                    sb.AppendLine("         /// Selects records by " + col.Name + " as a collection (List) of " + _table.Name + " sorted by the sortByExpression and returns the maximumRows (# of records) starting from the startRowIndex");
                    sb.AppendLine("         /// </summary>");
                    sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " SelectSkipAndTakeBy" + col.Name + "(string sortByExpression, int start, int end, " + col.SystemType + " " + col.NameCamelStyle + ")");
                    sb.AppendLine("         {");

                    if (_isUseStoredProcedure)
                    {
                        string storedProcName = Functions.GetStoredProcNameBy(_table, col, _spPrefixSuffixIndex, _storedProcPrefix,
                            _storedProcSuffix, StoredProcName.SelectSkipAndTakeBy);

                        sb.AppendLine("             return SelectShared(\"" + storedProcName + "\", \"" + col.NameCamelStyle + "\", " + col.NameCamelStyle + ", true, null, sortByExpression, start, end);");
                    }
                    else
                    {
                        // Without stored procedures, the foreign-key value is passed to the
                        // companion Sql builder and also to SelectShared, which binds it as a
                        // parameter.
                        sb.AppendLine("             string sql = " + _table.Name + "Sql.SelectSkipAndTakeBy" + col.Name + "(" + col.NameCamelStyle + ");");
                        sb.AppendLine("             return SelectShared(sql, \"" + col.NameCamelStyle + "\", " + col.NameCamelStyle + ", sortByExpression, start, end);");
                    }

                    sb.AppendLine("         }");
                }
            }
        }

        /// <summary>
        /// SelectSkipAndTakeDynamicWhereMethod
        /// </summary>
        /// <param name="sb"></param>
        private void WriteSelectSkipAndTakeDynamicWhereMethod(StringBuilder sb)
        {
            // Unlike the other paging methods, this one builds its command inline and binds
            // @start, @end and @sortByExpression unconditionally before adding the search
            // parameters.
            string storedProcName = Functions.GetStoredProcName(_table, StoredProcName.SelectSkipAndTakeWhereDynamic, _spPrefixSuffixIndex, _storedProcPrefix, _storedProcSuffix);

            sb.AppendLine("");
            sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " SelectSkipAndTakeDynamicWhere(" + Functions.GetCommaDelimitedParamsForSearchMethod(_table, _language) + ", string sortByExpression, int start, int end)");
            sb.AppendLine("         {");

            if (!_isUseStoredProcedure)
            {
                sb.AppendLine("              string sql = " + _table.Name + "Sql.SelectSkipAndTakeDynamicWhere();");
                sb.AppendLine("              SqlConnection connection = Dbase.GetConnection();");
                sb.AppendLine("              SqlCommand command = new SqlCommand(sql, connection);");
            }
            else
            {
                sb.AppendLine("              string storedProcName = \"" + storedProcName + "\";");
                sb.AppendLine("              SqlConnection connection = Dbase.GetConnection();");
                sb.AppendLine("              SqlCommand command = Dbase.GetCommand(storedProcName, connection);");
            }

            sb.AppendLine("");
            sb.AppendLine("              // select, skip, take, sort parameters");
            sb.AppendLine("              command.Parameters.AddWithValue(\"@start\", start);");
            sb.AppendLine("              command.Parameters.AddWithValue(\"@end\", end);");
            sb.AppendLine("              command.Parameters.AddWithValue(\"@sortByExpression\", sortByExpression);");
            sb.AppendLine("");
            sb.AppendLine("              // search parameters");
            sb.AppendLine("              AddSearchCommandParamsShared(command, " + Functions.GetCommaDelimitedParamsForPassingToSearchMethod(_table) + ");");
            sb.AppendLine("");

            sb.AppendLine("              DataSet ds = Dbase.GetDbaseDataSet(command);");
            sb.AppendLine("              " + _table.Name + MyConstants.WordCollection + " " + _table.VariableObjCollectionName + " = new " + _table.Name + MyConstants.WordCollection + "();");
            sb.AppendLine("");
            // Each returned row becomes one entity through the CreateFromDataRowShared method and
            // is added in result order. No rows yields an empty collection, not null.
            sb.AppendLine("              if (ds.Tables[0].Rows.Count > 0)");
            sb.AppendLine("              {");
            sb.AppendLine("                  foreach (DataRow dr in ds.Tables[0].Rows)");
            sb.AppendLine("                  {");
            sb.AppendLine("                      " + _table.Name + " " + _table.VariableObjName + " = Create" + _table.Name + "FromDataRowShared(dr);");
            sb.AppendLine("                      " + _table.VariableObjCollectionName + ".Add(" + _table.VariableObjName + ");");
            sb.AppendLine("                  }");
            sb.AppendLine("              }");

            sb.AppendLine("");
            sb.AppendLine("              command.Dispose();");
            sb.AppendLine("              connection.Close();");
            sb.AppendLine("              connection.Dispose();");
            sb.AppendLine("              ds.Dispose();");
            sb.AppendLine("");
            sb.AppendLine("              return " + _table.VariableObjCollectionName + ";");
            sb.AppendLine("         }");
        }

        /// <summary>
        /// SelectTotals
        /// </summary>
        /// <param name="sb"></param>
        private void WriteSelectTotalsMethod(StringBuilder sb)
        {
            // The emitted method returns one entity whose Total properties hold the sums, and
            // whose other properties keep their defaults. When the query returns no rows, the
            // result is null.
            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Gets the grand total or sum of fields with a money of decimal data type");
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         public static " + _table.Name + " SelectTotals()");
            sb.AppendLine("         {");

            if (_isUseStoredProcedure)
            {
                string storedProcName = Functions.GetStoredProcName(_table, StoredProcName.SelectTotals, _spPrefixSuffixIndex, _storedProcPrefix, _storedProcSuffix);

                sb.AppendLine("              string storedProcName = \"" + storedProcName + "\";");
                sb.AppendLine("              SqlConnection connection = Dbase.GetConnection();");
                sb.AppendLine("              SqlCommand command = Dbase.GetCommand(storedProcName, connection);");
            }
            else
            {
                sb.AppendLine("              string sql = " + _table.Name + "Sql.SelectTotals();");
                sb.AppendLine("              SqlConnection connection = Dbase.GetConnection();");
                sb.AppendLine("              SqlCommand command = new SqlCommand(sql, connection);");
            }

            sb.AppendLine("");
            sb.AppendLine("              DataSet ds = Dbase.GetDbaseDataSet(command);");
            sb.AppendLine("              " + _table.Name + " " + _table.VariableObjName + " = null;");
            sb.AppendLine("");
            sb.AppendLine("              if (ds.Tables[0].Rows.Count > 0)");
            sb.AppendLine("              {");
            sb.AppendLine("                  " + _table.VariableObjName + " = new " + _table.Name + "();");
            sb.AppendLine("");

            // Only money or decimal columns get a line. Each line reads the column named Name +
            // MyConstants.WordTotal from the first row, skips it when it is DBNull so the property
            // keeps its default, and otherwise casts it to the column's SystemType.
            foreach (Column col in _table.Columns)
            {
                if (col.IsMoneyOrDecimalField)
                {
                    sb.AppendLine("                 if(ds.Tables[0].Rows[0][\"" + col.Name + MyConstants.WordTotal + "\"] != DBNull.Value)");
                    sb.AppendLine("                      " + _table.VariableObjName + "." + col.Name + MyConstants.WordTotal + " = (" + col.SystemType + ")ds.Tables[0].Rows[0][\"" + col.Name + MyConstants.WordTotal + "\"];");
                }
            }

            sb.AppendLine("              }");

            sb.AppendLine("");
            sb.AppendLine("              command.Dispose();");
            sb.AppendLine("              connection.Close();");
            sb.AppendLine("              connection.Dispose();");
            sb.AppendLine("              ds.Dispose();");
            sb.AppendLine("");
            sb.AppendLine("              return " + _table.VariableObjName + ";");
            sb.AppendLine("         }");

        }

        /// <summary>
        /// Writes BLL method for SelectAllDynamicWhere
        /// </summary>
        private void WriteSelectAllDynamicWhereMethod(StringBuilder sb)
        {
            sb.AppendLine("");

            // Two different methods share the name SelectAllDynamicWhere. With stored procedures
            // or ASPNET45, it takes typed search arguments and binds them through
            // AddSearchCommandParamsShared. Otherwise it takes a whereSql string that is appended
            // after WHERE to a SELECT * over the table.
            if (_isUseStoredProcedure || _appType == ApplicationType.ASPNET45)
            {
                string storedProcName = Functions.GetStoredProcName(_table, StoredProcName.SelectAllWhereDynamic, _spPrefixSuffixIndex, _storedProcPrefix, _storedProcSuffix);

                sb.AppendLine("         /// <summary>");
                sb.AppendLine("         /// Selects records based on the passed filters as a collection (List) of " + _table.Name + ".");
                sb.AppendLine("         /// </summary>");
                sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " SelectAllDynamicWhere(" + Functions.GetCommaDelimitedParamsForSearchMethod(_table, _language) + ")");
                sb.AppendLine("         {");

                if (!_isUseStoredProcedure)
                {
                    sb.AppendLine("              string sql = " + _table.Name + "Sql.SelectAllDynamicWhere();");
                    sb.AppendLine("              SqlConnection connection = Dbase.GetConnection();");
                    sb.AppendLine("              SqlCommand command = new SqlCommand(sql, connection);");
                }
                else
                {
                    sb.AppendLine("              string storedProcName = \"" + storedProcName + "\";");
                    sb.AppendLine("              SqlConnection connection = Dbase.GetConnection();");
                    sb.AppendLine("              SqlCommand command = Dbase.GetCommand(storedProcName, connection);");
                }

                // add search parameters
                sb.AppendLine("");
                sb.AppendLine("              // search parameters");
                sb.AppendLine("              AddSearchCommandParamsShared(command, " + Functions.GetCommaDelimitedParamsForPassingToSearchMethod(_table) + ");");
                sb.AppendLine("");
                sb.AppendLine("              DataSet ds = Dbase.GetDbaseDataSet(command);");
                sb.AppendLine("              " + _table.Name + MyConstants.WordCollection + " " + _table.VariableObjCollectionName + " = new " + _table.Name + MyConstants.WordCollection + "();");
                sb.AppendLine("");
                sb.AppendLine("              if (ds.Tables[0].Rows.Count > 0)");
                sb.AppendLine("              {");
                sb.AppendLine("                 foreach(DataRow dr in ds.Tables[0].Rows)");
                sb.AppendLine("                 {");
                sb.AppendLine("                     " + _table.Name + " " + _table.VariableObjName + " = Create" + _table.Name + "FromDataRowShared(dr);");
                sb.AppendLine("                     " + _table.VariableObjCollectionName + ".Add(" + _table.VariableObjName + ");");
                sb.AppendLine("                 }");
                sb.AppendLine("              }");
                sb.AppendLine("");
                sb.AppendLine("              command.Dispose();");
                sb.AppendLine("              connection.Close();");
                sb.AppendLine("              connection.Dispose();");
                sb.AppendLine("              ds.Dispose();");
                sb.AppendLine("");
                sb.AppendLine("              return " + _table.VariableObjCollectionName + ";");
                sb.AppendLine("         }");
            }
            else
            {
                sb.AppendLine("         /// <summary>");
                sb.AppendLine("         /// Selects records based on the passed filters as a collection (List) of " + _table.Name + ".");
                sb.AppendLine("         /// Pass in the where clause, you don't need to pass the WHERE keyword,");
                sb.AppendLine("         /// e.g. \"ProductID = 1 AND ProductName LIKE '%steak%'\"");
                sb.AppendLine("         /// </summary>");
                sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " SelectAllDynamicWhere(string whereSql)");
                sb.AppendLine("         {");
                // The table is addressed as [OwnerOriginal].[NameOriginal], and the text is passed
                // to SelectShared with no parameters bound.
                sb.AppendLine("             string sql = \"SELECT * FROM [" + _table.OwnerOriginal + "].[" + _table.NameOriginal + "] WHERE \" + whereSql;");

                if (_appType == ApplicationType.ASPNET45)
                    sb.AppendLine("             return SelectShared(sql, String.Empty, null);");
                else
                    sb.AppendLine("             return SelectShared(sql);");

                sb.AppendLine("         }");
            }
        }

        /// <summary>
        /// Writes BLL method for SelectBy for each foreign key column...
        /// </summary>
        private void WriteCollectionByMethods(StringBuilder sb)
        {
            string storedProcName;

            foreach (Column col in _table.Columns)
            {
                if (col.IsForeignKey)
                {
                    storedProcName = Functions.GetStoredProcNameBy(_table, col, _spPrefixSuffixIndex, _storedProcPrefix, _storedProcSuffix, StoredProcName.SelectAllBy);

                    sb.AppendLine("");
                    sb.AppendLine("         /// <summary>");
                    sb.AppendLine("         /// Selects all " + _table.Name + " by " + col.ForeignKeyTableName + ", related to column " + col.Name);
                    sb.AppendLine("         /// </summary>");
                    // Each foreign-key column yields Select<Table>CollectionBy<Column>. The method
                    // parameter is named and typed after the referenced column
                    // (ForeignKeyColumnNameCamelStyle and ForeignKeySystemType). The param key
                    // passed on is this table's own camel column name, which is the name the
                    // switch in SelectShared matches.
                    sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " Select" + _table.Name + "CollectionBy" + col.Name + "(" + col.ForeignKeySystemType + " " + col.ForeignKeyColumnNameCamelStyle + ")");
                    sb.AppendLine("         {");

                    if (_isUseStoredProcedure)
                    {
                        // This three-argument call leaves isUseStoredProc, dynamicSQL and the
                        // paging arguments of SelectShared at their defaults.
                        sb.AppendLine("             return SelectShared(\"" + storedProcName + "\", \"" + col.NameCamelStyle + "\", " + col.ForeignKeyColumnNameCamelStyle + ");");
                    }
                    else
                    {
                        sb.AppendLine("             string sql = " + _table.Name + "Sql.SelectAllBy" + col.Name + "(" + col.ForeignKeyColumnNameCamelStyle + ");");

                        // Only ASPNET45 has a SelectShared that accepts a param key and value
                        // without stored procedures. For other types, the value appears only in
                        // the Sql builder call above.
                        if (_appType == ApplicationType.ASPNET45)
                            sb.AppendLine("             return SelectShared(sql, \"" + col.NameCamelStyle + "\", " + col.ForeignKeyColumnNameCamelStyle + ");");
                        else
                            sb.AppendLine("             return SelectShared(sql);");
                    }

                    sb.AppendLine("         }");
                }
            }
        }

        /// <summary>
        /// Writes BLL method for Select for DropDownList
        /// </summary>
        private void WriteSelectDropDownListData(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Selects " + _table.FirstPrimaryKeyName + " and " + _table.DataTextField + " columns for use with a DropDownList web control");
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " Select" + _table.Name + MyConstants.WordDropDownListData + "()");
            sb.AppendLine("         {");

            // The emitted method builds a list of entities that carry only the first primary key
            // and the DataTextField, both read by column name; every other property keeps its
            // default.
            if (_isUseStoredProcedure)
            {
                string storedProcName = Functions.GetStoredProcName(_table, StoredProcName.SelectDropDownListData, _spPrefixSuffixIndex, _storedProcPrefix, _storedProcSuffix);

                sb.AppendLine("              string storedProcName = \"" + storedProcName + "\";");
                sb.AppendLine("              SqlConnection connection = Dbase.GetConnection();");
                sb.AppendLine("              SqlCommand command = Dbase.GetCommand(storedProcName, connection);");
            }
            else
            {
                sb.AppendLine("              string sql = " + _table.Name + "Sql.Select" + _table.Name + MyConstants.WordDropDownListData + "();");
                sb.AppendLine("              SqlConnection connection = Dbase.GetConnection();");
                sb.AppendLine("              SqlCommand command = Dbase.GetCommand(connection, sql);");
            }

            sb.AppendLine("");
            sb.AppendLine("              DataSet ds = Dbase.GetDbaseDataSet(command);");
            sb.AppendLine("              " + _table.Name + MyConstants.WordCollection + " " + _table.VariableObjCollectionName + " = new " + _table.Name + MyConstants.WordCollection + "();");
            sb.AppendLine("              " + _table.Name + " " + _table.VariableObjName + ";");
            sb.AppendLine("");
            sb.AppendLine("              if (ds.Tables[0].Rows.Count > 0)");
            sb.AppendLine("              {");
            sb.AppendLine("                 foreach(DataRow dr in ds.Tables[0].Rows)");
            sb.AppendLine("                 {");
            sb.AppendLine("                     " + _table.VariableObjName + " = new " + _table.Name + "();");
            // The key is cast straight from the row with no DBNull check, so a NULL in that column
            // makes the cast throw.
            sb.AppendLine("                     " + _table.VariableObjName + "." + _table.FirstPrimaryKeyName + " = (" + _table.FirstPrimaryKeySystemType + ")dr[\"" + _table.FirstPrimaryKeyName + "\"];");

            // A nullable text field gets a DBNull test and is set to null when the database value
            // is NULL; a non-nullable one is cast directly.
            if (_table.IsDataTextFieldNullable)
            {
                sb.AppendLine("");
                sb.AppendLine("                     if (dr[\"" + _table.DataTextField + "\"] != System.DBNull.Value)");
                sb.AppendLine("                         " + _table.VariableObjName + "." + _table.DataTextField + " = (" + _table.DataTextFieldSystemType + ")(dr[\"" + _table.DataTextField + "\"]);");
                sb.AppendLine("                     else");
                sb.AppendLine("                         " + _table.VariableObjName + "." + _table.DataTextField + " = null;");
            }
            else
            {
                sb.AppendLine("                     " + _table.VariableObjName + "." + _table.DataTextField + " = (" + _table.DataTextFieldSystemType + ")(dr[\"" + _table.DataTextField + "\"]);");
            }

            sb.AppendLine("");
            sb.AppendLine("                     " + _table.VariableObjCollectionName + ".Add(" + _table.VariableObjName + ");");
            sb.AppendLine("                 }");
            sb.AppendLine("              }");
            sb.AppendLine("");
            sb.AppendLine("              command.Dispose();");
            sb.AppendLine("              connection.Close();");
            sb.AppendLine("              connection.Dispose();");
            sb.AppendLine("              ds.Dispose();");
            sb.AppendLine("");
            sb.AppendLine("              return " + _table.VariableObjCollectionName + ";");
            sb.AppendLine("         }");
        }

        /// <summary>
        /// Writes BLL method for SelectShared
        /// </summary>
        private void WriteSelectSharedWithSortExpressionMethod(StringBuilder sb)
        {
            // Emits an overload that takes the sort and bounds first and forwards them to the
            // eight-argument SelectShared, with isUseStoredProc true and no dynamic SQL. It is
            // written only for ASPNET45 with stored procedures, the only case where that
            // eight-argument form is emitted.
            if (_appType == ApplicationType.ASPNET45 && _isUseStoredProcedure)
            {
                sb.AppendLine("");
                sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " SelectShared(string sortByExpression, int? start, int? end, string storedProcName, string param = null, object paramValue = null)");
                sb.AppendLine("         {");
                sb.AppendLine("              return SelectShared(storedProcName, param, paramValue, true, null, sortByExpression, start, end);");
                sb.AppendLine("         }");
            }
        }
        
        /// <summary>
        ///  Writes BLL method for SelectShared
        /// </summary>
        private void WriteSelectSharedMethod(StringBuilder sb)
        {
            sb.AppendLine("");

            // Four signatures are possible. With stored procedures, ASPNET45 gets (storedProcName,
            // param, paramValue, isUseStoredProc, dynamicSQL, sortByExpression, start, end) and
            // other types get the first five. Without them, ASPNET45 gets (sql, param, paramValue,
            // sortByExpression, start, end) and other types get (sql) alone. Every caller emitted
            // in this class is written against the signature chosen by the same two settings.
            if (_isUseStoredProcedure)
            {
                if(_appType == ApplicationType.ASPNET45)
                    sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " SelectShared(string storedProcName, string param, object paramValue, " +
                        "bool isUseStoredProc = true, string dynamicSQL = null, string sortByExpression = null, int? start = null, int? end = null)");
                else
                    sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " SelectShared(string storedProcName, string param, object paramValue, bool isUseStoredProc = true, string dynamicSQL = \"\")");

                sb.AppendLine("         {");
                sb.AppendLine("              SqlConnection connection = Dbase.GetConnection();");
                sb.AppendLine("              SqlCommand command;");
                sb.AppendLine("");
                sb.AppendLine("              if (isUseStoredProc)");
                sb.AppendLine("                  command = Dbase.GetCommand(storedProcName, connection);");
                sb.AppendLine("              else");
                sb.AppendLine("                  command = new SqlCommand(dynamicSQL, connection);");

                if (_appType == ApplicationType.ASPNET45)
                {
                    sb.AppendLine("");
                    sb.AppendLine("              // select, skip, take, sort parameters");
                    // Paging parameters are bound only when all three are supplied, so one method
                    // serves both paged and unpaged calls. SelectAll passes none of them, so its
                    // query runs without @start, @end or @sortByExpression.
                    sb.AppendLine("              if (!String.IsNullOrEmpty(sortByExpression) && start != null && end != null)");
                    sb.AppendLine("              {");
                    sb.AppendLine("                  command.Parameters.AddWithValue(\"@start\", start.Value);");
                    sb.AppendLine("                  command.Parameters.AddWithValue(\"@end\", end.Value);");
                    sb.AppendLine("                  command.Parameters.AddWithValue(\"@sortByExpression\", sortByExpression);");
                    sb.AppendLine("              }");
                }

                // This switch has the same shape as the one in GetRecordCountShared: one case per
                // foreign-key column, binding that column's parameter to paramValue. The default
                // case adds nothing, and that is the case SelectAll's empty param reaches.
                if (_table.ForeignKeyCount > 0)
                {
                    sb.AppendLine("");
                    sb.AppendLine("              // parameters");
                    sb.AppendLine("              switch (param)");
                    sb.AppendLine("              {");

                    foreach (Column col in _table.Columns)
                    {
                        if (col.IsForeignKey)
                        {
                            sb.AppendLine("                  case \"" + col.NameCamelStyle + "\":");
                            sb.AppendLine("                      command.Parameters.AddWithValue(\"@" + col.NameCamelStyle + "\", paramValue);");
                            sb.AppendLine("                      break;");
                        }
                    }

                    sb.AppendLine("                  default:");
                    sb.AppendLine("                      break;");
                    sb.AppendLine("              }");
                }
            }
            else
            {
                // Without stored procedures and outside ASPNET45, the method takes only SQL text
                // and binds no parameters, so any filter must already be part of that text.
                if(_appType == ApplicationType.ASPNET45)
                    sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " SelectShared(string sql, string param, object paramValue, string sortByExpression = null, int? start = null, int? end = null)");
                else
                    sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " SelectShared(string sql)");

                sb.AppendLine("         {");
                sb.AppendLine("              SqlConnection connection = Dbase.GetConnection();");
                sb.AppendLine("              SqlCommand command = new SqlCommand(sql, connection);");

                if (_appType == ApplicationType.ASPNET45)
                {
                    sb.AppendLine("");
                    sb.AppendLine("              // select, skip, take, sort parameters");
                    sb.AppendLine("              if (!String.IsNullOrEmpty(sortByExpression) && start != null && end != null)");
                    sb.AppendLine("              {");
                    sb.AppendLine("                  command.Parameters.AddWithValue(\"@start\", start.Value);");
                    sb.AppendLine("                  command.Parameters.AddWithValue(\"@end\", end.Value);");
                    sb.AppendLine("                  command.Parameters.AddWithValue(\"@sortByExpression\", sortByExpression);");
                    sb.AppendLine("              }");

                    if (_table.ForeignKeyCount > 0)
                    {
                        sb.AppendLine("");
                        sb.AppendLine("              // parameters");
                        sb.AppendLine("              switch (param)");
                        sb.AppendLine("              {");

                        foreach (Column col in _table.Columns)
                        {
                            if (col.IsForeignKey)
                            {
                                sb.AppendLine("                  case \"" + col.NameCamelStyle + "\":");
                                sb.AppendLine("                      command.Parameters.AddWithValue(\"@" + col.NameCamelStyle + "\", paramValue);");
                                sb.AppendLine("                      break;");
                            }
                        }

                        sb.AppendLine("                  default:");
                        sb.AppendLine("                      break;");
                        sb.AppendLine("              }");
                    }
                }
            }

            // This tail is shared by every signature. It runs the command, maps each row, disposes
            // the command, connection and DataSet, and returns the collection, which is empty if
            // no rows came back.
            sb.AppendLine("");
            sb.AppendLine("              DataSet ds = Dbase.GetDbaseDataSet(command);");
            sb.AppendLine("              " + _table.Name + MyConstants.WordCollection + " " + _table.VariableObjCollectionName + " = new " + _table.Name + MyConstants.WordCollection + "();");
            sb.AppendLine("");
            sb.AppendLine("              if (ds.Tables[0].Rows.Count > 0)");
            sb.AppendLine("              {");
            sb.AppendLine("                 foreach(DataRow dr in ds.Tables[0].Rows)");
            sb.AppendLine("                 {");
            sb.AppendLine("                     " + _table.Name + " " + _table.VariableObjName + " = Create" + _table.Name + "FromDataRowShared(dr);");
            sb.AppendLine("                     " + _table.VariableObjCollectionName + ".Add(" + _table.VariableObjName + ");");
            sb.AppendLine("                 }");
            sb.AppendLine("              }");
            sb.AppendLine("");
            sb.AppendLine("              command.Dispose();");
            sb.AppendLine("              connection.Close();");
            sb.AppendLine("              connection.Dispose();");
            sb.AppendLine("              ds.Dispose();");
            sb.AppendLine("");
            sb.AppendLine("              return " + _table.VariableObjCollectionName + ";");
            sb.AppendLine("         }");
        }

        /// <summary>
        /// Writes BLL method for Insert
        /// </summary>
        private void WriteInsertMethod(StringBuilder sb)
        {
            // return type 
            string returnType = Functions.GetInsertMethodReturnType(_table);
            // Functions.GetInsertMethodReturnType decides whether Insert returns the new key. When
            // it yields "void", the emitted body is InsertUpdate(obj, false); as a plain
            // statement; otherwise it is return InsertUpdate(obj, false);.
            string returnKeyword = "return ";

            if (returnType == "void")
                returnKeyword = String.Empty;

            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Inserts a record");
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         public static " + returnType + " Insert(" + _table.Name + " " + _table.VariableObjName + ")");
            sb.AppendLine("         {");

            // With stored procedures, Insert passes its own procedure name, so one InsertUpdate
            // body serves both Insert and Update. Without them, InsertUpdate picks the companion
            // class's Insert or Update SQL from the isUpdate flag.
            if (_isUseStoredProcedure)
            {
                string storedProcName = Functions.GetStoredProcName(_table, StoredProcName.Insert, _spPrefixSuffixIndex, _storedProcPrefix, _storedProcSuffix);

                sb.AppendLine("             string storedProcName = \"" + storedProcName + "\";");
                sb.AppendLine("             " + returnKeyword + "InsertUpdate(" + _table.VariableObjName + ", false, storedProcName);");
            }
            else
            {
                sb.AppendLine("             " + returnKeyword + "InsertUpdate(" + _table.VariableObjName + ", false);");
            }

            sb.AppendLine("         }");
        }

        /// <summary>
        /// Writes BLL method for Update
        /// </summary>
        private void WriteUpdateMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Updates a record");
            sb.AppendLine("         /// </summary>");
            // Update is void even when InsertUpdate returns a key; the emitted call discards that
            // value.
            sb.AppendLine("         public static void Update(" + _table.Name + " " + _table.VariableObjName + ")");
            sb.AppendLine("         {");

            if (_isUseStoredProcedure)
            {
                string storedProcName = Functions.GetStoredProcName(_table, StoredProcName.Update, _spPrefixSuffixIndex, _storedProcPrefix, _storedProcSuffix);

                sb.AppendLine("             string storedProcName = \"" + storedProcName + "\";");
                sb.AppendLine("             InsertUpdate(" + _table.VariableObjName + ", true, storedProcName);");
            }
            else
            {
                sb.AppendLine("             InsertUpdate(" + _table.VariableObjName + ", true);");
            }

            sb.AppendLine("         }");
        }

        /// <summary>
        /// Writes BLL method for Insert/Update
        /// </summary>
        private void WriteInsertUpdateMethod(StringBuilder sb)
        {
            string returnType = Functions.GetInsertMethodReturnType(_table);

            sb.AppendLine("");

            // This is the private helper behind Insert and Update, and its return type matches
            // Insert's. The storedProcName parameter exists only in the stored-procedure form
            // because each caller supplies its own name.
            if (_isUseStoredProcedure)
                sb.AppendLine("         private static " + returnType + " InsertUpdate(" + _table.Name + " " + _table.VariableObjName + ", bool isUpdate, string storedProcName)");
            else
                sb.AppendLine("         private static " + returnType + " InsertUpdate(" + _table.Name + " " + _table.VariableObjName + ", bool isUpdate)");

            sb.AppendLine("         {");
            sb.AppendLine("             SqlConnection connection = Dbase.GetConnection();");

            if (_isUseStoredProcedure)
            {
                sb.AppendLine("             SqlCommand command = Dbase.GetCommand(storedProcName, connection);");
            }
            else
            {
                sb.AppendLine("             string sql = String.Empty;");
                sb.AppendLine("");
                sb.AppendLine("             if (isUpdate)");
                sb.AppendLine("                 sql = " + _table.Name + "Sql.Update();");
                sb.AppendLine("             else");
                sb.AppendLine("                 sql = " + _table.Name + "Sql.Insert();");
                sb.AppendLine("");
                sb.AppendLine("             SqlCommand command = new SqlCommand(sql, connection);");
            }

            sb.AppendLine("");

            // check for null strings / datetime / numbers in parameters
            // modify variables that should be null instead of the empty values that are represented, 
            // so that SQL will insert it as null too.

            int count = 0;
            // The generated body is built in three passes over the columns. The first declares an
            // object-typed local copy of each nullable value; the second replaces empty or null
            // values in those locals with DBNull.Value; the third binds every non-key column. The
            // object type is what allows a local to hold DBNull.Value.
            string variableName = string.Empty;

            // count the number of variables we need to create
            foreach (Column col in _table.Columns)
            {
                if (col.IsNullable)
                {
                    // Columns flagged IsIdentity, IsComputed, IsUniqueIdWithNewId or
                    // IsDateWithGetDate get no local. Under ASPNETMVC, nullable bit columns get no
                    // local either; the third pass binds them from the property.
                    if ( !(_appType == ApplicationType.ASPNETMVC && col.SQLDataType == SQLType.bit))
                    {
                        if (!col.IsIdentity && !col.IsComputed && !col.IsUniqueIdWithNewId && !col.IsDateWithGetDate)
                        {
                            // The same helper call is repeated in the later passes, so the
                            // declaration, the DBNull assignment and the AddWithValue all refer to
                            // one identifier.
                            variableName = Functions.GetNoneKeywordVariableName(col.NameCamelStyle, _language);
                            sb.AppendLine("             object " + variableName + " = " + _table.VariableObjName + "." + col.Name + ";");
                            count++;
                        }
                    }
                }
            }

            // A blank line separates the declarations from the checks only when at least one local
            // was declared.
            if (count > 0)
                sb.AppendLine("");

            // convert the empty value to null
            foreach (Column col in _table.Columns)
            {
                // This second pass uses exactly the same filter as the first. If the filters
                // differed, the emitted code would assign to a local that was never declared, or
                // leave one unconverted. String columns count as empty when null or "", other
                // types only when null, so an empty Notes string is stored as NULL.
                if (col.IsNullable)
                {
                    if (!(_appType == ApplicationType.ASPNETMVC && col.SQLDataType == SQLType.bit))
                    {
                        if (!col.IsIdentity && !col.IsComputed && !col.IsUniqueIdWithNewId && !col.IsDateWithGetDate)
                        {
                            // if string, check if string.empty
                            // else check if null
                            if (col.IsStringField)
                                sb.AppendLine("             if (String.IsNullOrEmpty(" + _table.VariableObjName + "." + col.Name + "))");
                            else
                                sb.AppendLine("             if (" + _table.VariableObjName + "." + col.Name + " == null)");

                            variableName = Functions.GetNoneKeywordVariableName(col.NameCamelStyle, _language);
                            sb.AppendLine("                 " + variableName + " = System.DBNull.Value;");
                            sb.AppendLine("");
                        }
                    }
                }
            }

            // Key binding depends on how many keys are auto-filled. If all are, keys are bound
            // only when isUpdate is true, so inserts carry no key parameters. If none are, every
            // key is always bound. If some are, see the mixed branch below. When the table has no
            // keys and the auto-filled count is also 0, this first test matches and an empty if
            // (isUpdate) block is written.
            if (_table.PrimaryKeyAutoFilledCount == _table.PrimaryKeyCount)
            {
                // all primary keys are AutoFilled
                sb.AppendLine("             // for update only");
                sb.AppendLine("             if (isUpdate)");
                sb.AppendLine("             {");

                // do it in a separate loop, b/c pk is always not null
                foreach (Column col in _table.PrimaryKeyColumns)
                {
                    sb.AppendLine("                 command.Parameters.AddWithValue(\"@" + col.NameCamelStyle + "\", " 
                        + _table.VariableObjName + "." + col.Name + ");");
                }

                sb.AppendLine("             }");
                sb.AppendLine("");
            }
            else if (_table.PrimaryKeyAutoFilledCount == 0)
            {
                // no primary keys are AutoFilled
                foreach (Column col in _table.PrimaryKeyColumns)
                {
                    // None of the keys is auto-filled, so every key value must come from the
                    // entity for inserts and updates alike; they are bound without the isUpdate
                    // test.
                    sb.AppendLine("             command.Parameters.AddWithValue(\"@" + col.NameCamelStyle + "\", " + _table.VariableObjName + "." + col.Name + ");");
                }
            }
            else
            {
                // mixed
                sb.AppendLine("             // for update only");
                // Keys flagged IsPrimaryKeyUnique are bound only on update, and the rest on every
                // call. For a unique key Id plus a plain key TenantId, Id goes inside the update
                // block and TenantId after it.
                sb.AppendLine("             if (isUpdate)");
                sb.AppendLine("             {");

                foreach (Column col in _table.PrimaryKeyColumns)
                {
                    if (col.IsPrimaryKeyUnique)
                    {
                        sb.AppendLine("                 command.Parameters.AddWithValue(\"@" + col.NameCamelStyle + "\", " + _table.VariableObjName + "." + col.Name + ");");
                    }
                }

                sb.AppendLine("             }");
                sb.AppendLine("");

                foreach (Column col in _table.PrimaryKeyColumns)
                {
                    if (!col.IsPrimaryKeyUnique)
                    {
                        sb.AppendLine("             command.Parameters.AddWithValue(\"@" + col.NameCamelStyle + "\", " + _table.VariableObjName + "." + col.Name + ");");
                    }
                }
            }

            // write the rest of column params
            foreach (Column col in _table.Columns)
            {
                // The third pass binds every remaining column that is neither a key nor one of the
                // excluded kinds. Key columns were bound above, so no column is bound twice.
                if (!col.IsPrimaryKey && !col.IsIdentity && !col.IsComputed && !col.IsUniqueIdWithNewId && !col.IsDateWithGetDate)
                {
                    if (!col.IsNullable)
                    {
                        // XElement values are sent as their XML text through ToString().
                        if (col.SystemType == "System.Xml.Linq.XElement")
                            sb.AppendLine("             command.Parameters.AddWithValue(\"@" + col.NameCamelStyle + "\", " + _table.VariableObjName + "." + col.Name + ".ToString());");
                        else
                            sb.AppendLine("             command.Parameters.AddWithValue(\"@" + col.NameCamelStyle + "\", " + _table.VariableObjName + "." + col.Name + ");");
                    }
                    else
                    {
                        variableName = Functions.GetNoneKeywordVariableName(col.NameCamelStyle, _language);

                        // For nullable columns, the local from the first pass is bound, so any
                        // DBNull substitution takes effect; an XElement local is turned into text
                        // only when it is not DBNull. ASPNETMVC bit columns had no local declared,
                        // so the next branch binds them from the property.
                        if (col.SystemType == "System.Xml.Linq.XElement")
                            sb.AppendLine("             command.Parameters.AddWithValue(\"@" + col.NameCamelStyle + "\", " + variableName + " == System.DBNull.Value ? " + variableName + " : " + variableName + ".ToString());");
                        else if (_appType == ApplicationType.ASPNETMVC && col.SQLDataType == SQLType.bit)
                            sb.AppendLine("             command.Parameters.AddWithValue(\"@" + col.NameCamelStyle + "\", " + _table.VariableObjName + "." + col.Name + ");");
                        else
                            sb.AppendLine("             command.Parameters.AddWithValue(\"@" + col.NameCamelStyle + "\", " + variableName + ");");
                    }
                }
            }

            // execute stored proc and return new newly created pk
            string pkValue = "newlyCreated" + _table.FirstPrimaryKeyName;

            sb.AppendLine("");

            // The key local starts as the entity's current first-key value. An update leaves it
            // unchanged and returns it; an insert replaces it with the scalar the command returns.
            // For a first key OrderID, the local is named newlyCreatedOrderID.
            if (returnType != "void")
            {
                sb.AppendLine("             // execute and return value");
                sb.AppendLine("             " + _table.FirstPrimaryKeySystemType + " " + pkValue + " = " + _table.VariableObjName + "." + _table.FirstPrimaryKeyName + ";");
                sb.AppendLine("");
                sb.AppendLine("             if (isUpdate)");
                sb.AppendLine("                 command.ExecuteNonQuery();");
                sb.AppendLine("             else");

                // A uniqueidentifier key held as a string is converted with ToString() because
                // SqlClient returns a Guid for that type. Every other type is cast directly, so
                // the query's first returned column must hold the new key in that exact type.
                if (_table.FirstPrimaryKeyStoredProcParameter == "uniqueidentifier" && _table.FirstPrimaryKeySystemType.ToLower() == "string")
                    sb.AppendLine("                 " + pkValue + " = command.ExecuteScalar().ToString();");
                else
                    sb.AppendLine("                 " + pkValue + " = (" + _table.FirstPrimaryKeySystemType + ")command.ExecuteScalar();");
            }
            else
            {
                sb.AppendLine("             command.ExecuteNonQuery();");
            }

            sb.AppendLine("");
            sb.AppendLine("             command.Dispose();");
            sb.AppendLine("             connection.Close();");
            sb.AppendLine("             connection.Dispose();");

            if (returnType != "void")
            {
                sb.AppendLine("");
                sb.AppendLine("             return " + pkValue + ";");
            }

            sb.AppendLine("         }");
            sb.AppendLine("");
        }

        /// <summary>
        /// Writes BLL method for Delete
        /// </summary>
        private void WriteDeleteMethod(StringBuilder sb)
        {
            // Delete takes the same key list as SelectByPrimaryKey. It binds each key by its camel
            // name, whether the command is a stored procedure or the companion class's Delete
            // text.
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Deletes a record based on primary key(s)");
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         public static void Delete(" + Functions.GetCommaDelimitedPrimaryKeysAndType(_table, _language) + ")");
            sb.AppendLine("         {");

            if (_isUseStoredProcedure)
            {
                string storedProcName = Functions.GetStoredProcName(_table, StoredProcName.Delete, _spPrefixSuffixIndex, _storedProcPrefix, _storedProcSuffix);

                sb.AppendLine("             SqlConnection connection = Dbase.GetConnection();");
                sb.AppendLine("             SqlCommand command = Dbase.GetCommand(\"" + storedProcName + "\", connection);");
            }
            else
            {
                sb.AppendLine("             string sql = " + _table.Name + "Sql.Delete();");
                sb.AppendLine("             SqlConnection connection = Dbase.GetConnection();");
                sb.AppendLine("             SqlCommand command = new SqlCommand(sql, connection);");
            }

            sb.AppendLine("");

            foreach (Column col in _table.PrimaryKeyColumns)
            {
                sb.AppendLine("             command.Parameters.AddWithValue(\"@" + col.NameCamelStyle + "\", " + col.NameCamelStyle + ");");
            }

            sb.AppendLine("");
            sb.AppendLine("             // execute stored proc");
            // The emitted code wraps execution in try/finally, so the command and connection are
            // disposed even when ExecuteNonQuery throws.
            sb.AppendLine("             try");
            sb.AppendLine("             {");
            sb.AppendLine("                 command.ExecuteNonQuery();");
            sb.AppendLine("             }");
            sb.AppendLine("             finally");
            sb.AppendLine("             {");
            sb.AppendLine("                 command.Dispose();");
            sb.AppendLine("                 connection.Close();");
            sb.AppendLine("                 connection.Dispose();");
            sb.AppendLine("             }");
            sb.AppendLine("         }");
        }

        /// <summary>
        /// Web_AddSearchCommandParamsShared
        /// </summary>
        /// <param name="sb"></param>
        private void WriteAddSearchCommandParamsSharedMethod(StringBuilder sb)
        {
            // The body is built first in its own StringBuilder and appended after the signature.
            // Each searchable column adds one AddWithValue, binding the value when present and
            // DBNull.Value otherwise, so the command carries a parameter for every such column.
            // Binary and spatial columns get no parameter. The helper is written under the same
            // condition that emits its callers, and any narrower condition would leave those calls
            // without a target.
            StringBuilder sbAddParams = new StringBuilder();
            string variableType;

            foreach (Column col in _table.Columns)
            {
                // must be a numeric or string (text) column 
                if (!col.IsBinaryOrSpatialDataType)
                {
                    // When Functions.GetFieldType returns String, the emitted test is
                    // IsNullOrEmpty, so an empty search string counts as absent. Any other type is
                    // tested only against null, so an int? search argument of 0 is still bound as
                    // 0.
                    variableType = Functions.GetFieldType(col);

                    if (variableType == "String")
                        sbAddParams.AppendLine("              if(!String.IsNullOrEmpty(" + col.NameCamelStyle + "))");
                    else
                        sbAddParams.AppendLine("              if(" + col.NameCamelStyle + " != null)");

                    sbAddParams.AppendLine("                  command.Parameters.AddWithValue(\"@" + col.NameCamelStyle + "\", " + col.NameCamelStyle + ");");
                    sbAddParams.AppendLine("              else");
                    sbAddParams.AppendLine("                  command.Parameters.AddWithValue(\"@" + col.NameCamelStyle + "\", System.DBNull.Value);");
                    sbAddParams.AppendLine("");
                }
            }

            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Adds search parameters to the Command object");
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         private static void AddSearchCommandParamsShared(SqlCommand command, " + Functions.GetCommaDelimitedParamsForSearchMethod(_table, _language) + ")");
            sb.AppendLine("         {");
            sb.Append(sbAddParams.ToString());
            sb.AppendLine("         }");
        }

        /// <summary>
        /// CreateFromDataRowShared
        /// </summary>
        /// <param name="sb"></param>
        private void WriteCreateFromDataRowSharedMethod(StringBuilder sb)
        {
            // counter tracks each column's position in _table.Columns and is used for sysname
            // columns, which are read by ordinal instead of by name. The result set must therefore
            // return columns in the same order as _table.Columns; for the third column, counter is
            // 2 and the emitted read is dr[2].
            int counter = 0;

            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Creates a " + _table.Name + " object from the passed data row");
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         private static " + _table.Name + " Create" + _table.Name + "FromDataRowShared(DataRow dr)");
            sb.AppendLine("         {");
            sb.AppendLine("             " + _table.Name + " " + _table.VariableObjName + " = new " + _table.Name + "();");
            sb.AppendLine("");

            foreach (Column col in _table.Columns)
            {
                // && binds tighter than ||, so the test reads: (nullable and (ASPNET or ASPNET45))
                // or (nullable and ASPNETMVC and not bit). Columns that match get a DBNull guard
                // that sets the property to null; all other columns, including nullable MVC bit
                // columns, are read and cast directly.
                if (col.IsNullable 
                    && (_appType == ApplicationType.ASPNET || _appType == ApplicationType.ASPNET45) 
                    || 
                    (col.IsNullable && _appType == ApplicationType.ASPNETMVC && col.SQLDataType != SQLType.bit))
                {
                    sb.AppendLine("");

                    // Foreign-key columns and other nullable columns get the same read and
                    // conversion; the foreign-key branch only adds a trailing blank line.
                    if (col.IsForeignKey)
                    {
                        if (col.SQLDataType == SQLType.sysname)
                            sb.AppendLine("             if (dr[" + counter + "] != System.DBNull.Value)");
                        else
                            sb.AppendLine("             if (dr[\"" + col.Name + "\"] != System.DBNull.Value)");

                        // Conversions are tried in this order: sysname by ordinal with a cast,
                        // XElement parsed from the column's text, string through ToString(), and
                        // anything else cast to SystemType. The string comparison uses ToLower(),
                        // so both String and string match.
                        if (col.SQLDataType == SQLType.sysname)
                            sb.AppendLine("                 " + _table.VariableObjName + "." + col.Name + " = (" + col.SystemType + ")dr[" + counter + "];");
                        else if (col.SystemType == "System.Xml.Linq.XElement")
                            sb.AppendLine("                 " + _table.VariableObjName + "." + col.Name + " = System.Xml.Linq.XElement.Parse(dr[\"" + col.Name + "\"].ToString());");
                        else if (col.SystemType.ToLower() == "string")
                            sb.AppendLine("                 " + _table.VariableObjName + "." + col.Name + " = dr[\"" + col.Name + "\"].ToString();");
                        else
                            sb.AppendLine("                 " + _table.VariableObjName + "." + col.Name + " = (" + col.SystemType + ")dr[\"" + col.Name + "\"];");

                        sb.AppendLine("             else");
                        sb.AppendLine("                 " + _table.VariableObjName + "." + col.Name + " = null;");
                        sb.AppendLine("");
                    }
                    else
                    {
                        if (col.SQLDataType == SQLType.sysname)
                            sb.AppendLine("             if (dr[" + counter + "] != System.DBNull.Value)");
                        else
                            sb.AppendLine("             if (dr[\"" + col.Name + "\"] != System.DBNull.Value)");


                        if (col.SQLDataType == SQLType.sysname)
                            sb.AppendLine("                 " + _table.VariableObjName + "." + col.Name + " = (" + col.SystemType + ")dr[" + counter + "];");
                        else if (col.SystemType == "System.Xml.Linq.XElement")
                            sb.AppendLine("                 " + _table.VariableObjName + "." + col.Name + " = System.Xml.Linq.XElement.Parse(dr[\"" + col.Name + "\"].ToString());");
                        else if (col.SystemType.ToLower() == "string")
                            sb.AppendLine("                 " + _table.VariableObjName + "." + col.Name + " = dr[\"" + col.Name + "\"].ToString();");
                        else
                            sb.AppendLine("                 " + _table.VariableObjName + "." + col.Name + " = (" + col.SystemType + ")dr[\"" + col.Name + "\"];");

                        sb.AppendLine("             else");
                        sb.AppendLine("                 " + _table.VariableObjName + "." + col.Name + " = null;");
                    }
                }
                else
                {
                    // Non-nullable columns use the same four-way conversion with no DBNull test. A
                    // NULL in such a column makes the cast or XElement.Parse throw, while a string
                    // column gets an empty string from DBNull's ToString().
                    if (col.SQLDataType == SQLType.sysname)
                        sb.AppendLine("             " + _table.VariableObjName + "." + col.Name + " = (" + col.SystemType + ")dr[" + counter + "];");
                    else if (col.SystemType == "System.Xml.Linq.XElement")
                        sb.AppendLine("             " + _table.VariableObjName + "." + col.Name + " = System.Xml.Linq.XElement.Parse(dr[\"" + col.Name + "\"].ToString());");
                    else if (col.SystemType.ToLower() == "string")
                        sb.AppendLine("             " + _table.VariableObjName + "." + col.Name + " = dr[\"" + col.Name + "\"].ToString();");
                    else
                        sb.AppendLine("             " + _table.VariableObjName + "." + col.Name + " = (" + col.SystemType + ")dr[\"" + col.Name + "\"];");
                }

                // Incremented for every column, matched or not, so it always equals the column's
                // index in _table.Columns.
                counter++;
            }

            // write related tables
            Functions.WriteRelatedTableStringBuilder(_table, sb, RelatedTablePart.DataLayerBaseWriteSelectSharedMethod,
                _selectedTables, _referencedTables, _targetFramework, _language);

            // The related-table lines from Functions.WriteRelatedTableStringBuilder have already
            // been placed inside the mapping method, ahead of this return.
            sb.AppendLine("");
            sb.AppendLine("             return " + _table.VariableObjName + ";");
            sb.AppendLine("         }");
        }

        #endregion

        #region Writing BLL Express Methods

        /// <summary>
        /// Stub counterpart of WriteMethods, following the Tables layout whatever _generateFrom is.
        /// It writes no GetRecordCountShared, SelectAllDynamicWhere, AddSearchCommandParamsShared
        /// or row-mapping method, since no stub body calls anything. The same key and
        /// application-type tests decide which stubs appear.
        /// </summary>
        private void WriteMethodsExpress(StringBuilder sb)
        {
            if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
                WriteSelectByPrimaryKeyMethodExpress(sb);

            // The ASPNET45 stubs come in the same order as the working methods, so a class
            // generated by this version exposes the same counting, paging and totals names.
            if (_appType == ApplicationType.ASPNET45)
            {
                WriteGetRecordCountMethodExpress(sb);
                WriteGetRecordByCountMethodsExpress(sb);
                WriteGetRecordCountDynamicWhereExpress(sb);
                WriteSelectSkipAndTakeMethodExpress(sb);
                WriteSelectSkipAndTakeByMethodsExpress(sb);
                WriteSelectSkipAndTakeDynamicWhereMethodExpress(sb);
                if (_table.IsContainsMoneyOrDecimalField)
                    WriteSelectTotalsMethodExpress(sb);
            }

            WriteSelectAllMethodExpress(sb);
            WriteCollectionByMethodsExpress(sb);

            if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly && _table.PrimaryKeyCount == 1)
                WriteSelectDropDownListDataExpress(sb);

            WriteSelectSharedMethodExpress(sb);
            WriteInsertMethodExpress(sb);

            if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
                WriteUpdateMethodExpress(sb);

            WriteInsertUpdateMethodExpress(sb);
            WriteDeleteMethodExpress(sb);
        }

        /// <summary>
        /// Each Express writer emits a signature and a body that throws NotImplementedException
        /// after an "add your code here" marker. Callers compile against these stubs but fail at
        /// run time until a body is supplied.
        /// </summary>
        private void WriteSelectByPrimaryKeyMethodExpress(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Selects a record by primary key(s)");
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         public static " + _table.Name + " SelectByPrimaryKey(" + Functions.GetCommaDelimitedPrimaryKeysAndType(_table, _language) + ")");
            sb.AppendLine("         {");
            sb.AppendLine("            // add your code here");
            sb.AppendLine("            throw new NotImplementedException();");
            sb.AppendLine("         }");
        }

    
        private void WriteSelectAllMethodExpress(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Selects all " + _table.Name);
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " SelectAll()");
            sb.AppendLine("         {");
            sb.AppendLine("            // add your code here");
            sb.AppendLine("            throw new NotImplementedException();");
            sb.AppendLine("         }");
        }

        /// <summary>
        /// One stub is written per foreign-key column, with the same name and parameter as in
        /// WriteCollectionByMethods.
        /// </summary>
        private void WriteCollectionByMethodsExpress(StringBuilder sb)
        {
            foreach (Column col in _table.Columns)
            {
                if (col.IsForeignKey)
                {
                    sb.AppendLine("");
                    sb.AppendLine("         /// <summary>");
                    sb.AppendLine("         /// Selects all " + _table.Name + " by " + col.ForeignKeyTableName + ", related to column " + col.Name);
                    sb.AppendLine("         /// </summary>");
                    sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " Select" + _table.Name + "CollectionBy" + col.Name + "(" + col.ForeignKeySystemType + " " + col.ForeignKeyColumnNameCamelStyle + ")");
                    sb.AppendLine("         {");
                    sb.AppendLine("            // add your code here");
                    sb.AppendLine("            throw new NotImplementedException();");

                    sb.AppendLine("         }");
                }
            }
        }

      
        private void WriteSelectDropDownListDataExpress(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Selects " + _table.FirstPrimaryKeyName + " and " + _table.DataTextField + " columns for use with a DropDownList web control");
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " Select" + _table.Name + MyConstants.WordDropDownListData + "()");
            sb.AppendLine("         {");
            sb.AppendLine("            // add your code here");
            sb.AppendLine("            throw new NotImplementedException();");
            sb.AppendLine("         }");
        }

   
        /// <summary>
        /// Unlike WriteSelectSharedMethod, this stub has one fixed three-parameter signature
        /// regardless of stored-procedure use or application type.
        /// </summary>
        private void WriteSelectSharedMethodExpress(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " SelectShared(string storedProcName, string param, object paramValue)");
            sb.AppendLine("         {");
            sb.AppendLine("            // add your code here");
            sb.AppendLine("            throw new NotImplementedException();");
            sb.AppendLine("         }");
        }

      
        /// <summary>
        /// The return type comes from the same Functions helper as the working Insert, so a table
        /// whose Insert returns a key gets a key-returning stub.
        /// </summary>
        private void WriteInsertMethodExpress(StringBuilder sb)
        {
            // return type 
            string returnType = Functions.GetInsertMethodReturnType(_table);

            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Inserts a record");
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         public static " + returnType + " Insert(" + _table.Name + " " + _table.VariableObjName + ")");
            sb.AppendLine("         {");
            sb.AppendLine("            // add your code here");
            sb.AppendLine("            throw new NotImplementedException();");
            sb.AppendLine("         }");
        }

        private void WriteUpdateMethodExpress(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Updates a record");
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         public static void Update(" + _table.Name + " " + _table.VariableObjName + ")");
            sb.AppendLine("         {");
            sb.AppendLine("            // add your code here");
            sb.AppendLine("            throw new NotImplementedException();");
            sb.AppendLine("         }");
        }

        /// <summary>
        /// Always the two-parameter form; the storedProcName parameter of the working
        /// stored-procedure version is never written here.
        /// </summary>
        private void WriteInsertUpdateMethodExpress(StringBuilder sb)
        {
            string returnType = Functions.GetInsertMethodReturnType(_table);

            sb.AppendLine("");

            sb.AppendLine("         private static " + returnType + " InsertUpdate(" + _table.Name + " " + _table.VariableObjName + ", bool isUpdate)");

            sb.AppendLine("         {");
            sb.AppendLine("            // add your code here");
            sb.AppendLine("            throw new NotImplementedException();");
            sb.AppendLine("         }");
        }

        /// <summary>
        /// Takes the same key parameter list as the working Delete, from
        /// Functions.GetCommaDelimitedPrimaryKeysAndType.
        /// </summary>
        private void WriteDeleteMethodExpress(StringBuilder sb)
        {
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Deletes a record based on primary key(s)");
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         public static void Delete(" + Functions.GetCommaDelimitedPrimaryKeysAndType(_table, _language) + ")");
            sb.AppendLine("         {");
            sb.AppendLine("            // add your code here");
            sb.AppendLine("            throw new NotImplementedException();");
            sb.AppendLine("         }");
        }

        #region ASP.NET 4.5 Express Methods

        /// <summary>
        /// GetRecordCountMethodExpress
        /// </summary>
        /// <param name="sb"></param>
        private void WriteGetRecordCountMethodExpress(StringBuilder sb)
        {
            // These stubs are written only when WriteMethodsExpress sees ASPNET45, and they use
            // the working versions' names and signatures.
            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Gets the total number of records in the " + _table.Name + " table");
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         public static int GetRecordCount()");
            sb.AppendLine("         {");
            sb.AppendLine("            // add your code here");
            sb.AppendLine("            throw new NotImplementedException();");
            sb.AppendLine("         }");
        }

        /// <summary>
        ///  GetRecordCountBy[fk column]
        /// </summary>
        /// <param name="sb"></param>
        private void WriteGetRecordByCountMethodsExpress(StringBuilder sb)
        {
            // One stub is written per foreign-key column, and its parameter type is the column's
            // own SystemType, as in the working GetRecordCountBy methods.
            foreach (Column col in _table.Columns)
            {
                if (col.IsForeignKey)
                {
                    sb.AppendLine("");
                    sb.AppendLine("         /// <summary>");
                    sb.AppendLine("         /// Gets the total number of records in the " + _table.Name + " table by " + col.Name);
                    sb.AppendLine("         /// </summary>");
                    sb.AppendLine("         public static int GetRecordCountBy" + col.Name + "(" + col.SystemType + " " + col.NameCamelStyle + ")");
                    sb.AppendLine("         {");
                    sb.AppendLine("            // add your code here");
                    sb.AppendLine("            throw new NotImplementedException();");
                    sb.AppendLine("         }");
                }
            }
        }

        /// <summary>
        /// GetRecordCountDynamicWhere
        /// </summary>
        private void WriteGetRecordCountDynamicWhereExpress(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Gets the total number of records in the " + _table.Name + " table based on search parameters");
            sb.AppendLine("         /// </summary>");
            // The search parameter list comes from the same Functions helper as the working
            // GetRecordCountDynamicWhere, so the signatures match.
            sb.AppendLine("         public static int GetRecordCountDynamicWhere(" + Functions.GetCommaDelimitedParamsForSearchMethod(_table, _language) + ")");
            sb.AppendLine("         {");
            sb.AppendLine("            // add your code here");
            sb.AppendLine("            throw new NotImplementedException();");
            sb.AppendLine("         }");
        }

        /// <summary>
        /// SelectSkipAndTakeMethod...
        /// </summary>
        /// <param name="sb"></param>
        private void WriteSelectSkipAndTakeMethodExpress(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Selects " + _table.Name + " records sorted by the sortByExpression and returns records between the start and end");
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " SelectSkipAndTake(string sortByExpression, int start, int end)");
            sb.AppendLine("         {");
            sb.AppendLine("            // add your code here");
            sb.AppendLine("            throw new NotImplementedException();");

            sb.AppendLine("         }");
        }

        /// <summary>
        /// writes the SelectSkipAndTakeBy[FK] methods for each foreign key column
        /// </summary>
        private void WriteSelectSkipAndTakeByMethodsExpress(StringBuilder sb)
        {
            foreach (Column col in _table.Columns)
            {
                if (col.IsForeignKey)
                {
                    sb.AppendLine("");
                    sb.AppendLine("         /// <summary>");
                    sb.AppendLine("         /// Selects records by " + col.Name + " as a collection (List) of " + _table.Name + " sorted by the sortByExpression and returns the maximumRows (# of records) starting from the startRowIndex");
                    sb.AppendLine("         /// </summary>");
                    sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " SelectSkipAndTakeBy" + col.Name + "(string sortByExpression, int start, int end, " + col.SystemType + " " + col.NameCamelStyle + ")");
                    sb.AppendLine("         {");
                    sb.AppendLine("            // add your code here");
                    sb.AppendLine("            throw new NotImplementedException();");

                    sb.AppendLine("         }");
                }
            }
        }

        /// <summary>
        /// SelectSkipAndTakeDynamicWhereMethod
        /// </summary>
        /// <param name="sb"></param>
        private void WriteSelectSkipAndTakeDynamicWhereMethodExpress(StringBuilder sb)
        {
            // The search arguments come first and the sort and bounds last, the same order as in
            // the working SelectSkipAndTakeDynamicWhere.
            sb.AppendLine("");
            sb.AppendLine("         public static " + _table.Name + MyConstants.WordCollection + " SelectSkipAndTakeDynamicWhere(" + Functions.GetCommaDelimitedParamsForSearchMethod(_table, _language) + ", string sortByExpression, int start, int end)");
            sb.AppendLine("         {");
            sb.AppendLine("            // add your code here");
            sb.AppendLine("            throw new NotImplementedException();");

            sb.AppendLine("         }");
        }

        /// <summary>
        /// SelectTotals
        /// </summary>
        /// <param name="sb"></param>
        private void WriteSelectTotalsMethodExpress(StringBuilder sb)
        {
            // Written only when the table has a money or decimal column, under the same test as
            // the working SelectTotals.
            sb.AppendLine("");
            sb.AppendLine("         /// <summary>");
            sb.AppendLine("         /// Gets the grand total or sum of fields with a money of decimal data type");
            sb.AppendLine("         /// </summary>");
            sb.AppendLine("         public static " + _table.Name + " SelectTotals()");
            sb.AppendLine("         {");
            sb.AppendLine("            // add your code here");
            sb.AppendLine("            throw new NotImplementedException();");

            sb.AppendLine("         }");

        }

        #endregion

        #endregion

        #endregion

        #endregion
    }
}
