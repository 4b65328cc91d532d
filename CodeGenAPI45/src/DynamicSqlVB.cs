/*
 * Generates a VB.NET source file with a Friend NotInheritable class of Shared functions, each
 * returning the SQL text of one table operation. The eight-argument constructor sets the
 * extension, folder and options and immediately calls Generate, which writes the namespace and
 * class header and passes the same StringBuilder to WriteMethods. WriteMethods chooses which Build
 * methods run and then ends with BuildSelectStatement, whose generated GetSelectStatement function
 * the select, paging and SelectAllBy functions call first. The private helpers GetSelectStatement,
 * GetWhereStatement, GetSearchWhereStatement and GetSkipAndTakeStatement return blocks of
 * generated VB lines that the Build methods splice in.
 */
using System.IO;
using System.Text;

namespace CodeGenAPI45
{
    public class DynamicSqlVB
    {
        private Table _table;
        private string _fileExtension;
        private string _nameSpace;
        private string _directory;
        private DatabaseObjectToGenerateFrom _generateFrom;
        private ApplicationType _appType;
        private bool _isSqlVersion2012OrHigher;

        /// <summary>
        /// Leaves every field unset and writes nothing; only the other constructors produce a file.
        /// </summary>
        public DynamicSqlVB() {}

        // constructor
        public DynamicSqlVB(Table table, string fileExtension, string nameSpace, string path, string sqlDirectory)
        {
            _table = table;
            _fileExtension = fileExtension;
            _nameSpace = nameSpace;
            // sqlDirectory is joined to path by plain concatenation, and Generate appends the file
            // name to the result the same way.
            _directory = path + sqlDirectory;

            Generate();
        }

        // constructor; writes into path + MyConstants.DirectoryDynamicSQL the Sql class whose
        // methods DataLayerBaseVB calls when stored procedures are not used (its ASPNETMVC
        // namespace, like DataLayerBaseVB's, needs no websiteName)
        public DynamicSqlVB(Table table, Tables selectedTables, string nameSpace, string path, DatabaseObjectToGenerateFrom generateFrom, ApplicationType appType, bool isSqlVersion2012OrHigher, string websiteName)
        {
            _table = table;
            // Fixed to .vb here, while the other constructor takes the extension from its caller.
            _fileExtension = ".vb";
            _nameSpace = nameSpace;
            _directory = path + MyConstants.DirectoryDynamicSQL;
            _generateFrom = generateFrom;
            _appType = appType;
            _isSqlVersion2012OrHigher = isSqlVersion2012OrHigher;

            // Runs last so every field above is set before the file is written.
            Generate();
        }

        // generates physical dynamic-sql file to disk
        private void Generate()
        {
            // The file is named table name + WordSQL + extension, and because StreamWriter is
            // opened without append, an existing file is overwritten.
            using (StreamWriter sw = new StreamWriter(_directory + _table.Name + MyConstants.WordSQL + _fileExtension))
            {
                // The whole file is built in memory and written by the single Write call at the
                // end of this block.
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Imports System ");
                sb.AppendLine("Imports System.Text ");
                sb.AppendLine("");

                // the same namespace as DataLayerBaseVB's class, which calls this one unqualified
                if (_appType == ApplicationType.ASPNETMVC)
                {
                    sb.AppendLine("Namespace DataLayer.Base");
                }
                else
                {
                    sb.AppendLine("Namespace " + _nameSpace + ".DataLayer.Base");
                }
                sb.AppendLine("    Friend NotInheritable Class " + _table.Name + MyConstants.WordSQL);
                // A private Sub New keeps the class from being instantiated, so callers use only
                // its Shared functions.
                sb.AppendLine("        Private Sub New() ");
                sb.AppendLine("        End Sub ");
                
                // Functions must fall between the class header and End Class, so this call sits
                // between them.
                WriteMethods(sb);

                sb.AppendLine("    End Class ");
                sb.AppendLine("End Namespace ");

                sw.Write(sb.ToString());
            }
        }

