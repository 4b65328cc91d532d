using System.IO;
using System.Text;

namespace CodeGenAPI45
{
    public class DynamicSqlVB_Old
    {
        private Table _table;
        private string _fileExtension;
        private string _nameSpace;
        private string _directory;

        public DynamicSqlVB_Old() {}

        // constructor
        public DynamicSqlVB_Old(Table table, string fileExtension, string nameSpace, string path, string sqlDirectory)
        {
            _table = table;
            _fileExtension = fileExtension;
            _nameSpace = nameSpace;
            _directory = path + sqlDirectory;

            Generate();
        }

        // generates physical dynamic-sql file to disk
        private void Generate()
        {
            using (StreamWriter sw = new StreamWriter(_directory + _table.Name + "Sql" + _fileExtension))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Imports System ");
                sb.AppendLine("Imports System.Text ");
                sb.AppendLine("");
                sb.AppendLine("Namespace " + _nameSpace + ".DataLayer.Base");
                sb.AppendLine("    Friend NotInheritable Class " + _table.Name + "Sql");
                sb.AppendLine("        Private Sub New() ");
                sb.AppendLine("        End Sub ");
                
                WriteMethods(sb);

                sb.AppendLine("    End Class ");
                sb.AppendLine("End Namespace ");

                sw.Write(sb.ToString());
            }
        }

        // writes class methods
        private void WriteMethods(StringBuilder sb)
        {
            if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
            {
                BuildSelectByPrimaryKey(sb);
            }
            BuildSelectAll(sb);
            BuildSelectAllBy(sb);
            BuildInsert(sb);
            if (!_table.IsContainsPrimaryAndForeignKeyColumnsOnly)
            {
                BuildUpdate(sb);
            }
            BuildDelete(sb);
            BuildSelectStatement(sb);
        }

        // builds SelectByPrimaryKey method
        private void BuildSelectByPrimaryKey(StringBuilder sb)
        {
            string where = GetWhereStatement();

            sb.AppendLine("");
            sb.AppendLine("        Friend Shared Function SelectByPrimaryKey() As String ");
            sb.AppendLine("            Dim selectStatement As String = GetSelectStatement() ");
            sb.AppendLine("            Dim sb As New StringBuilder() ");
            sb.AppendLine("");
            sb.AppendLine("            sb.Append(selectStatement) ");
            sb.Append(where);
            sb.AppendLine("            Return sb.ToString() ");
            sb.AppendLine("        End Function ");
        }

