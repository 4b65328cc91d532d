using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using CodeGenAPI45.Code.Enum;

namespace CodeGenAPI45
{
    /// <summary>
    /// Creates in the database the stored procedures one table's generated data layer calls
    /// (DataLayerBase and DataLayerBaseVB), so it serves both languages. Procedure names come from
    /// Functions.GetStoredProcName and GetStoredProcNameBy, and each parameter is named "@" plus
    /// the column's camel-style name, as the data layer passes it. Procedures that cannot be
    /// created are appended to the error file. DynamicSql writes the same statements into its
    /// classes.
    /// </summary>
    public class StoredProcedure
    {
        #region Variables

        private Table _table;
        private string _connectionString;
        private bool _isCreateStoredProcInDbase;
        private int _spPrefixSuffixIndex;
        private string _storedProcPrefix;
        private string _storedProcSuffix;
        private DatabaseObjectToGenerateFrom _generateFrom;
        private string _errorFile;
        private ApplicationType _appType;
        private bool _isSqlVersion2012OrHigher;

        #endregion

        #region Constructors

        public StoredProcedure()
        {
        }

        /// <summary>
        /// Creates the table's stored procedures in the database of the connection string when
        /// isCreateStoredProcInDbase is true. Nothing is written under path (the App_Code folder):
        /// the procedures live in the database. isSqlVersion2012OrHigher picks the paging form of
        /// the SelectSkipAndTake procedures: OFFSET/FETCH, otherwise ROW_NUMBER.
        /// </summary>
        public StoredProcedure(Table table, string path, string connectionString, bool isCreateStoredProcInDbase,
            int spPrefixSuffixIndex, string storedProcPrefix, string storedProcSuffix, DatabaseObjectToGenerateFrom generateFrom,
            string errorFile, ApplicationType appType, bool isSqlVersion2012OrHigher)
        {
            _table = table;
            _connectionString = connectionString;
            _isCreateStoredProcInDbase = isCreateStoredProcInDbase;
            _spPrefixSuffixIndex = spPrefixSuffixIndex;
            _storedProcPrefix = storedProcPrefix;
            _storedProcSuffix = storedProcSuffix;
            _generateFrom = generateFrom;
            _errorFile = errorFile;
            _appType = appType;
            _isSqlVersion2012OrHigher = isSqlVersion2012OrHigher;

            Generate();
        }

        #endregion

        #region Methods

        #region General Methods