        // writes class methods; the same methods, under the same conditions, that
        // DataLayerBaseVB calls
        private void WriteMethods(StringBuilder sb)
        {
            // Non-table sources get SelectAll plus the generated GetSelectStatement and nothing
            // else, with no key, count, paging or write functions.
            if (_generateFrom == DatabaseObjectToGenerateFrom.Tables)
            {
                if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
                {
                    BuildSelectByPrimaryKey(sb);
                }
                if (_appType == ApplicationType.ASPNET45)
                {
                    BuildGetRecordCount(sb);
                    BuildGetRecordCountBy(sb);
                    BuildGetRecordCountDynamicWhere(sb);
                    BuildSelectSkipAndTake(sb);
                    BuildSelectSkipAndTakeBy(sb);
                    BuildSelectSkipAndTakeDynamicWhere(sb);
                    if (_table.IsContainsMoneyOrDecimalField)
                    {
                        BuildSelectTotals(sb);
                    }
                }
                BuildSelectAll(sb);
                BuildSelectAllBy(sb);
                // The drop-down function pairs one key with one text column, so it is written only
                // for a single primary key.
                if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly &&
                    _table.PrimaryKeyCount == 1)
                {
                    BuildSelectDropDownListData(sb);
                }
                BuildInsert(sb);
                if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
                {
                    BuildUpdate(sb);
                }
                BuildDelete(sb);
            }
            else
            {
                BuildSelectAll(sb);
            }
            // Written in both branches because SelectByPrimaryKey, SelectAll, the paging functions
            // and the SelectAllBy functions all call the generated GetSelectStatement; VB resolves
            // that call wherever the function sits in the class.
            BuildSelectStatement(sb);
        }

        // builds SelectByPrimaryKey method
        private void BuildSelectByPrimaryKey(StringBuilder sb)
        {
            // The where block covers every primary key column, so the generated statement is the
            // full select list filtered to one record, e.g. ... FROM [dbo].[Orders]  WHERE
            // [OrderID] = @orderID.
            string where = GetWhereStatement();

            sb.AppendLine("");
            sb.AppendLine("        Friend Shared Function SelectByPrimaryKey() As String ");
            sb.AppendLine("            Dim selectStatement As String = GetSelectStatement() ");
            sb.AppendLine("            Dim sb As New StringBuilder() ");
            sb.AppendLine("");
            sb.AppendLine("            sb.Append(selectStatement) ");
            // Append rather than AppendLine, since the where block already ends with its own line
            // breaks.
            sb.Append(where);
            sb.AppendLine("            Return sb.ToString() ");
            sb.AppendLine("        End Function ");
        }

        // builds GetRecordCount method
        private void BuildGetRecordCount(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("        Friend Shared Function GetRecordCount() As String ");
            sb.AppendLine("            Dim sb As New StringBuilder() ");
            sb.AppendLine("");
            // Uses the owner and table names as stored in the database, bracketed so names with
            // spaces still resolve, and names the count column RecordCount.
            sb.AppendLine("            sb.Append(\"SELECT COUNT(*) AS [RecordCount] FROM [" + _table.OwnerOriginal + "].[" + _table.NameOriginal + "] \") ");
            sb.AppendLine("");
            sb.AppendLine("            Return sb.ToString() ");
            sb.AppendLine("        End Function ");
        }

        // builds GetRecordCountBy methods, one per foreign key column; DataLayerBaseVB passes
        // the value as a parameter
        private void BuildGetRecordCountBy(StringBuilder sb)
        {
            foreach (Column column in _table.Columns)
            {
                if (column.IsForeignKey)
                {
                    sb.AppendLine("");
                    // The ByVal argument only gives the function the signature its caller expects;
                    // the statement names the value as @ plus the camel-style name and never uses
                    // the argument itself.
                    sb.AppendLine("        Friend Shared Function GetRecordCountBy" + column.Name + "(ByVal " + column.NameCamelStyle + " As " + column.SystemType + ") As String ");
                    sb.AppendLine("            Dim sb As New StringBuilder() ");
                    sb.AppendLine("");
                    sb.AppendLine("            sb.Append(\"SELECT COUNT(*) AS [RecordCount] FROM [" + _table.OwnerOriginal + "].[" + _table.NameOriginal + "] \") ");
                    sb.AppendLine("            sb.Append(\"WHERE [" + column.NameOriginal + "] = @" + column.NameCamelStyle + " \") ");
                    sb.AppendLine("");
                    sb.AppendLine("            Return sb.ToString() ");
                    sb.AppendLine("        End Function ");
                }
            }
        }

