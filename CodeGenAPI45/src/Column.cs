using System;
using System.Data;
using CodeGenAPI45.Enum;

namespace CodeGenAPI45
{
    /// <summary>
    /// One column of a table or view: the facts read from the catalog and the pieces of text the
    /// generators print for it, in the language of the table it belongs to. The web controls of a
    /// column are named by kind: "Ddl" plus Name for a foreign key, "Cbx" plus Name for a bit
    /// column and "Txt" plus Name for any other column; the detail page shows it in "Lbl" plus
    /// Name.
    /// </summary>
    public class Column
    {
        #region Constructors

        public Column() { }

        /// <summary>
        /// Builds the column from its row of the catalog columns query (COLUMN_NAME, DATA_TYPE,
        /// CHARACTER_MAXIMUM_LENGTH, NUMERIC_PRECISION, NUMERIC_SCALE, IS_NULLABLE, COLUMN_DEFAULT,
        /// IS_IDENTITY, IS_COMPUTED, read by position), whether it is part of the primary key, and
        /// its foreign key row (column, referenced owner, table and column) or null.
        /// </summary>
        internal Column(DataRow dr, bool isPrimaryKey, DataRow foreignKeyRow, Table table, Language language,
            bool isJQueryValidation)
        {
            string dataType = dr[1].ToString().Trim().ToLower();
            int maxLength = dr[2] == DBNull.Value ? 0 : Convert.ToInt32(dr[2]);
            string columnDefault = dr[6] == DBNull.Value ? string.Empty : dr[6].ToString().ToLower();

            NameOriginal = dr[0].ToString();
            Name = Functions.ConvertToPascal(NameOriginal);
            NameCamelStyle = Functions.ConvertToCamel(Name);
            NameWithSpaces = Functions.GetNameWithSpaces(Name);
            TableNameOriginal = table.NameOriginal;
            TableOwnerOriginal = table.OwnerOriginal;

            SQLDataType = GetSQLType(dataType, maxLength);
            StoredProcParameter = GetStoredProcParameter(dataType, maxLength, dr[3], dr[4]);
            SystemType = GetSystemType(SQLDataType, language);
            SystemTypeNative = GetSystemTypeNative(SQLDataType);
            Precision = GetPrecision(maxLength, dr[3]);
            SampleData = string.Empty;

            IsNullable = dr[5].ToString().Trim().ToUpper() == "YES";
            IsPrimaryKey = isPrimaryKey;
            IsIdentity = dr[7] != DBNull.Value && Convert.ToInt32(dr[7]) == 1;
            IsComputed = dr[8] != DBNull.Value && Convert.ToInt32(dr[8]) == 1;
            IsStringField = SystemType.ToLower() == "string";
            IsDateOrTimeField = SQLDataType == SQLType.date || SQLDataType == SQLType.datetime ||
                SQLDataType == SQLType.datetime2 || SQLDataType == SQLType.smalldatetime || SQLDataType == SQLType.time;
            IsDateWithGetDate = IsDateOrTimeField && (columnDefault.Contains("getdate()") ||
                columnDefault.Contains("getutcdate()") || columnDefault.Contains("sysdatetime()"));
            IsUniqueIdWithNewId = SQLDataType == SQLType.uniqueidentifier &&
                (columnDefault.Contains("newid()") || columnDefault.Contains("newsequentialid()"));
            IsPrimaryKeyUnique = IsPrimaryKey && (IsIdentity || IsUniqueIdWithNewId);
            IsMoneyOrDecimalField = SQLDataType == SQLType.money || SQLDataType == SQLType.smallmoney ||
                SQLDataType == SQLType.decimalnumber || SQLDataType == SQLType.numeric;
            IsBinaryOrSpatialDataType = SQLDataType == SQLType.binary || SQLDataType == SQLType.varbinary ||
                SQLDataType == SQLType.varbinarymax || SQLDataType == SQLType.image || SQLDataType == SQLType.timestamp ||
                SQLDataType == SQLType.geography || SQLDataType == SQLType.geometry || SQLDataType == SQLType.hierarchyid;
            IsSqlDataMustBeEnclosedInApostrophe = IsStringField || IsDateOrTimeField ||
                SQLDataType == SQLType.datetimeoffset || SQLDataType == SQLType.uniqueidentifier || SQLDataType == SQLType.xml;
            NullableChar = IsNullable && !IsPrimaryKey && IsValueType() ? "?" : string.Empty;

            IsForeignKey = foreignKeyRow != null;
            if (IsForeignKey)
            {
                ForeignKeyTableOwner = Functions.ConvertToPascal(foreignKeyRow[1].ToString());
                ForeignKeyTableName = Functions.ConvertToPascal(foreignKeyRow[2].ToString());
                ForeignKeyColumnName = Functions.ConvertToPascal(foreignKeyRow[3].ToString());
                ForeignKeyColumnNameCamelStyle = Functions.ConvertToCamel(ForeignKeyColumnName);
                ForeignKeyColumnNameNoSpaces = ForeignKeyColumnName.Replace(" ", string.Empty);
                // A foreign key column has the type of the column it references.
                ForeignKeySystemType = SystemType;
                ForeignKeySystemTypeNative = SystemTypeNative;
            }

            AssignGridViewFields();
            AssignWebControlFields(table, language, isJQueryValidation);
        }

