using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using CodeGenAPI45.Enum;

namespace CodeGenAPI45
{
    /// <summary>
    /// A table or view read from the database catalog: its columns in order, primary key, foreign
    /// keys and the names the generators write for it. A view has no primary key.
    /// </summary>
    public class Table
    {
        #region Private Variables

        private const string _sqlGetColumns =
            "SELECT c.COLUMN_NAME, c.DATA_TYPE, c.CHARACTER_MAXIMUM_LENGTH, c.NUMERIC_PRECISION, c.NUMERIC_SCALE, c.IS_NULLABLE, c.COLUMN_DEFAULT, " +
            "COLUMNPROPERTY(OBJECT_ID(QUOTENAME(c.TABLE_SCHEMA) + '.' + QUOTENAME(c.TABLE_NAME)), c.COLUMN_NAME, 'IsIdentity') AS IS_IDENTITY, " +
            "COLUMNPROPERTY(OBJECT_ID(QUOTENAME(c.TABLE_SCHEMA) + '.' + QUOTENAME(c.TABLE_NAME)), c.COLUMN_NAME, 'IsComputed') AS IS_COMPUTED " +
            "FROM INFORMATION_SCHEMA.COLUMNS c WHERE c.TABLE_SCHEMA = @owner AND c.TABLE_NAME = @name ORDER BY c.ORDINAL_POSITION";

        private const string _sqlGetPrimaryKeys =
            "SELECT k.COLUMN_NAME FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS t " +
            "INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE k ON t.CONSTRAINT_SCHEMA = k.CONSTRAINT_SCHEMA AND t.CONSTRAINT_NAME = k.CONSTRAINT_NAME " +
            "WHERE t.CONSTRAINT_TYPE = 'PRIMARY KEY' AND t.TABLE_SCHEMA = @owner AND t.TABLE_NAME = @name ORDER BY k.ORDINAL_POSITION";

        private const string _sqlGetForeignKeys =
            "SELECT fk.COLUMN_NAME, pk.TABLE_SCHEMA, pk.TABLE_NAME, pk.COLUMN_NAME FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS rc " +
            "INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE fk ON fk.CONSTRAINT_SCHEMA = rc.CONSTRAINT_SCHEMA AND fk.CONSTRAINT_NAME = rc.CONSTRAINT_NAME " +
            "INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE pk ON pk.CONSTRAINT_SCHEMA = rc.UNIQUE_CONSTRAINT_SCHEMA AND pk.CONSTRAINT_NAME = rc.UNIQUE_CONSTRAINT_NAME AND pk.ORDINAL_POSITION = fk.ORDINAL_POSITION " +
            "WHERE fk.TABLE_SCHEMA = @owner AND fk.TABLE_NAME = @name ORDER BY fk.ORDINAL_POSITION";

        private Dbase _dbase;

        #endregion

        #region Constructors

        /// <summary>
        /// Reads the table or view named by a row of sp_tables (TABLE_OWNER, TABLE_NAME) from the
        /// catalog. Catalog reads that fail are written to ErrorLog.txt in directory, and the
        /// table keeps what could be read.
        /// </summary>
        public Table(DataRow dataRow, string connectionString, TargetFramework targetFramework, Language language,
            string directory, bool isJQueryValidation)
        {
            _dbase = new Dbase(connectionString, directory);

            Language = language;
            OwnerOriginal = dataRow["TABLE_OWNER"].ToString();
            NameOriginal = dataRow["TABLE_NAME"].ToString();
            Owner = Functions.ConvertToPascal(OwnerOriginal);
            Name = Functions.ConvertToPascal(NameOriginal);
            VariableObjName = "obj" + Name;
            VariableObjCollectionName = "obj" + Name + "Collection";
            Columns = new List<Column>();
            PrimaryKeyColumns = new List<Column>();

            ReadColumns(language, isJQueryValidation);
            ReadSampleData();
            AssignKeyAndSummaryFields();
        }

        #endregion

        #region Properties

        /// <summary>The language the table's code is generated in.</summary>
        public Language Language { get; }
        /// <summary>The table name as a usable identifier (Pascal case, no spaces or special characters).</summary>
        public string Name { get; set; }
        /// <summary>The table name as stored in the database.</summary>
        public string NameOriginal { get; set; }
        /// <summary>The owner (schema) as a usable identifier.</summary>
        public string Owner { get; set; }
        /// <summary>The owner (schema) as stored in the database.</summary>
        public string OwnerOriginal { get; set; }
        /// <summary>All columns in their order in the table.</summary>
        public List<Column> Columns { get; set; }
        /// <summary>The primary key columns in key order; empty for a view.</summary>
        public List<Column> PrimaryKeyColumns { get; set; }
        public int PrimaryKeyCount { get; set; }
        /// <summary>How many key columns the database fills in (identity or newid()).</summary>
        public int PrimaryKeyAutoFilledCount { get; set; }
        /// <summary>How many columns are foreign keys.</summary>
        public int ForeignKeyCount { get; set; }
        public string FirstPrimaryKeyName { get; set; }
        public string FirstPrimaryKeyNameOriginal { get; set; }
        public string FirstPrimaryKeySystemType { get; set; }
        public string FirstPrimaryKeySystemTypeNative { get; set; }
        public string FirstPrimaryKeyStoredProcParameter { get; set; }
        /// <summary>The column a drop-down shows: the first string column that is no key, else the first key column.</summary>
        public string DataTextField { get; set; }
        public string DataTextFieldSystemType { get; set; }
        public bool IsDataTextFieldNullable { get; set; }
        /// <summary>The key column names separated by commas, for a GridView's DataKeyNames.</summary>
        public string DataKeyNames { get; set; }
        /// <summary>The name of a variable that holds one object of the table, e.g. objProducts.</summary>
        public string VariableObjName { get; set; }
        /// <summary>The name of a variable that holds a collection of them, e.g. objProductsCollection.</summary>
        public string VariableObjCollectionName { get; set; }
        public bool IsContainsBitFields { get; set; }
        public bool IsContainsMoneyOrDecimalField { get; set; }
        /// <summary>Every column is a primary or a foreign key (a link table).</summary>
        public bool IsContainsPrimaryAndForeignKeyColumnsOnly { get; set; }