        // builds GetRecordCountDynamicWhere method
        private void BuildGetRecordCountDynamicWhere(StringBuilder sb)
        {
            // The search block filters on every text and sortable column, each condition being
            // skipped when its parameter is null.
            string where = GetSearchWhereStatement();

            sb.AppendLine("");
            sb.AppendLine("        Friend Shared Function GetRecordCountDynamicWhere() As String ");
            sb.AppendLine("            Dim sb As New StringBuilder() ");
            sb.AppendLine("");
            sb.AppendLine("            sb.Append(\"SELECT COUNT(*) AS [RecordCount] FROM [" + _table.OwnerOriginal + "].[" + _table.NameOriginal + "] \") ");
            sb.Append(where);
            sb.AppendLine("            Return sb.ToString() ");
            sb.AppendLine("        End Function ");
        }

        // builds SelectSkipAndTake method
        private void BuildSelectSkipAndTake(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("        Friend Shared Function SelectSkipAndTake() As String ");
            // An empty where string and false give unfiltered paging in which @end is the last row
            // number to return rather than a row count.
            sb.Append(GetSkipAndTakeStatement(string.Empty, false));
            sb.AppendLine("        End Function ");
        }

        // builds SelectSkipAndTakeBy methods, one per foreign key column
        private void BuildSelectSkipAndTakeBy(StringBuilder sb)
        {
            foreach (Column column in _table.Columns)
            {
                if (column.IsForeignKey)
                {
                    // A one-line where block for this column, spliced inside the paging query so
                    // it filters rows before they are numbered or offset.
                    StringBuilder where = new StringBuilder();
                    where.AppendLine("            sb.Append(\"WHERE [" + column.NameOriginal + "] = @" + column.NameCamelStyle + " \") ");

                    sb.AppendLine("");
                    sb.AppendLine("        Friend Shared Function SelectSkipAndTakeBy" + column.Name + "(ByVal " + column.NameCamelStyle + " As " + column.SystemType + ") As String ");
                    sb.Append(GetSkipAndTakeStatement(where.ToString(), false));
                    sb.AppendLine("        End Function ");
                }
            }
        }

        // builds SelectSkipAndTakeDynamicWhere method; the search page passes the number of
        // records to take as @end, as to the stored procedure
        private void BuildSelectSkipAndTakeDynamicWhere(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("        Friend Shared Function SelectSkipAndTakeDynamicWhere() As String ");
            // The search block filters the rows, and true makes @end the number of rows to take
            // after skipping @start.
            sb.Append(GetSkipAndTakeStatement(GetSearchWhereStatement(), true));
            sb.AppendLine("        End Function ");
        }