        #endregion

        #region Properties

        /// <summary>The column name as a usable identifier (Pascal case, no spaces or special characters).</summary>
        public string Name { get; set; }
        /// <summary>The column name as stored in the database.</summary>
        public string NameOriginal { get; set; }
        /// <summary>The camel-case variable name, e.g. unitPrice.</summary>
        public string NameCamelStyle { get; set; }
        /// <summary>A label made from the name, e.g. Unit Price.</summary>
        public string NameWithSpaces { get; set; }
        /// <summary>The stored name of the table or view the column belongs to.</summary>
        public string TableNameOriginal { get; set; }
        /// <summary>The stored owner (schema) of the table or view the column belongs to.</summary>
        public string TableOwnerOriginal { get; set; }
        public SQLType SQLDataType { get; set; }
        /// <summary>The T-SQL type as declared for a stored procedure parameter, e.g. nvarchar(50), decimal(10, 2).</summary>
        public string StoredProcParameter { get; set; }
        /// <summary>The type name in the table's language, e.g. int/Integer, string/String, DateTime/Date.</summary>
        public string SystemType { get; set; }
        /// <summary>The framework type name, e.g. Int32, String, DateTime, Decimal.</summary>
        public string SystemTypeNative { get; set; }
        /// <summary>"?" for a nullable value-type column that is not a key, else empty.</summary>
        public string NullableChar { get; set; }
        /// <summary>The maximum length of a string column (int.MaxValue for max), else the numeric precision.</summary>
        public int Precision { get; set; }
        /// <summary>The value of the column in the first row as text ("1"/"0" for bit), empty when there is none.</summary>
        public string SampleData { get; set; }
        public bool IsNullable { get; set; }
        public bool IsPrimaryKey { get; set; }
        /// <summary>A key column whose value the database fills in (identity or newid()).</summary>
        public bool IsPrimaryKeyUnique { get; set; }
        public bool IsForeignKey { get; set; }
        public bool IsIdentity { get; set; }
        public bool IsComputed { get; set; }
        public bool IsDateWithGetDate { get; set; }
        public bool IsUniqueIdWithNewId { get; set; }
        public bool IsStringField { get; set; }
        public bool IsDateOrTimeField { get; set; }
        public bool IsMoneyOrDecimalField { get; set; }
        public bool IsBinaryOrSpatialDataType { get; set; }
        public bool IsSqlDataMustBeEnclosedInApostrophe { get; set; }
        /// <summary>The Name of the referenced table.</summary>
        public string ForeignKeyTableName { get; set; }
        /// <summary>The Owner of the referenced table.</summary>
        public string ForeignKeyTableOwner { get; set; }
        /// <summary>The Name of the referenced column.</summary>
        public string ForeignKeyColumnName { get; set; }
        public string ForeignKeyColumnNameCamelStyle { get; set; }
        public string ForeignKeyColumnNameNoSpaces { get; set; }
        public string ForeignKeySystemType { get; set; }
        public string ForeignKeySystemTypeNative { get; set; }
        /// <summary>An asp:BoundField (asp:CheckBoxField for bit) line with sorting.</summary>
        public string GridViewColumnField { get; set; }
        /// <summary>The same field line without SortExpression.</summary>
        public string GridViewColumnFieldNoSortNoHyperLink { get; set; }
        /// <summary>ItemStyle-HorizontalAlign="Right" for numbers and dates, "Center" for bit, else empty.</summary>
        public string GridViewItemStyleHorizontalAlign { get; set; }
        /// <summary>The markup of the control that edits the column.</summary>
        public string WebControl { get; set; }
        /// <summary>The ID of that control.</summary>
        public string WebControlID { get; set; }
        /// <summary>The markup of a read-only control with the same ID.</summary>
        public string WebControlReadOnly { get; set; }
        /// <summary>The expression that reads the control, e.g. TxtName.Text, CbxActive.Checked.</summary>
        public string WebControllValue { get; set; }
        /// <summary>The statement that copies the control's value into the table's object variable.</summary>
        public string WebControlFieldAssignment { get; set; }
        /// <summary>The statement that copies the object's value into the control.</summary>
        public string WebControlFieldAssignmentReverse { get; set; }
        /// <summary>The statement that empties the control.</summary>
        public string WebControlFieldAssignmentReverseClearValues { get; set; }
        /// <summary>The statement that shows the object's value in the Lbl label.</summary>
        public string WebControlFieldAssignmentLabelReverse { get; set; }
        /// <summary>The statement that copies the control's value into the camel-case search variable.</summary>
        public string VariableFieldAssignment { get; set; }
        /// <summary>The declaration of that search variable, nullable and empty.</summary>
        public string VariableFieldAssignmentClearValues { get; set; }