        #endregion

        #region Private Methods

        private void ReadColumns(Language language, bool isJQueryValidation)
        {
            DataTable columns = _dbase.GetDataTable(_sqlGetColumns, OwnerAndNameParameters());
            DataTable primaryKeys = _dbase.GetDataTable(_sqlGetPrimaryKeys, OwnerAndNameParameters());
            DataTable foreignKeys = _dbase.GetDataTable(_sqlGetForeignKeys, OwnerAndNameParameters());

            if (columns == null)
                return;

            foreach (DataRow dr in columns.Rows)
            {
                string columnName = dr[0].ToString();
                bool isPrimaryKey = false;
                DataRow foreignKeyRow = null;

                if (primaryKeys != null)
                {
                    foreach (DataRow pk in primaryKeys.Rows)
                    {
                        if (pk[0].ToString() == columnName)
                            isPrimaryKey = true;
                    }
                }

                if (foreignKeys != null)
                {
                    foreach (DataRow fk in foreignKeys.Rows)
                    {
                        if (foreignKeyRow == null && fk[0].ToString() == columnName)
                            foreignKeyRow = fk;
                    }
                }

                Columns.Add(new Column(dr, isPrimaryKey, foreignKeyRow, this, language, isJQueryValidation));
            }

            // Key columns follow the order of the key, which can differ from the column order.
            if (primaryKeys != null)
            {
                foreach (DataRow pk in primaryKeys.Rows)
                {
                    Column column = Columns.Find(c => c.NameOriginal == pk[0].ToString());
                    if (column != null)
                        PrimaryKeyColumns.Add(column);
                }
            }
        }

        private SqlParameter[] OwnerAndNameParameters()
        {
            return new SqlParameter[] { new SqlParameter("@owner", OwnerOriginal), new SqlParameter("@name", NameOriginal) };
        }

        /// <summary>
        /// Takes each column's sample value from the first row, as text.
        /// </summary>
        private void ReadSampleData()
        {
            if (Columns.Count == 0)
                return;

            DataTable sample = _dbase.GetDataTable("SELECT TOP 1 * FROM [" + OwnerOriginal.Replace("]", "]]") + "].[" +
                NameOriginal.Replace("]", "]]") + "]");

            if (sample == null || sample.Rows.Count == 0)
                return;

            for (int i = 0; i < Columns.Count && i < sample.Columns.Count; i++)
            {
                object value = sample.Rows[0][i];

                if (value == DBNull.Value || value is byte[])
                    Columns[i].SampleData = string.Empty;
                else if (value is bool)
                    Columns[i].SampleData = (bool)value ? "1" : "0";
                else
                    Columns[i].SampleData = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        private void AssignKeyAndSummaryFields()
        {
            PrimaryKeyCount = PrimaryKeyColumns.Count;
            PrimaryKeyAutoFilledCount = PrimaryKeyColumns.FindAll(c => c.IsPrimaryKeyUnique).Count;
            ForeignKeyCount = Columns.FindAll(c => c.IsForeignKey).Count;
            IsContainsBitFields = Columns.Exists(c => c.SQLDataType == SQLType.bit);
            IsContainsMoneyOrDecimalField = Columns.Exists(c => c.IsMoneyOrDecimalField);
            IsContainsPrimaryAndForeignKeyColumnsOnly = Columns.Count > 0 && Columns.TrueForAll(c => c.IsPrimaryKey || c.IsForeignKey);
            DataKeyNames = String.Join(",", PrimaryKeyColumns.ConvertAll(c => c.Name).ToArray());

            FirstPrimaryKeyName = string.Empty;
            FirstPrimaryKeyNameOriginal = string.Empty;
            FirstPrimaryKeySystemType = string.Empty;
            FirstPrimaryKeySystemTypeNative = string.Empty;
            FirstPrimaryKeyStoredProcParameter = string.Empty;
            if (PrimaryKeyCount > 0)
            {
                FirstPrimaryKeyName = PrimaryKeyColumns[0].Name;
                FirstPrimaryKeyNameOriginal = PrimaryKeyColumns[0].NameOriginal;
                FirstPrimaryKeySystemType = PrimaryKeyColumns[0].SystemType;
                FirstPrimaryKeySystemTypeNative = PrimaryKeyColumns[0].SystemTypeNative;
                FirstPrimaryKeyStoredProcParameter = PrimaryKeyColumns[0].StoredProcParameter;
            }

            Column dataTextColumn = Columns.Find(c => c.IsStringField && !c.IsPrimaryKey && !c.IsForeignKey);
            if (dataTextColumn == null && PrimaryKeyCount > 0)
                dataTextColumn = PrimaryKeyColumns[0];

            DataTextField = string.Empty;
            DataTextFieldSystemType = string.Empty;
            if (dataTextColumn != null)
            {
                DataTextField = dataTextColumn.Name;
                DataTextFieldSystemType = dataTextColumn.SystemType;
                IsDataTextFieldNullable = dataTextColumn.IsNullable;
            }
        }

        #endregion
    }
}