        // builds SelectTotals method; each sum is named as DataLayerBaseVB reads it
        private void BuildSelectTotals(StringBuilder sb)
        {
            StringBuilder totalsStringBuilder = new StringBuilder();
            foreach (Column column in _table.Columns)
            {
                if (column.IsMoneyOrDecimalField)
                {
                    // Each money or decimal column adds a SUM of its stored name, aliased as its
                    // Name followed by WordTotal, and every entry ends in a comma that the next
                    // step removes from the last entry only.
                    totalsStringBuilder.AppendLine("            sb.Append(\"SUM([" + column.NameOriginal + "]) AS [" + column.Name + MyConstants.WordTotal + "], \") ");
                }
            }
            // Replace with a start index and a count of 1 drops only the final comma, e.g. with
            // Price and Tax the Tax line loses its comma so the list runs straight into FROM.
            totalsStringBuilder.Replace(",", "", totalsStringBuilder.ToString().LastIndexOf(","), 1);

            sb.AppendLine("");
            sb.AppendLine("        Friend Shared Function SelectTotals() As String ");
            sb.AppendLine("            Dim sb As New StringBuilder() ");
            sb.AppendLine("");
            sb.AppendLine("            sb.Append(\"SELECT \") ");
            sb.Append(totalsStringBuilder.ToString());
            sb.AppendLine("            sb.Append(\"FROM [" + _table.OwnerOriginal + "].[" + _table.NameOriginal + "] \") ");
            sb.AppendLine("");
            sb.AppendLine("            Return sb.ToString() ");
            sb.AppendLine("        End Function ");
        }

        // builds SelectAll method
        private void BuildSelectAll(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("        Friend Shared Function SelectAll() As String ");
            // Calls the generated GetSelectStatement and adds no where clause, so every row and
            // column is returned.
            sb.AppendLine("            Dim selectStatement As String = GetSelectStatement() ");
            sb.AppendLine("            Dim sb As New StringBuilder() ");
            sb.AppendLine("");
            sb.AppendLine("            sb.Append(selectStatement) ");
            sb.AppendLine("");
            sb.AppendLine("            Return sb.ToString() ");
            sb.AppendLine("        End Function ");
        }

        // builds SelectAllBy method using foreign key data
        private void BuildSelectAllBy(StringBuilder sb)
        {
            // Holds the referenced table names seen so far as a comma-separated list, consulted
            // before each new function name is chosen.
            StringBuilder previousTableNames = new StringBuilder();
            // One counter serves all tables, so, if IsInCommaDelimitedList finds earlier names in
            // the list, foreign keys to Customer, Customer, Order, Order yield
            // SelectAllByCustomer, SelectAllByCustomer1, SelectAllByOrder, SelectAllByOrder2.
            int uniqueNameCounter = 0;            
            string tableUniqueName;

            foreach (Column column in _table.Columns)
            {
                if (column.IsForeignKey)
                {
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
                    // The plain table name is appended even when a suffix was added, so later
                    // repeats of it are still detected.
                    previousTableNames.Append(column.ForeignKeyTableName + ",");

                    sb.AppendLine("");
                    sb.AppendLine("        ''' <summary>");
                    sb.AppendLine("        ''' Related to column " + column.Name);
                    sb.AppendLine("        ''' </summary>");
                    // The function name carries the possibly suffixed table name, while the
                    // argument is typed with the referenced column's type.
                    sb.AppendLine("        Friend Shared Function SelectAllBy" + tableUniqueName + "(ByVal " + column.NameCamelStyle + " As " + column.ForeignKeySystemType + ") As String ");
                    sb.AppendLine("            Dim selectStatement As String = GetSelectStatement() ");
                    sb.AppendLine("            Dim sb As New StringBuilder() ");
                    sb.AppendLine(" ");
                    sb.AppendLine("            sb.Append(selectStatement) ");

                    // Unlike the other functions, the value is written into the statement text
                    // itself, so the returned string differs from call to call; string values are
                    // quoted and their apostrophes doubled.
                    if (column.IsSqlDataMustBeEnclosedInApostrophe && column.SystemType.ToLower() == "string") {
                        // Replace doubles each apostrophe inside the value, e.g. O'Brien becomes
                        // 'O''Brien' in the statement.
                        sb.AppendLine("            sb.Append(\"WHERE [" + column.NameOriginal + "] = '\" & Replace(" + column.NameCamelStyle + ", \"'\", \"''\") & \"'\") ");
                    } else if (column.IsSqlDataMustBeEnclosedInApostrophe) {
                        // Non-string values that need apostrophes, such as values of date-like
                        // types, are converted with ToString and quoted as they are.
                        sb.AppendLine("            sb.Append(\"WHERE [" + column.NameOriginal + "] = '\" & " + column.NameCamelStyle + ".ToString() & \"'\") ");
                    } else {
                        // Any other value is concatenated bare, e.g. 42 gives WHERE [CustomerID] =
                        // 42.
                        sb.AppendLine("            sb.Append(\"WHERE [" + column.NameOriginal + "] = \" & " + column.NameCamelStyle + ") ");
                    }

	                sb.AppendLine(" ");
                    sb.AppendLine("            Return sb.ToString() ");
                    sb.AppendLine("        End Function ");
                }
            }
        }