        #endregion

        #region Private Methods

        private static SQLType GetSQLType(string dataType, int maxLength)
        {
            switch (dataType)
            {
                case "int": return SQLType.integer;
                case "decimal": return SQLType.decimalnumber;
                case "float": return SQLType.floatnumber;
                case "char": return SQLType.character;
                case "nvarchar": return maxLength == -1 ? SQLType.nvarcharmax : SQLType.nvarchar;
                case "varchar": return maxLength == -1 ? SQLType.varcharmax : SQLType.varchar;
                case "varbinary": return maxLength == -1 ? SQLType.varbinarymax : SQLType.varbinary;
                case "rowversion": return SQLType.timestamp;
            }

            // The other SQL Server names are the member names themselves.
            SQLType sqlType;
            if (System.Enum.TryParse(dataType, out sqlType))
                return sqlType;

            return SQLType.other;
        }

        private static string GetStoredProcParameter(string dataType, int maxLength, object precision, object scale)
        {
            switch (dataType)
            {
                case "char":
                case "nchar":
                case "varchar":
                case "nvarchar":
                case "binary":
                case "varbinary":
                    return dataType + "(" + (maxLength == -1 ? "max" : maxLength.ToString()) + ")";
                case "decimal":
                case "numeric":
                    return dataType + "(" + precision + ", " + scale + ")";
            }

            return dataType;
        }

        private static string GetSystemType(SQLType sqlType, Language language)
        {
            bool isCSharp = language == Language.CSharp;

            switch (sqlType)
            {
                case SQLType.bigint: return isCSharp ? "long" : "Long";
                case SQLType.integer: return isCSharp ? "int" : "Integer";
                case SQLType.smallint: return isCSharp ? "short" : "Short";
                case SQLType.tinyint: return isCSharp ? "byte" : "Byte";
                case SQLType.bit: return isCSharp ? "bool" : "Boolean";
                case SQLType.decimalnumber:
                case SQLType.numeric:
                case SQLType.money:
                case SQLType.smallmoney: return isCSharp ? "decimal" : "Decimal";
                case SQLType.floatnumber: return isCSharp ? "double" : "Double";
                case SQLType.real: return isCSharp ? "float" : "Single";
                case SQLType.date:
                case SQLType.datetime:
                case SQLType.datetime2:
                case SQLType.smalldatetime: return isCSharp ? "DateTime" : "Date";
                case SQLType.time: return "TimeSpan";
                case SQLType.datetimeoffset: return "DateTimeOffset";
                case SQLType.uniqueidentifier: return "Guid";
                case SQLType.xml: return "System.Xml.Linq.XElement";
                case SQLType.binary:
                case SQLType.varbinary:
                case SQLType.varbinarymax:
                case SQLType.image:
                case SQLType.timestamp: return isCSharp ? "byte[]" : "System.Data.Linq.Binary";
                case SQLType.geography:
                case SQLType.geometry:
                case SQLType.hierarchyid:
                case SQLType.sql_variant:
                case SQLType.other: return "object";
            }

            return isCSharp ? "string" : "String";
        }