        // builds SelectAll method
        private void BuildSelectAll(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("        Friend Shared Function SelectAll() As String ");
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
            StringBuilder previousTableNames = new StringBuilder();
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
                    if (previousTableNames.ToString().Contains(tableUniqueName + ","))
                    {
                        uniqueNameCounter++;
                        tableUniqueName += uniqueNameCounter.ToString();
                    }
                    previousTableNames.Append(tableUniqueName + ",");

                    sb.AppendLine("");
                    sb.AppendLine("        ''' <summary>");
                    sb.AppendLine("        ''' Related to column " + column.Name);
                    sb.AppendLine("        ''' </summary>");
                    sb.AppendLine("        Friend Shared Function SelectAllBy" + tableUniqueName + "(ByVal " + column.NameCamelStyle + " As " + column.SystemType + ") As String ");
                    sb.AppendLine("            Dim selectStatement As String = GetSelectStatement() ");
                    sb.AppendLine("            Dim sb As New StringBuilder() ");
                    sb.AppendLine(" ");
                    sb.AppendLine("            sb.Append(selectStatement) ");

                    if (column.IsSqlDataMustBeEnclosedInApostrophe && column.SystemType.ToLower() == "string") {
                        sb.AppendLine("            sb.Append(\"WHERE [" + column.NameOriginal + "] = '\" & Replace(" + column.NameCamelStyle + ", \"'\", \"''\") & \"'\") ");
                    } else if (column.IsSqlDataMustBeEnclosedInApostrophe) {
                        sb.AppendLine("            sb.Append(\"WHERE [" + column.NameOriginal + "] = '\" & " + column.NameCamelStyle + " & \"'\") ");
                    } else {
                        sb.AppendLine("            sb.Append(\"WHERE [" + column.NameOriginal + "] = \" & " + column.NameCamelStyle + ") ");
                    }

	                sb.AppendLine(" ");
                    sb.AppendLine("            Return sb.ToString() ");
                    sb.AppendLine("        End Function ");
                }
            }
        }

        // builds Insert method
        private void BuildInsert(StringBuilder sb)
        {
            Functions.GetCommaDelimitedInsertOrUdateMethodParamsWithSystemType(_table, "vb");

            StringBuilder insertColumnNames = new StringBuilder();
            StringBuilder insertValues = new StringBuilder();
            foreach (Column column in _table.Columns)
            {
                if (!column.IsPrimaryKey || !column.IsPrimaryKeyUnique || column.IsComputed)
                {
                    insertColumnNames.AppendLine("            sb.Append(\"[" + column.NameOriginal + "], \")");
                    insertValues.AppendLine("            sb.Append(\"@" + column.NameCamelStyle + ",\")");
                }
            }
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
                if (!column.IsPrimaryKey || !column.IsPrimaryKeyUnique || column.IsComputed)
                {
                    updateColumnNamesAndValues.AppendLine("            sb.Append(\"[" + column.NameOriginal + "] = @" + column.NameCamelStyle + ",\")");
                }
            }
            updateColumnNamesAndValues.Replace(",", "", updateColumnNamesAndValues.ToString().LastIndexOf(","), 1);

            sb.AppendLine("");
            sb.AppendLine("        Friend Shared Function Update() As String");
            sb.AppendLine("            Dim sb As New StringBuilder() ");
            sb.AppendLine("");
            sb.AppendLine("            sb.Append(\"UPDATE [" + _table.OwnerOriginal + "].[" + _table.NameOriginal + "] \") ");
            sb.AppendLine("            sb.Append(\"SET \") ");
            sb.Append(updateColumnNamesAndValues.ToString());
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
            string select = GetSelectStatement();

            sb.AppendLine("");
            sb.AppendLine("        Friend Shared Function GetSelectStatement() As String ");
            sb.AppendLine("            Dim sb As New StringBuilder() ");
            sb.AppendLine("");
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
                if (column.NameOriginal != column.Name)
                {
                    asKeyword = " AS [" + column.Name + "]";
                }
                columnStringBuilder.AppendLine("            sb.Append(\"[" + column.NameOriginal + "]" + asKeyword + ", \") ");
            }

            columnStringBuilder.Replace(",", "", columnStringBuilder.ToString().LastIndexOf(","), 1);

            sb.Append(columnStringBuilder.ToString());
            sb.Append("            sb.Append(\"FROM [" + _table.OwnerOriginal + "].[" + _table.NameOriginal + "] \") ");

            return sb.ToString();
        }

        // builds where-statement string
        private string GetWhereStatement()
        {
            int counter = 0;
            StringBuilder sb = new System.Text.StringBuilder();
            StringBuilder keyStringBuilder = new System.Text.StringBuilder();

            foreach (Column column in _table.PrimaryKeyColumns)
            {
                if (counter > 0)
                {
                    keyStringBuilder.AppendLine("");
                    keyStringBuilder.AppendLine("            sb.Append(\" AND \") ");
                }
                keyStringBuilder.Append("            sb.Append(\"[" + column.NameOriginal + "] = @" + column.NameCamelStyle + " \") ");
                counter += 1;
            }

            sb.AppendLine("            sb.Append(\" WHERE \") ");
            sb.AppendLine(keyStringBuilder.ToString());
            sb.AppendLine("");

            return sb.ToString();
        }
    }
}