        // builds SelectDropDownListData method
        private void BuildSelectDropDownListData(StringBuilder sb)
        {
            // Starts from DataTextField itself, so that name is used unchanged when no column
            // matches it.
            string dataTextFieldOriginal = _table.DataTextField;
            foreach (Column column in _table.Columns)
            {
                // Compares against the display Name, and the stored name of a matching column
                // replaces the default.
                if (column.Name == _table.DataTextField)
                {
                    dataTextFieldOriginal = column.NameOriginal;
                }
            }

            sb.AppendLine("");
            sb.AppendLine("        Friend Shared Function Select" + _table.Name + MyConstants.WordDropDownListData + "() As String ");
            sb.AppendLine("            Dim sb As New StringBuilder() ");
            sb.AppendLine("");
            // Both columns are selected by stored name and aliased to their display names, which
            // is how the drop-down list reads them.
            sb.AppendLine("            sb.Append(\"SELECT [" + _table.FirstPrimaryKeyNameOriginal + "] AS [" + _table.FirstPrimaryKeyName + "], [" + dataTextFieldOriginal + "] AS [" + _table.DataTextField + "] \") ");
            sb.AppendLine("            sb.Append(\"FROM [" + _table.OwnerOriginal + "].[" + _table.NameOriginal + "] \") ");
            // Sorted by the text column so the list reads in order.
            sb.AppendLine("            sb.Append(\"ORDER BY [" + dataTextFieldOriginal + "] \") ");
            sb.AppendLine("");
            sb.AppendLine("            Return sb.ToString() ");
            sb.AppendLine("        End Function ");
        }

        // builds Insert method
        private void BuildInsert(StringBuilder sb)
        {
            Functions.GetCommaDelimitedInsertOrUdateMethodParamsWithSystemType(_table, "vb");

            StringBuilder insertColumnNames = new StringBuilder();
            StringBuilder insertValues = new StringBuilder();
            foreach (Column column in _table.Columns)
            {
                // Unique primary key columns and computed columns are left out, since the database
                // supplies their values.
                if ((!column.IsPrimaryKey || !column.IsPrimaryKeyUnique) && !column.IsComputed)
                {
                    insertColumnNames.AppendLine("            sb.Append(\"[" + column.NameOriginal + "], \")");
                    // Values are parameters named @ plus the camel-style name, in the same order
                    // as the column list above.
                    insertValues.AppendLine("            sb.Append(\"@" + column.NameCamelStyle + ",\")");
                }
            }
            // Drops the comma after the last entry in each list, e.g. columns Name and Age give
            // ([Name], [Age] ) and (@name,@age).
            insertColumnNames.Replace(",", "", insertColumnNames.ToString().LastIndexOf(","), 1);
            insertValues.Replace(",", "", insertValues.ToString().LastIndexOf(","), 1);

            sb.AppendLine("");
            sb.AppendLine("        Friend Shared Function Insert() As String");
            sb.AppendLine("            Dim sb As New StringBuilder() ");
            sb.AppendLine("");
            sb.AppendLine("            sb.Append(\"INSERT INTO [" + _table.OwnerOriginal + "].[" + _table.NameOriginal + "] \") ");
            sb.AppendLine("            sb.Append(\"(\") ");
            sb.Append(insertColumnNames.ToString());
            sb.AppendLine("            sb.Append(\") \") ");

            // With a single key, OUTPUT returns the new key value; T-SQL requires it between the
            // column list and VALUES.
            if (_table.PrimaryKeyCount == 1) {
                sb.AppendLine("            sb.Append(\"OUTPUT inserted.[" + _table.FirstPrimaryKeyNameOriginal + "] \") ");
            }

            sb.AppendLine("            sb.Append(\"VALUES \") ");
            sb.AppendLine("            sb.Append(\"(\") ");
            sb.Append(insertValues.ToString());
            sb.AppendLine("            sb.Append(\")\") ");
            sb.AppendLine("");
            sb.AppendLine("            Return sb.ToString() ");
            sb.AppendLine("        End Function ");
        }