        private static string GetSystemTypeNative(SQLType sqlType)
        {
            switch (sqlType)
            {
                case SQLType.bigint: return "Int64";
                case SQLType.integer: return "Int32";
                case SQLType.smallint: return "Int16";
                case SQLType.tinyint: return "Byte";
                case SQLType.bit: return "Boolean";
                case SQLType.decimalnumber:
                case SQLType.numeric:
                case SQLType.money:
                case SQLType.smallmoney: return "Decimal";
                case SQLType.floatnumber: return "Double";
                case SQLType.real: return "Single";
                case SQLType.date:
                case SQLType.datetime:
                case SQLType.datetime2:
                case SQLType.smalldatetime: return "DateTime";
                case SQLType.time: return "TimeSpan";
                case SQLType.datetimeoffset: return "DateTimeOffset";
                case SQLType.uniqueidentifier: return "Guid";
                case SQLType.binary:
                case SQLType.varbinary:
                case SQLType.varbinarymax:
                case SQLType.image:
                case SQLType.timestamp: return "Byte[]";
                case SQLType.geography:
                case SQLType.geometry:
                case SQLType.hierarchyid:
                case SQLType.sql_variant:
                case SQLType.other: return "Object";
            }

            return "String";
        }

        private static int GetPrecision(int maxLength, object numericPrecision)
        {
            if (maxLength == -1)
                return int.MaxValue;
            if (maxLength > 0)
                return maxLength;
            if (numericPrecision != DBNull.Value)
                return Convert.ToInt32(numericPrecision);

            return 0;
        }

        private bool IsValueType()
        {
            return SystemType.ToLower() != "string" && SystemType != "System.Xml.Linq.XElement" &&
                SystemType != "System.Data.Linq.Binary" && SystemType != "byte[]" && SystemType != "object";
        }

        private void AssignGridViewFields()
        {
            string dataFormatString = string.Empty;
            if (SQLDataType == SQLType.date)
                dataFormatString = " DataFormatString=\"{0:d}\"";
            else if (SQLDataType == SQLType.money || SQLDataType == SQLType.smallmoney)
                dataFormatString = " DataFormatString=\"{0:c}\"";

            GridViewItemStyleHorizontalAlign = string.Empty;
            if (SQLDataType == SQLType.bit)
                GridViewItemStyleHorizontalAlign = "ItemStyle-HorizontalAlign=\"Center\"";
            else if (IsDateOrTimeField || IsMoneyOrDecimalField || SQLDataType == SQLType.bigint ||
                SQLDataType == SQLType.integer || SQLDataType == SQLType.smallint || SQLDataType == SQLType.tinyint ||
                SQLDataType == SQLType.floatnumber || SQLDataType == SQLType.real)
                GridViewItemStyleHorizontalAlign = "ItemStyle-HorizontalAlign=\"Right\"";

            string align = GridViewItemStyleHorizontalAlign.Length > 0 ? " " + GridViewItemStyleHorizontalAlign : string.Empty;
            string field = SQLDataType == SQLType.bit ? "asp:CheckBoxField" : "asp:BoundField";
            string start = "<" + field + " DataField=\"" + Name + "\" HeaderText=\"" + NameWithSpaces + "\"";

            GridViewColumnField = start + " SortExpression=\"" + Name + "\"" + dataFormatString + align + " />";
            GridViewColumnFieldNoSortNoHyperLink = start + dataFormatString + align + " />";
        }