        /// <summary>
        /// Main method. Drops and creates each procedure on one connection; a procedure that fails
        /// is written to the error file and the next one is still created.
        /// </summary>
        private void Generate()
        {
            if (!_isCreateStoredProcInDbase)
                return;

            List<KeyValuePair<string, string>> storedProcs = GetStoredProcs();

            try
            {
                using (SqlConnection connection = new SqlConnection(_connectionString))
                {
                    connection.Open();

                    foreach (KeyValuePair<string, string> storedProc in storedProcs)
                    {
                        CreateStoredProc(connection, storedProc.Key, storedProc.Value);
                    }
                }
            }
            catch (SqlException ex)
            {
                WriteError("Could not connect to the database to create the stored procedures of " +
                    QuoteName(_table.OwnerOriginal) + "." + QuoteName(_table.NameOriginal) + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Sends the drop and the create of one procedure as two separate commands
        /// </summary>
        private void CreateStoredProc(SqlConnection connection, string storedProcName, string createSql)
        {
            string name = QuoteName(_table.OwnerOriginal) + "." + QuoteName(storedProcName);
            string dropSql = "IF OBJECT_ID(N'" + name.Replace("'", "''") + "', N'P') IS NOT NULL DROP PROCEDURE " + name;

            try
            {
                using (SqlCommand command = new SqlCommand(dropSql, connection))
                {
                    command.ExecuteNonQuery();
                }

                using (SqlCommand command = new SqlCommand(createSql, connection))
                {
                    command.ExecuteNonQuery();
                }
            }
            catch (SqlException ex)
            {
                WriteError("Could not create stored procedure " + name + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Appends one line to the error file
        /// </summary>
        private void WriteError(string message)
        {
            File.AppendAllText(_errorFile, message + Environment.NewLine);
        }

        #endregion

        #region Stored Procedures

        /// <summary>
        /// The procedures the data layer calls, by name, with their CREATE PROCEDURE statements.
        /// The choice follows DataLayerBase: ASP.NET 4.5 adds the count, paging and totals
        /// procedures; a view gets only the select procedures.
        /// </summary>
        private List<KeyValuePair<string, string>> GetStoredProcs()
        {
            List<KeyValuePair<string, string>> storedProcs = new List<KeyValuePair<string, string>>();

            if (_generateFrom == DatabaseObjectToGenerateFrom.Tables)
            {
                if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
                    AddStoredProc(storedProcs, StoredProcName.SelectByPrimaryKey, null);

                if (_appType == ApplicationType.ASPNET45)
                {
                    AddStoredProc(storedProcs, StoredProcName.GetRecordCount, null);
                    AddStoredProcsBy(storedProcs, StoredProcName.GetRecordCountBy);
                    AddStoredProc(storedProcs, StoredProcName.GetRecordCountWhereDynamic, null);
                    AddStoredProc(storedProcs, StoredProcName.SelectSkipAndTake, null);
                    AddStoredProcsBy(storedProcs, StoredProcName.SelectSkipAndTakeBy);
                    AddStoredProc(storedProcs, StoredProcName.SelectSkipAndTakeWhereDynamic, null);

                    if (_table.IsContainsMoneyOrDecimalField)
                        AddStoredProc(storedProcs, StoredProcName.SelectTotals, null);
                }

                AddStoredProc(storedProcs, StoredProcName.SelectAll, null);
                AddStoredProc(storedProcs, StoredProcName.SelectAllWhereDynamic, null);
                AddStoredProcsBy(storedProcs, StoredProcName.SelectAllBy);

                if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly && _table.PrimaryKeyCount == 1)
                    AddStoredProc(storedProcs, StoredProcName.SelectDropDownListData, null);

                AddStoredProc(storedProcs, StoredProcName.Insert, null);

                if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
                    AddStoredProc(storedProcs, StoredProcName.Update, null);

                AddStoredProc(storedProcs, StoredProcName.Delete, null);
            }
            else
            {
                if (_appType == ApplicationType.ASPNET45)
                {
                    AddStoredProc(storedProcs, StoredProcName.GetRecordCount, null);
                    AddStoredProc(storedProcs, StoredProcName.SelectSkipAndTake, null);
                    AddStoredProcsBy(storedProcs, StoredProcName.SelectSkipAndTakeBy);
                }

                AddStoredProc(storedProcs, StoredProcName.SelectAll, null);
            }

            return storedProcs;
        }

        /// <summary>
        /// Adds one "By" procedure per foreign key column
        /// </summary>
        private void AddStoredProcsBy(List<KeyValuePair<string, string>> storedProcs, StoredProcName storedProcName)
        {
            foreach (Column col in _table.Columns)
            {
                if (col.IsForeignKey)
                    AddStoredProc(storedProcs, storedProcName, col);
            }
        }

        /// <summary>
        /// Adds one procedure; column is the foreign key column of a "By" procedure, otherwise null
        /// </summary>
        private void AddStoredProc(List<KeyValuePair<string, string>> storedProcs, StoredProcName storedProcName, Column column)
        {
            string name;

            if (column == null)
                name = Functions.GetStoredProcName(_table, storedProcName, _spPrefixSuffixIndex, _storedProcPrefix, _storedProcSuffix);
            else
                name = Functions.GetStoredProcNameBy(_table, column, _spPrefixSuffixIndex, _storedProcPrefix, _storedProcSuffix, storedProcName);

            StringBuilder sb = new StringBuilder();
            List<string> parameters = GetParameters(_table, storedProcName, column);

            sb.AppendLine("CREATE PROCEDURE " + QuoteName(_table.OwnerOriginal) + "." + QuoteName(name));

            if (parameters.Count > 0)
            {
                sb.AppendLine("(");
                sb.AppendLine("    " + String.Join("," + Environment.NewLine + "    ", parameters));
                sb.AppendLine(")");
            }

            sb.AppendLine("AS");
            sb.AppendLine("BEGIN");
            sb.AppendLine("    SET NOCOUNT ON;");
            sb.AppendLine("");

            foreach (string line in GetSqlLines(_table, storedProcName, column, _isSqlVersion2012OrHigher))
            {
                sb.AppendLine("    " + line);
            }

            sb.AppendLine("END");

            storedProcs.Add(new KeyValuePair<string, string>(name, sb.ToString()));
        }

        /// <summary>
        /// The declared parameters of a procedure, named as the data layer passes them
        /// </summary>
        private static List<string> GetParameters(Table table, StoredProcName storedProcName, Column column)
        {
            List<string> parameters = new List<string>();

            switch (storedProcName)
            {
                case StoredProcName.SelectByPrimaryKey:
                case StoredProcName.Delete:
                    foreach (Column col in table.PrimaryKeyColumns)
                        parameters.Add("@" + col.NameCamelStyle + " " + col.StoredProcParameter);
                    break;
                case StoredProcName.SelectAllBy:
                case StoredProcName.GetRecordCountBy:
                    parameters.Add("@" + column.NameCamelStyle + " " + column.StoredProcParameter);
                    break;
                case StoredProcName.SelectSkipAndTake:
                    AddPagingParameters(parameters);
                    break;
                case StoredProcName.SelectSkipAndTakeBy:
                    parameters.Add("@" + column.NameCamelStyle + " " + column.StoredProcParameter);
                    AddPagingParameters(parameters);
                    break;
                case StoredProcName.SelectAllWhereDynamic:
                case StoredProcName.GetRecordCountWhereDynamic:
                    AddSearchParameters(table, parameters);
                    break;
                case StoredProcName.SelectSkipAndTakeWhereDynamic:
                    AddSearchParameters(table, parameters);
                    AddPagingParameters(parameters);
                    break;
                case StoredProcName.Insert:
                    foreach (Column col in table.Columns)
                    {
                        if (IsInsertColumn(table, col))
                            parameters.Add("@" + col.NameCamelStyle + " " + col.StoredProcParameter);
                    }

                    AddNotWrittenParameters(table, parameters);
                    break;
                case StoredProcName.Update:
                    foreach (Column col in table.PrimaryKeyColumns)
                        parameters.Add("@" + col.NameCamelStyle + " " + col.StoredProcParameter);

                    foreach (Column col in table.Columns)
                    {
                        if (IsUpdateColumn(col))
                            parameters.Add("@" + col.NameCamelStyle + " " + col.StoredProcParameter);
                    }

                    AddNotWrittenParameters(table, parameters);
                    break;
            }

            return parameters;
        }

        /// <summary>
        /// DataLayerBaseVB also passes the identity, computed, newid() and getdate() columns that
        /// are not primary keys. They are declared with a default, so that either data layer can
        /// call the procedure, and are not written.
        /// </summary>
        private static void AddNotWrittenParameters(Table table, List<string> parameters)
        {
            foreach (Column col in table.Columns)
            {
                if (!col.IsPrimaryKey && !IsUpdateColumn(col))
                    parameters.Add("@" + col.NameCamelStyle + " " + col.StoredProcParameter + " = NULL");
            }
        }

        private static void AddPagingParameters(List<string> parameters)
        {
            parameters.Add("@start int");
            parameters.Add("@end int");
            parameters.Add("@sortByExpression nvarchar(200)");
        }

        /// <summary>
        /// The data layer passes every column that is not binary or spatial, DBNull when not
        /// searched on. Text is matched with LIKE, so it is declared nvarchar(max).
        /// </summary>
        private static void AddSearchParameters(Table table, List<string> parameters)
        {
            foreach (Column col in table.Columns)
            {
                if (!col.IsBinaryOrSpatialDataType)
                {
                    if (col.IsStringField)
                        parameters.Add("@" + col.NameCamelStyle + " nvarchar(max)");
                    else
                        parameters.Add("@" + col.NameCamelStyle + " " + col.StoredProcParameter);
                }
            }
        }

        #endregion

        #region SQL Statements

        /// <summary>
        /// The lines of the statement of one operation, with its values as parameters. Used for the
        /// body of the stored procedure and, by DynamicSql, for the dynamic SQL of the same
        /// operation. column is the foreign key column of a "By" operation, otherwise null.
        /// </summary>
        internal static List<string> GetSqlLines(Table table, StoredProcName storedProcName, Column column, bool isSqlVersion2012OrHigher)
        {
            List<string> lines = new List<string>();
            string from = "FROM " + QuoteName(table.OwnerOriginal) + "." + QuoteName(table.NameOriginal);

            switch (storedProcName)
            {
                case StoredProcName.SelectByPrimaryKey:
                    lines.Add("SELECT " + GetSelectColumns(table));
                    lines.Add(from);
                    lines.Add("WHERE " + GetPrimaryKeyWhere(table));
                    break;
                case StoredProcName.SelectAll:
                    lines.Add("SELECT " + GetSelectColumns(table));
                    lines.Add(from);
                    break;
                case StoredProcName.SelectAllBy:
                    lines.Add("SELECT " + GetSelectColumns(table));
                    lines.Add(from);
                    lines.Add("WHERE " + QuoteName(column.NameOriginal) + " = @" + column.NameCamelStyle);
                    break;
                case StoredProcName.SelectAllWhereDynamic:
                    lines.Add("SELECT " + GetSelectColumns(table));
                    lines.Add(from);
                    lines.AddRange(GetSearchWhere(table));
                    break;
                case StoredProcName.SelectSkipAndTake:
                    lines.AddRange(GetPaging(table, new List<string>(), false, isSqlVersion2012OrHigher));
                    break;
                case StoredProcName.SelectSkipAndTakeBy:
                    lines.AddRange(GetPaging(table, new List<string> { "WHERE " + QuoteName(column.NameOriginal) + " = @" + column.NameCamelStyle }, false, isSqlVersion2012OrHigher));
                    break;
                case StoredProcName.SelectSkipAndTakeWhereDynamic:
                    lines.AddRange(GetPaging(table, GetSearchWhere(table), true, isSqlVersion2012OrHigher));
                    break;
                case StoredProcName.SelectTotals:
                    lines.Add("SELECT " + GetTotalColumns(table));
                    lines.Add(from);
                    break;
                case StoredProcName.GetRecordCount:
                    lines.Add("SELECT COUNT(*) AS [RecordCount]");
                    lines.Add(from);
                    break;
                case StoredProcName.GetRecordCountBy:
                    lines.Add("SELECT COUNT(*) AS [RecordCount]");
                    lines.Add(from);
                    lines.Add("WHERE " + QuoteName(column.NameOriginal) + " = @" + column.NameCamelStyle);
                    break;
                case StoredProcName.GetRecordCountWhereDynamic:
                    lines.Add("SELECT COUNT(*) AS [RecordCount]");
                    lines.Add(from);
                    lines.AddRange(GetSearchWhere(table));
                    break;
                case StoredProcName.SelectDropDownListData:
                    lines.Add("SELECT " + GetDropDownListDataColumns(table));
                    lines.Add(from);
                    lines.Add("ORDER BY " + QuoteName(GetDataTextFieldNameOriginal(table)));
                    break;
                case StoredProcName.Insert:
                    lines.AddRange(GetInsert(table));
                    break;
                case StoredProcName.Update:
                    lines.AddRange(GetUpdate(table));
                    break;
                case StoredProcName.Delete:
                    lines.Add("DELETE " + from);
                    lines.Add("WHERE " + GetPrimaryKeyWhere(table));
                    break;
            }

            return lines;
        }

        /// <summary>
        /// Each column under the name the data layer reads, e.g. "[Unit Name] AS [UnitName]"
        /// </summary>
        private static string GetSelectColumns(Table table)
        {
            List<string> columns = new List<string>();

            foreach (Column col in table.Columns)
            {
                columns.Add(GetColumnAs(col.NameOriginal, col.Name));
            }

            return String.Join(", ", columns);
        }

        /// <summary>
        /// The column, renamed when the name the data layer reads differs from its own
        /// </summary>
        private static string GetColumnAs(string nameOriginal, string name)
        {
            if (nameOriginal != name)
                return QuoteName(nameOriginal) + " AS " + QuoteName(name);

            return QuoteName(nameOriginal);
        }

        private static string GetPrimaryKeyWhere(Table table)
        {
            List<string> keys = new List<string>();

            foreach (Column col in table.PrimaryKeyColumns)
            {
                keys.Add(QuoteName(col.NameOriginal) + " = @" + col.NameCamelStyle);
            }

            return String.Join(" AND ", keys);
        }

        /// <summary>
        /// A column is filtered on only when its parameter is not null; text columns match any
        /// part of the value
        /// </summary>
        private static List<string> GetSearchWhere(Table table)
        {
            List<string> lines = new List<string>();
            string filter;

            foreach (Column col in table.Columns)
            {
                if (!col.IsBinaryOrSpatialDataType)
                {
                    if (col.IsStringField)
                        filter = "(@" + col.NameCamelStyle + " IS NULL OR " + QuoteName(col.NameOriginal) + " LIKE '%' + @" + col.NameCamelStyle + " + '%')";
                    else
                        filter = "(@" + col.NameCamelStyle + " IS NULL OR " + QuoteName(col.NameOriginal) + " = @" + col.NameCamelStyle + ")";

                    if (lines.Count == 0)
                        lines.Add("WHERE " + filter);
                    else
                        lines.Add("AND " + filter);
                }
            }

            return lines;
        }

        /// <summary>
        /// One page of records sorted by @sortByExpression (a column name, optionally followed by
        /// " desc"). @start is the number of records skipped. @end is the end of the page, or, when
        /// isEndTheRecordCount (the search page passes maximumRows), the number of records taken.
        /// SQL Server 2012 or higher uses OFFSET/FETCH, older versions ROW_NUMBER.
        /// </summary>
        private static List<string> GetPaging(Table table, List<string> where, bool isEndTheRecordCount, bool isSqlVersion2012OrHigher)
        {
            List<string> lines = new List<string>();
            List<string> orderBy = GetOrderBy(table);

            if (isSqlVersion2012OrHigher)
            {
                lines.Add("SELECT " + GetSelectColumns(table));
                lines.Add("FROM " + QuoteName(table.OwnerOriginal) + "." + QuoteName(table.NameOriginal));
                lines.AddRange(where);
                lines.Add("ORDER BY");

                foreach (string line in orderBy)
                {
                    lines.Add("    " + line);
                }

                if (isEndTheRecordCount)
                    lines.Add("OFFSET @start ROWS FETCH NEXT @end ROWS ONLY");
                else
                    lines.Add("OFFSET @start ROWS FETCH NEXT (@end - @start) ROWS ONLY");
            }
            else
            {
                List<string> columns = new List<string>();

                foreach (Column col in table.Columns)
                {
                    columns.Add(QuoteName(col.Name));
                }

                lines.Add("SELECT " + String.Join(", ", columns));
                lines.Add("FROM");
                lines.Add("(");
                lines.Add("    SELECT " + GetSelectColumns(table) + ", ROW_NUMBER() OVER (ORDER BY");

                foreach (string line in orderBy)
                {
                    lines.Add("        " + line);
                }

                lines.Add("    ) AS [RowNumber]");
                lines.Add("    FROM " + QuoteName(table.OwnerOriginal) + "." + QuoteName(table.NameOriginal));

                foreach (string line in where)
                {
                    lines.Add("    " + line);
                }

                lines.Add(") AS [Paged]");

                if (isEndTheRecordCount)
                    lines.Add("WHERE [RowNumber] > @start AND [RowNumber] <= @start + @end");
                else
                    lines.Add("WHERE [RowNumber] > @start AND [RowNumber] <= @end");

                lines.Add("ORDER BY [RowNumber]");
            }

            return lines;
        }

        /// <summary>
        /// One ascending and one descending CASE per sortable column, then the primary key (or,
        /// without one, the first sortable column) so that pages keep a stable order; one line each,
        /// all but the last ending with a comma
        /// </summary>
        private static List<string> GetOrderBy(Table table)
        {
            List<string> orderBy = new List<string>();
            Column firstSortableColumn = null;

            foreach (Column col in table.Columns)
            {
                if (IsSortable(col))
                {
                    if (firstSortableColumn == null)
                        firstSortableColumn = col;

                    orderBy.Add("CASE WHEN @sortByExpression = '" + col.Name + "' THEN " + QuoteName(col.NameOriginal) + " END");
                    orderBy.Add("CASE WHEN @sortByExpression = '" + col.Name + " desc' THEN " + QuoteName(col.NameOriginal) + " END DESC");
                }
            }

            if (table.PrimaryKeyColumns.Count > 0)
            {
                foreach (Column col in table.PrimaryKeyColumns)
                    orderBy.Add(QuoteName(col.NameOriginal));
            }
            else if (firstSortableColumn != null)
            {
                orderBy.Add(QuoteName(firstSortableColumn.NameOriginal));
            }
            else
            {
                orderBy.Add("(SELECT NULL)");
            }

            for (int i = 0; i < orderBy.Count - 1; i++)
            {
                orderBy[i] = orderBy[i] + ",";
            }

            return orderBy;
        }

        /// <summary>
        /// text, ntext, image, xml, binary and spatial columns cannot be sorted on
        /// </summary>
        internal static bool IsSortable(Column col)
        {
            return !col.IsBinaryOrSpatialDataType && col.SQLDataType != SQLType.text && col.SQLDataType != SQLType.ntext &&
                col.SQLDataType != SQLType.image && col.SQLDataType != SQLType.xml;
        }

        /// <summary>
        /// The sum of each money or decimal column, named as the data layer reads it, e.g.
        /// "SUM([UnitPrice]) AS [UnitPriceTotal]"
        /// </summary>
        private static string GetTotalColumns(Table table)
        {
            List<string> columns = new List<string>();

            foreach (Column col in table.Columns)
            {
                if (col.IsMoneyOrDecimalField)
                    columns.Add("SUM(" + QuoteName(col.NameOriginal) + ") AS " + QuoteName(col.Name + MyConstants.WordTotal));
            }

            return String.Join(", ", columns);
        }

        private static string GetDropDownListDataColumns(Table table)
        {
            return GetColumnAs(table.PrimaryKeyColumns[0].NameOriginal, table.FirstPrimaryKeyName) + ", " +
                GetColumnAs(GetDataTextFieldNameOriginal(table), table.DataTextField);
        }

        /// <summary>
        /// DataTextField holds the property name; the statement needs the column's own name
        /// </summary>
        private static string GetDataTextFieldNameOriginal(Table table)
        {
            foreach (Column col in table.Columns)
            {
                if (col.Name == table.DataTextField)
                    return col.NameOriginal;
            }

            return table.DataTextField;
        }

        /// <summary>
        /// Inserts the columns the data layer passes on insert. With one primary key the new key is
        /// returned, which the data layer reads with ExecuteScalar.
        /// </summary>
        private static List<string> GetInsert(Table table)
        {
            List<string> lines = new List<string>();
            List<string> columns = new List<string>();
            List<string> values = new List<string>();

            foreach (Column col in table.Columns)
            {
                if (IsInsertColumn(table, col))
                {
                    columns.Add(QuoteName(col.NameOriginal));
                    values.Add("@" + col.NameCamelStyle);
                }
            }

            if (columns.Count > 0)
                lines.Add("INSERT INTO " + QuoteName(table.OwnerOriginal) + "." + QuoteName(table.NameOriginal) + " (" + String.Join(", ", columns) + ")");
            else
                lines.Add("INSERT INTO " + QuoteName(table.OwnerOriginal) + "." + QuoteName(table.NameOriginal));

            if (table.PrimaryKeyCount == 1)
                lines.Add("OUTPUT inserted." + QuoteName(table.PrimaryKeyColumns[0].NameOriginal));

            if (columns.Count > 0)
                lines.Add("VALUES (" + String.Join(", ", values) + ")");
            else
                lines.Add("DEFAULT VALUES");

            return lines;
        }

        private static List<string> GetUpdate(Table table)
        {
            List<string> lines = new List<string>();
            List<string> columns = new List<string>();

            foreach (Column col in table.Columns)
            {
                if (IsUpdateColumn(col))
                    columns.Add(QuoteName(col.NameOriginal) + " = @" + col.NameCamelStyle);
            }

            lines.Add("UPDATE " + QuoteName(table.OwnerOriginal) + "." + QuoteName(table.NameOriginal));
            lines.Add("SET " + String.Join(", ", columns));
            lines.Add("WHERE " + GetPrimaryKeyWhere(table));

            return lines;
        }

        /// <summary>
        /// The data layer passes on insert the primary keys that are not filled by the database
        /// (all of them when none is, only those not unique when some are) and every other column
        /// that is not identity, computed, or filled by newid() or getdate()
        /// </summary>
        private static bool IsInsertColumn(Table table, Column col)
        {
            if (col.IsPrimaryKey)
            {
                if (table.PrimaryKeyAutoFilledCount == table.PrimaryKeyCount)
                    return false;

                if (table.PrimaryKeyAutoFilledCount == 0)
                    return true;

                return !col.IsPrimaryKeyUnique;
            }

            return IsUpdateColumn(col);
        }

        /// <summary>
        /// The columns the data layer passes besides the primary keys
        /// </summary>
        private static bool IsUpdateColumn(Column col)
        {
            return !col.IsPrimaryKey && !col.IsIdentity && !col.IsComputed && !col.IsUniqueIdWithNewId && !col.IsDateWithGetDate;
        }

        /// <summary>
        /// Brackets a name, doubling any closing bracket inside it
        /// </summary>
        internal static string QuoteName(string name)
        {
            return "[" + (name ?? String.Empty).Replace("]", "]]") + "]";
        }

        #endregion

        #endregion
    }
}