        // builds Update method
        private void BuildUpdate(StringBuilder sb)
        {
            Functions.GetCommaDelimitedInsertOrUdateMethodParamsWithSystemType(_table, "vb");
            string where = GetWhereStatement();

            StringBuilder updateColumnNamesAndValues = new StringBuilder();
            foreach (Column column in _table.Columns)
            {
                // Uses the same filter as Insert, so unique keys and computed columns are never
                // assigned.
                if ((!column.IsPrimaryKey || !column.IsPrimaryKeyUnique) && !column.IsComputed)
                {
                    updateColumnNamesAndValues.AppendLine("            sb.Append(\"[" + column.NameOriginal + "] = @" + column.NameCamelStyle + ",\")");
                }
            }
            // Removes the comma after the last assignment, e.g. SET [Name] = @name,[Age] = @age.
            updateColumnNamesAndValues.Replace(",", "", updateColumnNamesAndValues.ToString().LastIndexOf(","), 1);

            sb.AppendLine("");
            sb.AppendLine("        Friend Shared Function Update() As String");
            sb.AppendLine("            Dim sb As New StringBuilder() ");
            sb.AppendLine("");
            sb.AppendLine("            sb.Append(\"UPDATE [" + _table.OwnerOriginal + "].[" + _table.NameOriginal + "] \") ");
            sb.AppendLine("            sb.Append(\"SET \") ");
            sb.Append(updateColumnNamesAndValues.ToString());
            // The where block starts with a space, so it can follow the last assignment without a
            // separator.
            sb.Append(where);
            sb.AppendLine("            Return sb.ToString() ");
            sb.AppendLine("        End Function ");
        }

        // builds Delete method
        private void BuildDelete(StringBuilder sb)
        {
            string where = GetWhereStatement();

            sb.AppendLine("");
            sb.AppendLine("        Friend Shared Function Delete() As String ");
            sb.AppendLine("            Dim sb As New StringBuilder() ");
            sb.AppendLine("");
            sb.AppendLine("            sb.Append(\"DELETE FROM [" + _table.OwnerOriginal + "].[" + _table.NameOriginal + "] \") ");
            sb.Append(where);
            sb.AppendLine("            Return sb.ToString() ");
            sb.AppendLine("        End Function ");
        }

        // builds SelectStatement method
        private void BuildSelectStatement(StringBuilder sb)
        {
            // Only this method uses the helper directly; every other Build method emits calls to
            // the generated GetSelectStatement function instead.
            string select = GetSelectStatement();

            sb.AppendLine("");
            sb.AppendLine("        Friend Shared Function GetSelectStatement() As String ");
            sb.AppendLine("            Dim sb As New StringBuilder() ");
            sb.AppendLine("");
            // AppendLine finishes the helper's last line, which it writes with Append and no line
            // break.
            sb.AppendLine(select);
            sb.AppendLine("");
            sb.AppendLine("            Return sb.ToString() ");
            sb.AppendLine("        End Function ");
        }