        private void AssignWebControlFields(Table table, Language language, bool isJQueryValidation)
        {
            bool isCSharp = language == Language.CSharp;
            string endOfStatement = isCSharp ? ";" : string.Empty;
            string objectField = table.VariableObjName + "." + Name;

            // VB names ignore case, so a variable spelled like the table's class gets a "1" suffix.
            string variableName = NameCamelStyle;
            if (!isCSharp && Name.ToLower() == table.Name.ToLower())
                variableName = NameCamelStyle + "1";

            string textBoxAttributes = string.Empty;
            if (SQLDataType == SQLType.text || SQLDataType == SQLType.ntext || SQLDataType == SQLType.nvarcharmax ||
                SQLDataType == SQLType.varcharmax || SQLDataType == SQLType.xml)
                textBoxAttributes = " TextMode=\"MultiLine\" Rows=\"5\"";
            else if (IsStringField && Precision > 0)
                textBoxAttributes = " MaxLength=\"" + Precision + "\"";

            if (IsForeignKey)
            {
                WebControlID = "Ddl" + Name;
                WebControllValue = WebControlID + ".SelectedValue";
                WebControl = "<asp:DropDownList ID=\"" + WebControlID + "\" runat=\"server\" />";
                WebControlReadOnly = "<asp:TextBox ID=\"Txt" + Name + "\" ReadOnly=\"true\" runat=\"server\" />";
                WebControlFieldAssignmentReverse = WebControlID + ".SelectedValue = " + objectField + ".ToString()" + endOfStatement;
                WebControlFieldAssignmentReverseClearValues = WebControlID + ".ClearSelection()" + endOfStatement;
            }
            else if (SQLDataType == SQLType.bit)
            {
                WebControlID = "Cbx" + Name;
                WebControllValue = WebControlID + ".Checked";
                WebControl = "<asp:CheckBox ID=\"" + WebControlID + "\" runat=\"server\" />";
                WebControlReadOnly = "<asp:CheckBox ID=\"" + WebControlID + "\" Enabled=\"false\" runat=\"server\" />";
                WebControlFieldAssignmentReverse = WebControlID + ".Checked = " + objectField + (IsNullable ? ".Value" : string.Empty) + endOfStatement;
                WebControlFieldAssignmentReverseClearValues = WebControlID + ".Checked = " + (isCSharp ? "false" : "False") + endOfStatement;
            }
            else
            {
                WebControlID = "Txt" + Name;
                WebControllValue = WebControlID + ".Text";
                WebControl = "<asp:TextBox ID=\"" + WebControlID + "\"" + textBoxAttributes + GetValidationClass(isJQueryValidation) + " runat=\"server\" />";
                WebControlReadOnly = "<asp:TextBox ID=\"" + WebControlID + "\"" + textBoxAttributes + " ReadOnly=\"true\" runat=\"server\" />";
                WebControlFieldAssignmentReverse = WebControlID + ".Text = " + objectField + (IsStringField ? string.Empty : ".ToString()") + endOfStatement;
                WebControlFieldAssignmentReverseClearValues = WebControlID + ".Text = String.Empty" + endOfStatement;
            }

            string convertedValue = GetConvertedValue(WebControllValue, isCSharp);
            WebControlFieldAssignment = objectField + " = " + convertedValue + endOfStatement;
            VariableFieldAssignment = variableName + " = " + convertedValue + endOfStatement;
            WebControlFieldAssignmentLabelReverse = "Lbl" + Name + ".Text = " + objectField + (IsStringField ? string.Empty : ".ToString()") + endOfStatement;

            // Search variables are always nullable: only the fields searched for get a value.
            string searchType = SystemType + (IsValueType() ? "?" : string.Empty);
            if (isCSharp)
                VariableFieldAssignmentClearValues = searchType + " " + variableName + " = null;";
            else
                VariableFieldAssignmentClearValues = "Dim " + variableName + " As " + searchType + " = Nothing";
        }

        /// <summary>
        /// Wraps the text read from a control in the conversion to the column's type.
        /// </summary>
        private string GetConvertedValue(string value, bool isCSharp)
        {
            if (IsStringField || SystemType == "object" || (SQLDataType == SQLType.bit && !IsForeignKey))
                return value;
            if (SystemType == "Guid")
                return (isCSharp ? "new" : "New") + " Guid(" + value + ")";
            if (SystemType == "TimeSpan" || SystemType == "DateTimeOffset")
                return SystemType + ".Parse(" + value + ")";
            if (SystemType == "System.Xml.Linq.XElement")
                return "System.Xml.Linq.XElement.Parse(" + value + ")";
            if (SystemType == "byte[]")
                return "System.Text.Encoding.UTF8.GetBytes(" + value + ")";
            if (SystemType == "System.Data.Linq.Binary")
                return "New System.Data.Linq.Binary(System.Text.Encoding.UTF8.GetBytes(" + value + "))";

            return "Convert.To" + SystemTypeNative + "(" + value + ")";
        }

        /// <summary>
        /// The jquery.metadata rules for the edit control, e.g. CssClass="{required:true, number:true}".
        /// </summary>
        private string GetValidationClass(bool isJQueryValidation)
        {
            if (!isJQueryValidation)
                return string.Empty;

            string rules = string.Empty;
            if (!IsNullable && !IsIdentity && !IsComputed && !IsUniqueIdWithNewId && !IsDateWithGetDate)
                rules = "required:true";
            if (IsMoneyOrDecimalField || SystemTypeNative.StartsWith("Int") || SystemTypeNative == "Byte" ||
                SystemTypeNative == "Double" || SystemTypeNative == "Single")
                rules = rules + (rules.Length > 0 ? ", " : string.Empty) + "number:true";
            else if (SystemTypeNative == "DateTime")
                rules = rules + (rules.Length > 0 ? ", " : string.Empty) + "date:true";

            return rules.Length > 0 ? " CssClass=\"{" + rules + "}\"" : string.Empty;
        }

        #endregion
    }
}
