/*
 * Writes a Visual Basic source file of usage examples for one table's generated business object.
 * Building the object with the full constructor calls Generate at once, which collects the whole
 * text in one StringBuilder and writes it to the examples directory. Generate writes a class
 * header, then calls the Write*Example methods in a fixed order, each adding one VB Sub to the
 * shared builder. The literal values in the examples come from GetSampleData, which uses each
 * column's SampleData, falls back to GetConstantValueByType when it is empty, and may query the
 * database for the next integer key.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using Enum = CodeGenAPI45.Enum;

namespace CodeGenAPI45
{
    public class CodeExampleVB_Old
    {
        /// <summary>
        /// Table whose examples are written; its name, columns and key metadata drive every line of
        /// output.
        /// </summary>
        private Table _table;
        private Tables _selectedTables;
        /// <summary>
        /// Passed with _selectedTables to Functions.WriteRelatedTableStringBuilder, which appends
        /// related-table select code inside the select examples.
        /// </summary>
        private DataTable _referencedTables;        
        private string _fileExtension;
        private string _nameSpace;
        private string _directory;
        private string _path;
        private TargetFramework _targetFramework;
        private bool _isTesting;
        /// <summary>
        /// Used only by GetSampleData, to look up the highest existing integer primary key for
        /// Insert and Delete examples.
        /// </summary>
        private Dbase _dbase;

        /// <summary>
        /// VB access modifiers written for the generated class and for each Sub; Generate replaces
        /// them in testing mode, so they must be set before any Write method runs.
        /// </summary>
        private string _classAccessablity = "Friend";
        private string _methodAccessablity = "Private";

        // constructor
        public CodeExampleVB_Old() { }

        // constructor
        public CodeExampleVB_Old(Table table,
                              Tables selectedTables,
                              DataTable referencedTables,
                              string fileExtension,
                              string nameSpace, 
                              string path,
                              string examplesDirectory,
                              TargetFramework targetFramework,
                              bool isTesting,
                              string connectionString)
        {            
            _table = table;
            _selectedTables = selectedTables;
            _referencedTables = referencedTables;
            _fileExtension = fileExtension;
            _nameSpace = nameSpace;
            // Plain concatenation with no separator added: e.g. path "C:\Out\" plus "Examples\"
            // gives "C:\Out\Examples\", so both parts must carry their own trailing separators.
            _directory = path + examplesDirectory;
            _path = path;
            _targetFramework = targetFramework;
            _isTesting = isTesting;
            // Created here so GetSampleData can run its key lookup queries against the same
            // connection string.
            _dbase = new Dbase(connectionString, path);

            // The file is written as a side effect of construction; the parameterless constructor
            // leaves every field unset and writes nothing.
            Generate();
        }

        // generates examples file to disk
        private void Generate()
        {
            // In testing mode the class becomes Public and each example Sub becomes Public Shared,
            // so the Subs can be called from outside the class; otherwise they stay Friend and
            // Private.
            if (_isTesting)
            {
                _classAccessablity = "Public";
                _methodAccessablity = "Public Shared";
            }

            // generate code examples
            using (StreamWriter sw = new StreamWriter(_directory + _table.Name + MyConstants.WordExample + _fileExtension))
            {
                // The file name is _directory + table name + MyConstants.WordExample +
                // _fileExtension, and StreamWriter replaces any existing file; all text is built
                // here and written in a single Write once End Class is appended.
                StringBuilder sb = new StringBuilder();
                sb.Append("Imports System \r\n");
                sb.Append("Imports " + _nameSpace + ".BusinessObject \r\n");
                sb.Append(" \r\n");
                sb.Append("''' <summary> \r\n");
                sb.Append("''' These are data-centric code examples for the " + _table.Name + " _table. \r\n");
                sb.Append("''' You can cut and paste the respective codes into your application \r\n");
                sb.Append("''' by changing the sample values assigned from these examples. \r\n");
                sb.Append("''' NOTE: This class contains private methods because they're \r\n");
                sb.Append("''' not meant to be called by an outside client.  Each method contains \r\n");
                sb.Append("''' code for the respective example being shown \r\n");
                sb.Append("''' </summary> \r\n");
                // The class name matches the file name; NotInheritable plus the private Sub New
                // below means the class cannot be created or derived from outside.
                sb.Append(_classAccessablity + " NotInheritable Class " + _table.Name + MyConstants.WordExample + " \r\n");
                sb.Append(" \r\n");
                sb.Append("    Private Sub New() \r\n");
                sb.Append("    End Sub \r\n");

                // The call order fixes the order of Subs in the output; this method and
                // WriteCollectionByExample leave their Subs open and rely on
                // WriteSelectAllSharedExample to close them.
                WriteSelectAllExample(sb);
                // Tables made only of primary and foreign key columns get no SelectByPrimaryKey
                // and no Update example.
                if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
                {
                    WriteSelectByPrimaryKeyExample(sb);
                }
                WriteCollectionByExample(sb);
                WriteInsertExample(sb);

                if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
                {
                    WriteUpdateExample(sb);
                }
                    
                WriteDeleteExample(sb);

                // Must come after every example Sub has been appended.
                sb.Append("End Class \r\n");

                sw.Write(sb.ToString());
            }
        }

        // builds public static SelectByPrimaryKeyExample partial class method
        private void WriteSelectByPrimaryKeyExample(StringBuilder sb)
        {
            // Uses the Select operation, so integer keys return their SampleData unchanged (no
            // database lookup) and Guid keys become a parse of their sample text.
            string sampleValues = GetCommaDelimitedSampleValues(CrudOperation.Select);

            sb.Append(" \r\n");
            sb.Append("    " + _methodAccessablity + " Sub SelectByPrimaryKey() \r\n");
            sb.Append("        ' select a record by primary key(s) \r\n");

            // Only the first primary key's type is checked; the hint comment holds a newly
            // generated Guid, so it differs on each run.
            if (_table.FirstPrimaryKeySystemType == "Guid")
            {
                sb.Append("        ' e.g. Guid.Parse(\"" + System.Guid.NewGuid().ToString() + "\") \r\n");
            }
            // E.g. table Customer with variable name customer and one key sample 5 gives "Dim
            // customer As Customer = Customer.SelectByPrimaryKey(5)".
            sb.Append("        Dim " + _table.VariableObjName + " As " + _table.Name + " = " + _table.Name + ".SelectByPrimaryKey(" + sampleValues + ") \r\n");
            sb.Append(" \r\n");
            sb.Append("        If " + _table.VariableObjName + " IsNot Nothing Then \r\n");
            sb.Append("            ' if record is found, a record is returned \r\n");

            string noneKeywordVariableName;
            // Every column, key columns included, gets a local Dim that reads the matching
            // property of the selected record.
            foreach (Column column in _table.Columns)
            {
                // The local name comes from Functions.GetNoneKeywordVariableName applied to the
                // camel-case column name, for VB.
                noneKeywordVariableName = Functions.GetNoneKeywordVariableName(column.NameCamelStyle, Enum.Language.VB);
                sb.Append("            Dim " + noneKeywordVariableName + " As " + column.SystemType + " = " + _table.VariableObjName + "." + column.Name + " \r\n");
            }

            // Related-table select code is appended inside the If block, before End If closes it.
            Functions.WriteRelatedTableStringBuilder(_table,
                                                     sb,
                                                     RelatedTablePart.CodeExampleSelects,
                                                     _selectedTables,
                                                     _referencedTables,
                                                     _targetFramework,
                                                     Enum.Language.VB);

            sb.Append("        End If \r\n");
            sb.Append("    End Sub \r\n");
        }

        // builds public static SelectAllExample partial class method
        private void WriteSelectAllExample(StringBuilder sb)
        {
            sb.Append(" \r\n");
            sb.Append("    " + _methodAccessablity + " Sub SelectAll() \r\n");
            sb.Append("        ' select all records \r\n");
            // Opens the SelectAll Sub and assigns the collection; the sort, the loop and End Sub
            // are appended by WriteSelectAllSharedExample.
            sb.Append("        Dim " + _table.VariableObjCollectionName + " As " + _table.Name + "Collection = " + _table.Name + ".SelectAll() \r\n");

            WriteSelectAllSharedExample(sb);
        }

        // builds public static CollectionByExample partial class method(s)
        // one for each foreign key column in the table
        private void WriteCollectionByExample(StringBuilder sb)
        {
            // Comma-terminated list of the method-name suffixes already used, checked with
            // Functions.IsInCommaDelimitedList.
            StringBuilder previousTableNames = new StringBuilder();
            // One counter for all foreign keys, not one per referenced table: columns referencing
            // Customer, Customer, Order, Order get suffixes Customer, Customer1, Order, Order2.
            int uniqueNameCounter = 0;
            string foreignKeyValue;
            string tableUniqueName;

            foreach (Column column in _table.Columns)
            {
                if (column.IsForeignKey)
                {
                    // Sample values for foreign keys use the Select operation, so integer keys are
                    // taken from SampleData without a database query.
                    foreignKeyValue = GetSampleData(column, CrudOperation.Select);
                    tableUniqueName = column.ForeignKeyTableName;

                    // this is a check to make a foreign-key
                    // method unique; for example, if a column named
                    // ForeignKeyID gives a method named SelectAllByForeignKey,
                    // a second column named BackupForeignKeyID would also give
                    // a method named SelectAllByForeignKey, causing an error
                    // in code.  If this becomes the case, then we need to name the
                    // method SelectAllByForeignKey2 for the second column so this
                    // sp will not fail
                    if (Functions.IsInCommaDelimitedList(previousTableNames, tableUniqueName))
                    {
                        uniqueNameCounter++;
                        tableUniqueName += uniqueNameCounter.ToString();
                    }
                    // The suffixed name is added as well, so a third reference to the same table
                    // still finds the bare name and gets the next counter value.
                    previousTableNames.Append(tableUniqueName + ",");

                    sb.Append(" \r\n");
                    sb.Append("    ''' <summary> \r\n");
                    // The summary names the unsuffixed referenced table and the column, so two
                    // methods for the same table can still be told apart.
                    sb.Append("    ''' Select all records by " + column.ForeignKeyTableName + ", related to column " + column.Name + " \r\n");
                    sb.Append("    ''' </summary>  \r\n");
                    // The Sub name and the method it calls both use the suffixed name, e.g.
                    // SelectOrderCollectionByCustomer1.
                    sb.Append("    " + _methodAccessablity + " Sub Select" + _table.Name + "CollectionBy" + tableUniqueName + "() \r\n");

                    sb.Append("        Dim " + _table.VariableObjCollectionName + " As " + _table.Name + "Collection = " + _table.Name + ".Select" + _table.Name + "CollectionBy" + tableUniqueName + "(" + foreignKeyValue + ") \r\n");

                    // Appends the shared sort and loop code and the End Sub that closes this Sub.
                    WriteSelectAllSharedExample(sb);
                }
            }
        }

        // builds code for shared methods SelectAllExample() and SelectCollectionByProductExample()
        private void WriteSelectAllSharedExample(StringBuilder sb)
        {
            // Stays empty when every column is a primary key or of xml type; then no sort lines
            // are written and only the loop is.
            string columnToSortBy = string.Empty;

            // sorting code here uses the first column found in selected table that does not contain a primary-key, otherwise
            // without the user having to modify code, their code could break if it were to sort by a primary-key but at that
            // point in the code the primary-key collection is empty because the code just assigned the collection.  (This is
            // something generated code users may not realize)
            foreach (Column c in _table.Columns)
            {
                if (!c.IsPrimaryKey && c.SQLDataType != SQLType.xml)
                {
                    columnToSortBy = c.Name;
                    break;
                }
            }

            if (!string.IsNullOrEmpty(columnToSortBy))
            {
                string addressOf = string.Empty;

                // Only .NET 2.0 and 3.5 targets get the AddressOf prefix, e.g.
                // "orders.Sort(AddressOf Order.ByOrderDate)"; other targets pass Order.ByOrderDate
                // directly.
                if (_targetFramework == TargetFramework.DotNetFramework35 ||
                    _targetFramework == TargetFramework.DotNetFramework20)
                {
                    addressOf = "AddressOf ";
                }

                sb.Append(" \r\n");
                sb.Append("        ' you can optionally sort ascending the collection by your chosen field \r\n");
                sb.Append("        " + _table.VariableObjCollectionName + ".Sort(" + addressOf + _table.Name + ".By" + columnToSortBy + ") \r\n");
                sb.Append(" \r\n");
                sb.Append("        ' to sort descending, add this line to the Sort code above \r\n");
                // Written as a separate statement that runs after Sort, so the ascending order is
                // reversed to give descending order.
                sb.Append("        " + _table.VariableObjCollectionName + ".Reverse() \r\n");
            }

            sb.Append(" \r\n");
            sb.Append("        ' loop through all the " + _table.Name + " \r\n");
            // The loop variable reuses the table's VariableObjName, and each column's Dim below
            // reads from it.
            sb.Append("        For Each " + _table.VariableObjName + " As " + _table.Name + " In " + _table.VariableObjCollectionName + " \r\n");

            string noneKeywordVariableName;
            foreach (Column column in _table.Columns)
            {
                noneKeywordVariableName = Functions.GetNoneKeywordVariableName(column.NameCamelStyle, Enum.Language.VB);
                sb.Append("            Dim " + noneKeywordVariableName + " As " + column.SystemType + " = " + _table.VariableObjName + "." + column.Name + " \r\n");                
            }

            // Related-table code is placed inside the loop body, before Next.
            Functions.WriteRelatedTableStringBuilder(_table,
                                                     sb,
                                                     RelatedTablePart.CodeExampleSelects,
                                                     _selectedTables,
                                                     _referencedTables,
                                                     _targetFramework,
                                                     Enum.Language.VB);

            sb.Append("        Next \r\n");
            // Closes the Sub that the caller opened.
            sb.Append("    End Sub \r\n");
        }

        // builds non-static InsertExample partial class method
        private void WriteInsertExample(StringBuilder sb)
        {
            sb.Append(" \r\n");
            sb.Append("    " + _methodAccessablity + " Sub Insert() \r\n");
            sb.Append("        ' first instantiate a new " + _table.Name + " \r\n");
            sb.Append("        Dim " + _table.VariableObjName + " As New " + _table.Name + "() \r\n");
            sb.Append(" \r\n");
            sb.Append("        ' assign values you want inserted \r\n");

            string constValue;
            foreach (Column column in _table.Columns)
            {
                // Skips only columns that are both primary key and IsPrimaryKeyUnique; other key
                // columns are assigned like ordinary columns.
                if (!column.IsPrimaryKey || !column.IsPrimaryKeyUnique)
                {
                    // The Insert operation makes integer primary keys of mixed-column tables query
                    // the database for the current highest key plus one.
                    constValue = GetSampleData(column, CrudOperation.Insert);
                    sb.Append("        " + _table.VariableObjName + "." + column.Name + " = " + constValue + " \r\n");
                }
            }

            // The returned key is captured only when there is exactly one primary key, typed as
            // FirstPrimaryKeySystemType; with zero or several keys Insert is called without using
            // its result.
            if (_table.PrimaryKeyCount == 1)
            {
                sb.Append(" \r\n");
                sb.Append("        ' finally, insert a new record \r\n");
                sb.Append("        ' the insert method returns the newly created primary key \r\n");
                sb.Append("        Dim newlyCreatedPrimaryKey As " + _table.FirstPrimaryKeySystemType + " = " + _table.VariableObjName + ".Insert() \r\n");
            }
            else
            {
                sb.Append(" \r\n");
                sb.Append("        ' finally, insert a new record \r\n");
                sb.Append("        " + _table.VariableObjName + ".Insert() \r\n");
            }

            sb.Append("    End Sub \r\n");
        }

        // builds private static UpdateExample partial class method
        private void WriteUpdateExample(StringBuilder sb)
        {
            string constValue = string.Empty; ;

            sb.Append(" \r\n");
            sb.Append("    " + _methodAccessablity + " Sub Update() \r\n");
            sb.Append("        ' first instantiate a new " + _table.Name + " \r\n");
            sb.Append("        Dim " + _table.VariableObjName + " As New " + _table.Name + "() \r\n");
            sb.Append(" \r\n");
            sb.Append("        ' assign the existing primary key(s) \r\n");
            sb.Append("        ' of the record you want updated \r\n");
            // Every primary key column is assigned, and each Guid key is preceded by its own hint
            // comment with a fresh Guid.
            foreach (Column column in _table.PrimaryKeyColumns)
            {
                if (column.SystemType == "Guid")
                {
                    sb.Append("        ' e.g. Guid.Parse(\"" + System.Guid.NewGuid().ToString() + "\") \r\n");
                }

                // The Update operation gives Guid keys a parse of their sample text and integer
                // keys their SampleData, with no database query.
                constValue = GetSampleData(column, CrudOperation.Update);
                sb.Append("        " + _table.VariableObjName + "." + column.Name + " = " + constValue + " \r\n");
            }

            sb.Append(" \r\n");
            sb.Append("        ' assign values you want updated \r\n");

            foreach (Column column in _table.Columns)
            {
                if (!column.IsPrimaryKey)
                {
                    // CrudOperation.None matches none of the operation checks, so Guid columns
                    // here get Guid.NewGuid() and integer columns get their SampleData.
                    constValue = GetSampleData(column, CrudOperation.None);
                    sb.Append("        " + _table.VariableObjName + "." + column.Name + " = " + constValue + " \r\n");
                }
            }

            sb.Append(" \r\n");
            sb.Append("        ' finally, update an existing record \r\n");
            sb.Append("        " + _table.VariableObjName + ".Update() \r\n");
            sb.Append("    End Sub \r\n");
        }

        // builds static DeleteExample partial class method
        private void WriteDeleteExample(StringBuilder sb)
        {
            // The Delete operation makes an integer key of a mixed-column table query the
            // database, giving the highest stored key plus one.
            string sampleValues = GetCommaDelimitedSampleValues(CrudOperation.Delete);

            sb.Append(" \r\n");
            sb.Append("    " + _methodAccessablity + " Sub Delete() \r\n");
            sb.Append("        ' delete a record by primary key \r\n");

            // As in SelectByPrimaryKey, only the first key's type decides whether a Guid hint
            // comment is written.
            if (_table.FirstPrimaryKeySystemType == "Guid")
            {
                sb.Append("        ' e.g. Guid.Parse(\"" + System.Guid.NewGuid().ToString() + "\") \r\n");
            }
            // E.g. key samples 7 and "abc" give "Customer.Delete(7, "abc")"; a table with no
            // primary key gets empty parentheses.
            sb.Append("        " + _table.Name + ".Delete(" + sampleValues + ") \r\n");
            sb.Append("    End Sub \r\n");
        }

        // returns comma-delimited sample values for primary keys, otherwise constant values
        private string GetCommaDelimitedSampleValues(CrudOperation operation)
        {
            StringBuilder sb = new StringBuilder();
            string constValue;

            foreach (Column column in _table.PrimaryKeyColumns)
            {
                constValue = GetSampleData(column, operation);
                // Every value is followed by ", ", so the last separator must be removed
                // afterwards.
                sb.Append(constValue + ", ");                
            }
            // a table without primary key has no comma to strip
            if (sb.ToString().LastIndexOf(",") >= 0)
            {
                // Removes only the last comma, and Trim then drops the trailing space: "5, 6, "
                // becomes "5, 6 " and then "5, 6"; zero keys return an empty string.
                sb.Replace(",", "", sb.ToString().LastIndexOf(","), 1);
            }

            return sb.ToString().Trim();
        }

        // if column system type is string then returns value encapsulated by quotes, if 
        // system type is date then returns DateTime.Now, otherwise a generic constant value
        private string GetSampleData(Column column, CrudOperation operation)
        {           
            // An empty or null SampleData gives fixed constants by type, with no database access.
            if (string.IsNullOrEmpty(column.SampleData))
            {
                return GetConstantValueByType(column, operation);
            }

            // This check must come before the general string check, or xml string columns would be
            // given their own SampleData.
            if (column.SystemType.ToLower() == "string" && column.SQLDataType == SQLType.xml)
            {
                // special for XML data because SQL does not accept parameters of
                // system data type string with XML SQL data type
                return "\"<root><name>Your Name</name></root>\"";
            }
            if (column.SystemType.ToLower() == "string")
            {
                // Trims the sample, turns line breaks into spaces and doubles every quote as VB
                // string literals need: He said "hi" becomes "He said ""hi""".
                return "\"" + column.SampleData.Trim().Replace(System.Environment.NewLine, " ").Replace("\"", "\"\"") + "\"";
            }
            // A Date column always gets DateTime.Now, whatever its SampleData holds.
            if (column.SystemType == "Date")
            {
                return "DateTime.Now";
            }
            if (column.SystemType == "TimeSpan")
            {
                return "DateTime.Parse(\"23:59:59\").TimeOfDay";
            }
            if (column.SystemType == "DateTimeOffset")
            {
                return "DateTimeOffset.Parse(\"1666-09-02 1:00:00+0\")";
            }
            if (column.SystemType == "Integer" ||
                column.SystemType == "Long" ||
                column.SystemType == "Short" ||
                column.SystemType == "Byte")
            {
                // The database is queried only for integer primary keys of tables that also hold
                // non-key columns, and only for Insert and Delete; every other integer case
                // returns SampleData as is.
                if (column.IsPrimaryKey && !_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
                {
                    if (operation == CrudOperation.Insert || operation == CrudOperation.Delete)
                    {
                        // Selects the largest stored value of the key by sorting descending and
                        // taking the first row, using the column's original owner, table and
                        // column names in brackets.
                        string selectMaxKeySql = "Select Top 1 [" + column.NameOriginal +
                            "] From [" + column.TableOwnerOriginal +
                            "].[" + column.TableNameOriginal +
                            "] Order By [" + column.NameOriginal + "] Desc ";

                        DataSet dataset = _dbase.GetDataSet(selectMaxKeySql, true);
                        if (dataset != null)
                        {
                            if (dataset.Tables[0].Rows.Count > 0)
                            {
                                // Converted through Int64 whatever the integer type: a highest
                                // stored key of 41 gives "42".
                                return Convert.ToString(Convert.ToInt64(dataset.Tables[0].Rows[0][column.NameOriginal]) + 1);
                            }

                            // An empty table or a null DataSet falls back to the column's
                            // SampleData.
                            return column.SampleData;
                        }

                        return column.SampleData;
                    }

                    return column.SampleData;
                }

                return column.SampleData;
            }

            if (column.SystemType == "Double")
            {
                return column.SampleData;
            }

            if (column.SystemType == "Single")
            {
                return column.SampleData;
            }

            if (column.SystemType == "Boolean")
            {
                // Only a sample of "1" gives true, any other text gives false; the lower-case
                // literals work because VB keywords ignore case.
                if (column.SampleData == "1") {
                    return "true";
                } else {
                    return "false";
                }                
            }

            if (column.SystemType == "Decimal")
            {
                // The sample number is wrapped in Convert.ToDecimal.
                return "Convert.ToDecimal(" + column.SampleData + ")";
            }

            if (column.SystemType == "System.Xml.Linq.XElement")
            {
                return "System.Xml.Linq.XElement.Parse(\"<root><name>Your Name</name></root>\")";
            }

            if (column.SystemType == "Guid")
            {
                // Select, Update and Delete parse the column's sample text as a Guid; Insert and
                // None get Guid.NewGuid() instead.
                if (operation == CrudOperation.Select ||
                    operation == CrudOperation.Update ||
                    operation == CrudOperation.Delete)
                {
                    // Guid.Parse exists only from framework 4
                    if (_targetFramework == TargetFramework.DotNetFramework35 || _targetFramework == TargetFramework.DotNetFramework20) {
                        return "new Guid(\"" + column.SampleData + "\")";
                    } else {
                        return "Guid.Parse(\"" + column.SampleData + "\")";
                    }
                }
                return "Guid.NewGuid()";
            }

            // Any system type not matched above gives Nothing.
            return "Nothing";
        }


        // returns hard-coded values by data type
        private string GetConstantValueByType(Column column, CrudOperation operation)
        {
            // Same type order as GetSampleData, with fixed values in place of the column's sample
            // text.
            if (column.SystemType.ToLower() == "string" && column.SQLDataType == SQLType.xml)
            {
                // special for XML data because SQL does not accept parameters of
                // system data type string with XML SQL data type
                return "\"<root><name>Your Name</name></root>\"";
            }
            if (column.SystemType.ToLower() == "string")
            {
                return "\"abc\"";
            }
            if (column.SystemType == "Date")
            {
                return "DateTime.Now";
            }
            if (column.SystemType == "TimeSpan")
            {
                return "DateTime.Parse(\"23:59:59\").TimeOfDay";
            }
            if (column.SystemType == "DateTimeOffset")
            {
                return "DateTimeOffset.Parse(\"1666-09-02 1:00:00+0\")";
            }
            if (column.SystemType == "Integer" ||
                column.SystemType == "Long" ||
                column.SystemType == "Short" ||
                column.SystemType == "Byte")
            {
                // All integer types get 12 with no database lookup, even for primary keys.
                return "12";
            }
            if (column.SystemType == "Double")
            {
                return "9.4";
            }
            if (column.SystemType == "Single")
            {
                return "2";
            }
            if (column.SystemType == "Boolean")
            {
                return "True";
            }
            if (column.SystemType == "Decimal")
            {
                return "52.4";
            }
            if (column.SystemType == "System.Xml.Linq.XElement")
            {
                return "System.Xml.Linq.XElement.Parse(\"<root><name>Your Name</name></root>\")";
            }
            if (column.SystemType == "Guid")
            {
                // The operation choice matches GetSampleData's Guid branch, with an empty literal
                // where the sample text would be.
                if (operation == CrudOperation.Select ||
                    operation == CrudOperation.Update ||
                    operation == CrudOperation.Delete)
                {
                    if (_targetFramework == TargetFramework.DotNetFramework35 || _targetFramework == TargetFramework.DotNetFramework20)
                    {
                        return "new Guid(\"\")";
                    }

                    return "Guid.Parse(\"\")";
                }
                return "Guid.NewGuid()";
            }

            // Any system type not matched above gives Nothing.
            return "Nothing";
        }
    }
}