        // builds select-statement string
        private string GetSelectStatement()
        {
            StringBuilder sb = new System.Text.StringBuilder();
            StringBuilder columnStringBuilder = new System.Text.StringBuilder();

            sb.AppendLine("            sb.Append(\"SELECT \") ");
            string asKeyword;
            foreach (Column column in _table.Columns)
            {
                asKeyword = string.Empty;
                // Adds an alias only when the stored name differs, e.g. a column stored as first
                // name with Name FirstName becomes [first name] AS [FirstName].
                if (column.NameOriginal != column.Name)
                {
                    asKeyword = " AS [" + column.Name + "]";
                }
                columnStringBuilder.AppendLine("            sb.Append(\"[" + column.NameOriginal + "]" + asKeyword + ", \") ");
            }

            // Drops the comma after the last column so the list runs straight into FROM.
            columnStringBuilder.Replace(",", "", columnStringBuilder.ToString().LastIndexOf(","), 1);

            sb.Append(columnStringBuilder.ToString());
            sb.Append("            sb.Append(\"FROM [" + _table.OwnerOriginal + "].[" + _table.NameOriginal + "] \") ");

            return sb.ToString();
        }

        // builds the body of a SelectSkipAndTake method: the rows of the select statement,
        // filtered by the given where lines, sorted by @sortByExpression (a column name,
        // followed by " DESC" when descending) and then by the primary key, skipping @start
        // rows up to row @end, or, when isEndTheRecordCount, taking @end rows
        private string GetSkipAndTakeStatement(string where, bool isEndTheRecordCount)
        {
            StringBuilder sb = new System.Text.StringBuilder();
            StringBuilder orderByStringBuilder = new System.Text.StringBuilder();

            // Each sortable column adds an ascending and a descending CASE. When @sortByExpression
            // matches neither text, that CASE is NULL for every row and has no effect on the
            // order; for example 'Price DESC' activates only the second Price term.
            foreach (Column column in _table.Columns)
            {
                if (StoredProcedure.IsSortable(column))
                {
                    orderByStringBuilder.AppendLine("            sb.Append(\"CASE WHEN @sortByExpression = '" + column.Name + "' THEN [" + column.Name + "] END ASC, \") ");
                    orderByStringBuilder.AppendLine("            sb.Append(\"CASE WHEN @sortByExpression = '" + column.Name + " DESC' THEN [" + column.Name + "] END DESC, \") ");
                }
            }
            foreach (Column column in _table.PrimaryKeyColumns)
            {
                // Primary key columns follow as tie-breakers, giving each page a fixed row order.
                // Display names are used because the inner select has already aliased the columns
                // to them.
                orderByStringBuilder.AppendLine("            sb.Append(\"[" + column.Name + "], \") ");
            }
            // Drops the comma after the last order term, whether that is a key column or, when
            // there are none, the last CASE.
            orderByStringBuilder.Replace(",", "", orderByStringBuilder.ToString().LastIndexOf(","), 1);

            sb.AppendLine("            Dim selectStatement As String = GetSelectStatement() ");
            sb.AppendLine("            Dim sb As New StringBuilder() ");
            sb.AppendLine("");

            if (_isSqlVersion2012OrHigher)
            {
                // Wrapping the filtered select as [Rows] lets ORDER BY and OFFSET refer to the
                // aliased column names.
                sb.AppendLine("            sb.Append(\"SELECT * FROM (\") ");
                sb.AppendLine("            sb.Append(selectStatement) ");
                sb.Append(where);
                sb.AppendLine("            sb.Append(\") AS [Rows] \") ");
                sb.AppendLine("            sb.Append(\"ORDER BY \") ");
                sb.Append(orderByStringBuilder.ToString());
                if (isEndTheRecordCount)
                {
                    // @end is a row count here: @start 10 and @end 20 return rows 11 to 30.
                    sb.AppendLine("            sb.Append(\"OFFSET @start ROWS FETCH NEXT @end ROWS ONLY \") ");
                }
                else
                {
                    // @end is the last row number here: @start 10 and @end 20 fetch 10 rows, rows
                    // 11 to 20.
                    sb.AppendLine("            sb.Append(\"OFFSET @start ROWS FETCH NEXT (@end - @start) ROWS ONLY \") ");
                }
            }
            else
            {
                // Without OFFSET, rows are numbered with ROW_NUMBER over the same ordering, and
                // the outer query filters on that number.
                sb.AppendLine("            sb.Append(\"SELECT * FROM (SELECT *, ROW_NUMBER() OVER (ORDER BY \") ");
                sb.Append(orderByStringBuilder.ToString());
                sb.AppendLine("            sb.Append(\") AS [RowNumber] FROM (\") ");
                sb.AppendLine("            sb.Append(selectStatement) ");
                sb.Append(where);
                sb.AppendLine("            sb.Append(\") AS [Rows]) AS [NumberedRows] \") ");
                if (isEndTheRecordCount)
                {
                    // Matches the OFFSET form: @start 10 and @end 20 keep row numbers 11 to 30.
                    sb.AppendLine("            sb.Append(\"WHERE [RowNumber] > @start AND [RowNumber] <= @start + @end \") ");
                }
                else
                {
                    // Matches the OFFSET form: @start 10 and @end 20 keep row numbers 11 to 20.
                    sb.AppendLine("            sb.Append(\"WHERE [RowNumber] > @start AND [RowNumber] <= @end \") ");
                }
                // The numbered rows are returned in page order.
                sb.AppendLine("            sb.Append(\"ORDER BY [RowNumber] \") ");
            }

            sb.AppendLine("");
            sb.AppendLine("            Return sb.ToString() ");

            return sb.ToString();
        }

        // builds search where-statement string: each column whose search parameter
        // DataLayerBaseVB sets matches it (text columns contain it), or the parameter is null
        private string GetSearchWhereStatement()
        {
            int counter = 0;
            StringBuilder sb = new System.Text.StringBuilder();

            // The WHERE keyword is written first, and the conditions follow.
            sb.AppendLine("            sb.Append(\"WHERE \") ");
            foreach (Column column in _table.Columns)
            {
                // Only text and sortable columns take part, so other column types are never
                // filtered.
                if (column.IsStringField || StoredProcedure.IsSortable(column))
                {
                    // The counter puts AND before every condition but the first.
                    if (counter > 0)
                    {
                        sb.AppendLine("            sb.Append(\"AND \") ");
                    }
                    if (column.IsStringField)
                    {
                        // Text columns match anywhere in the value, e.g. @name Smi finds Smith; a
                        // null parameter turns the condition off.
                        sb.AppendLine("            sb.Append(\"([" + column.NameOriginal + "] LIKE '%' + @" + column.NameCamelStyle + " + '%' OR @" + column.NameCamelStyle + " IS NULL) \") ");
                    }
                    else
                    {
                        // Other columns must equal the parameter, unless it is null.
                        sb.AppendLine("            sb.Append(\"([" + column.NameOriginal + "] = @" + column.NameCamelStyle + " OR @" + column.NameCamelStyle + " IS NULL) \") ");
                    }
                    counter += 1;
                }
            }
            // The empty line ends the block so the caller's next line starts cleanly.
            sb.AppendLine("");

            return sb.ToString();
        }

        // builds where-statement string
        private string GetWhereStatement()
        {
            // The counter separates key conditions with AND, so composite keys match on every key
            // column.
            int counter = 0;
            StringBuilder sb = new System.Text.StringBuilder();
            StringBuilder keyStringBuilder = new System.Text.StringBuilder();

            foreach (Column column in _table.PrimaryKeyColumns)
            {
                if (counter > 0)
                {
                    // Each later key starts on a new line after the previous Append, e.g. keys A
                    // and B give  WHERE [A] = @a  AND [B] = @b.
                    keyStringBuilder.AppendLine("");
                    keyStringBuilder.AppendLine("            sb.Append(\" AND \") ");
                }
                keyStringBuilder.Append("            sb.Append(\"[" + column.NameOriginal + "] = @" + column.NameCamelStyle + " \") ");
                counter += 1;
            }

            sb.AppendLine("            sb.Append(\" WHERE \") ");
            // AppendLine ends the last key line, which was written with Append.
            sb.AppendLine(keyStringBuilder.ToString());
            sb.AppendLine("");

            return sb.ToString();
        }
    }
}
