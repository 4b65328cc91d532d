/*
 * Builds, as text in a StringBuilder, the code-behind members of a generated ASP.NET Web Forms
 * grid page, with separate C# and VB methods for each feature. The output depends on the shared
 * fields _table, _language, _nameSpace, _selectedTables and _appType, and several choices turn on
 * whether _appType is ApplicationType.ASPNET45. The add/edit, totals, delete, update and add-panel
 * members are each appended independently, but some depend on each other: the totals accumulators
 * from AppendTotalVariables must go into the same generated class as the Selected handler and the
 * footer fragment that use them. The generated text also calls page members that these methods do
 * not emit, such as ShowAddPanel, IsFormValid and GridView1.
 */
using System;
using CodeGenAPI45.Enum;
using System.Text;

namespace CodeGenAPI45
{
    public partial class GridView
    {
		/// <summary>
		/// Emits two click handlers that share one AddOrUpdateRecord method. That method loads or
		/// creates the business object, copies control values into its columns and then calls
		/// Update or Insert. After the handlers come a static [WebMethod] Get{Table} that returns
		/// one record by primary key. Columns are split by nullability so that each non-generated
		/// column is written either directly or through a null-for-empty branch.
		/// </summary>
		private void AppendAddEditOperations(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("        protected void BtnAddRecord_Click(object sender, EventArgs e)");
            sb.AppendLine("        {");
            sb.AppendLine("            AddOrUpdateRecord(\"add\");");
            sb.AppendLine("        }");

            sb.AppendLine("");
            sb.AppendLine("        protected void BtnUpdateRecord_Click(object sender, EventArgs e)");
            sb.AppendLine("        {");
            sb.AppendLine("            AddOrUpdateRecord(\"update\");");
            sb.AppendLine("        }");

            sb.AppendLine("");
            sb.AppendLine("        private void AddOrUpdateRecord(string operation)");
            sb.AppendLine("        {");

            // The whole generated body sits inside if (IsValid), so nothing is assigned, saved or
            // rebound when page validation fails.
            sb.AppendLine("            if (IsValid)");
            sb.AppendLine("            {");
            sb.AppendLine("                " + _table.Name + " " + _table.VariableObjName + ";");

            sb.AppendLine("");
            sb.AppendLine("                if (operation == \"update\")");
            // On update, the existing record is loaded from the primary-key controls, so the key
            // columns are never reassigned later; the column loop below skips every IsPrimaryKey
            // column.
            sb.AppendLine("                    " + _table.VariableObjName + " = " + _nameSpace + "." + MyConstants.WordBusinessObject + "." + _table.Name + ".SelectByPrimaryKey(" + Functions.GetCommaDelimitedPrimaryKeyWebControlsWithConvert(_table, _language, true) + ");");
            sb.AppendLine("                else");
            sb.AppendLine("                {");
            sb.AppendLine("                    " + _table.VariableObjName + " = new " + _table.Name + "();");
            // On add, only key columns that are not IsPrimaryKeyUnique get their values from the
            // form; a key column flagged IsPrimaryKeyUnique gets no assignment here. Foreign-key
            // columns get their assignment text from Functions.GetWebControlFieldAssignment, and
            // other columns use their own WebControlFieldAssignment.
            foreach (Column column in _table.PrimaryKeyColumns)
            {
                if (!column.IsPrimaryKeyUnique)
                {
                    if (column.IsForeignKey)
                    {
                        string fieldAssignment = Functions.GetWebControlFieldAssignment(_table, column, _selectedTables, _language);
                        sb.AppendLine("                    " + fieldAssignment);
                    }
                    else
                    {
                        sb.AppendLine("                    " + column.WebControlFieldAssignment);
                    }
                }
            }
            sb.AppendLine("                }");
            sb.AppendLine("");

            string columnLine;
            int spacesAdded = 0;
            // First pass: columns written unconditionally, meaning non-nullable columns plus every
            // bit column, including nullable ones.
            foreach (Column column in _table.Columns)
            {
                // A nullable bit column matches here through the second test, so it is always
                // assigned and never gets the null-for-empty branch below. A nullable int column
                // fails both tests and is left to the next loop.
                if (!column.IsNullable || column.SQLDataType == SQLType.bit)
                {
                    // Keys are excluded because they were handled above, and columns flagged
                    // IsIdentity, IsUniqueIdWithNewId, IsDateWithGetDate or IsComputed are never
                    // written from the form in either pass.
                    if (!column.IsPrimaryKey && !column.IsIdentity && !column.IsUniqueIdWithNewId && !column.IsDateWithGetDate && !column.IsComputed)
                    {
                        if (column.IsForeignKey)
                        {
                            columnLine = Functions.GetWebControlFieldAssignment(_table, column, _selectedTables, _language);
                            sb.AppendLine("                " + columnLine);
                        }
                        else
                        {
                            sb.AppendLine("                " + column.WebControlFieldAssignment);
                        }
                        // This counter only decides whether a blank separator line follows this
                        // group; its value is not used otherwise.
                        spacesAdded++;
                    }
                }
            }

            // add one additional linespace after those fields if there's another iteratation with fields
            if (spacesAdded > 0)
            {
                sb.AppendLine("");
            }

            string webControlValue;
            foreach (Column column in _table.Columns)
            {
                // Second pass: the exact complement of the first pass's nullability test, with the
                // same generated-column exclusions. A column seen here, for example a nullable
                // varchar, gets an if/else that stores null when the control value is empty, and
                // otherwise the normal assignment.
                if (column.IsNullable && column.SQLDataType != SQLType.bit && !column.IsIdentity && !column.IsComputed && !column.IsUniqueIdWithNewId && !column.IsDateWithGetDate)
                {
                    // The value expression tested for emptiness comes from
                    // Functions.GetWebControllValue, so the emitted test reads the same control
                    // that the assignment in the else branch uses.
                    webControlValue = Functions.GetWebControllValue(_table, column, _selectedTables);
                    sb.AppendLine("                if (String.IsNullOrEmpty(" + webControlValue + "))");
                    sb.AppendLine("                    " + _table.VariableObjName + "." + column.Name + " = null;");
                    sb.AppendLine("                else");
                    if (column.IsForeignKey)
                    {
                        string fieldAssignment = Functions.GetWebControlFieldAssignment(_table, column, _selectedTables, _language);
                        sb.AppendLine("                    " + fieldAssignment);
                    }
                    else
                    {
                        sb.AppendLine("                    " + column.WebControlFieldAssignment);
                    }
                    sb.AppendLine("");
                }
            }

            // The declaration exists only for single-column keys, and the Insert result is
            // assigned to it only under the same PrimaryKeyCount == 1 test below. Both must keep
            // the same condition, or the generated code refers to an undeclared variable or
            // discards the return value.
            if (_table.PrimaryKeyCount == 1)
            {
                sb.AppendLine("                // the insert method returns the newly created primary key");
                sb.AppendLine("                " + _table.FirstPrimaryKeySystemType + " newlyCreatedPrimaryKey;");
                sb.AppendLine("");
            }
            
            // For ASPNET45 the save is wrapped in try/catch, and the error is shown through
            // Functions.ShowModalError with a message chosen by the operation. For other app types
            // the save is emitted bare, so an exception leaves the generated AddOrUpdateRecord
            // before DataBind.
            if(_appType == ApplicationType.ASPNET45)
            {
                sb.AppendLine("                try");
                sb.AppendLine("                {");
                sb.AppendLine("                    if (operation == \"update\")");
                sb.AppendLine("                        " + _table.VariableObjName + ".Update();");
                sb.AppendLine("                    else");

                // A single-column key captures the value returned by Insert into
                // newlyCreatedPrimaryKey; a composite key calls Insert as a statement.
                if (_table.PrimaryKeyCount == 1)
                {
                    sb.AppendLine("                        newlyCreatedPrimaryKey = " + _table.VariableObjName + ".Insert();");
                }
                else
                {
                    sb.AppendLine("                        " + _table.VariableObjName + ".Insert();");
                }

                sb.AppendLine("                }");
                sb.AppendLine("                catch (Exception ex)");
                sb.AppendLine("                {");
                sb.AppendLine("                    if (operation == \"update\")");
                sb.AppendLine("                        Functions.ShowModalError(ex, this, \"An error occured during item update!\");");
                sb.AppendLine("                    else");
                sb.AppendLine("                        Functions.ShowModalError(ex, this, \"An error occured during item addition!\");");
                sb.AppendLine("                }");
            }
            else
            {
                sb.AppendLine("                if (operation == \"update\")");
                sb.AppendLine("                    " + _table.VariableObjName + ".Update();");
                sb.AppendLine("                else");

                if (_table.PrimaryKeyCount == 1)
                {
                    sb.AppendLine("                    newlyCreatedPrimaryKey = " + _table.VariableObjName + ".Insert();");
                }
                else
                {
                    sb.AppendLine("                    " + _table.VariableObjName + ".Insert();");
                }
            }

            sb.AppendLine("");
            // The rebind runs after the save inside the IsValid block. In the ASPNET45 form this
            // is also after a caught save error, so the grid is refreshed in either case.
            sb.AppendLine("                GridView1.DataBind();");
            sb.AppendLine("            }");

            sb.AppendLine("        }");

            sb.AppendLine("");
            sb.AppendLine("        [WebMethod]");
            // A static page method: its parameter list is the text from
            // GetCommaDelimitedPrimaryKeysAsString, and its body passes
            // GetCommaDelimitedPrimaryKeyVariablesWithConvert output to SelectByPrimaryKey on the
            // business-object class under _nameSpace. AppendMoreInfoOperations emits the same
            // method, so a page should receive only one of the two.
            sb.AppendLine("        public static " + _table.Name + " Get" + _table.Name + "(" + Functions.GetCommaDelimitedPrimaryKeysAsString(_table, _language) + ")");
            sb.AppendLine("        {");
            sb.AppendLine("            return " + _nameSpace + "." + MyConstants.WordBusinessObject + "." + _table.Name + ".SelectByPrimaryKey(" + Functions.GetCommaDelimitedPrimaryKeyVariablesWithConvert(_table, _language, true) + ");");
            sb.AppendLine("        }");
        }

		/// <summary>
		/// VB counterpart of AppendAddEditOperations, with the same column passes, key handling and
		/// ASPNET45 branching, written in VB syntax.
		/// </summary>
		private void AppendAddEditOperationsVB(StringBuilder sb)
        {
            sb.AppendLine("");
            // The Handles clauses attach these subs to the BtnAddRecord and BtnUpdateRecord
            // controls, so the generated page must declare controls with exactly those names.
            sb.AppendLine("        Protected Sub BtnAddRecord_Click(sender As Object, e As EventArgs) Handles BtnAddRecord.Click");
            sb.AppendLine("            AddOrUpdateRecord(\"add\")");
            sb.AppendLine("        End Sub");

            sb.AppendLine("");
            sb.AppendLine("        Protected Sub BtnUpdateRecord_Click(sender As Object, e As EventArgs) Handles BtnUpdateRecord.Click");
            sb.AppendLine("            AddOrUpdateRecord(\"update\")");
            sb.AppendLine("        End Sub");

            sb.AppendLine("");
            sb.AppendLine("        Private Sub AddOrUpdateRecord(operation As String)");
            sb.AppendLine("            If IsValid Then");
            sb.AppendLine("                Dim " + _table.VariableObjName + " As " + _table.Name);

            sb.AppendLine("");
            sb.AppendLine("                If operation = \"update\" Then");
            sb.AppendLine("                    " + _table.VariableObjName + " = " + _nameSpace + "." + MyConstants.WordBusinessObject + "." + _table.Name + ".SelectByPrimaryKey(" + Functions.GetCommaDelimitedPrimaryKeyWebControlsWithConvert(_table, _language, true) + ")");
            sb.AppendLine("                Else");
            sb.AppendLine("                    " + _table.VariableObjName + " = New " + _table.Name + "()");
            foreach (Column column in _table.PrimaryKeyColumns)
            {
                if (!column.IsPrimaryKeyUnique)
                {
                    if (column.IsForeignKey)
                    {
                        string fieldAssignment = Functions.GetWebControlFieldAssignment(_table, column, _selectedTables, _language);
                        sb.AppendLine("                    " + fieldAssignment);
                    }
                    else
                    {
                        sb.AppendLine("                    " + column.WebControlFieldAssignment);
                    }
                }
            }
            sb.AppendLine("                End If");
            sb.AppendLine("");

            string columnLine;
            int spacesAdded = 0;
            foreach (Column column in _table.Columns)
            {
                // Same split as the C# version: non-nullable columns and every bit column are
                // assigned unconditionally, and keys and generated columns are excluded.
                if (!column.IsNullable || column.SQLDataType == SQLType.bit)
                {
                    if (!column.IsPrimaryKey && !column.IsIdentity && !column.IsUniqueIdWithNewId && !column.IsDateWithGetDate && !column.IsComputed)
                    {
                        if (column.IsForeignKey)
                        {
                            columnLine = Functions.GetWebControlFieldAssignment(_table, column, _selectedTables, _language);
                            sb.AppendLine("                " + columnLine);
                        }
                        else
                        {
                            sb.AppendLine("                " + column.WebControlFieldAssignment);
                        }
                        spacesAdded++;
                    }
                }
            }

            // add one additional linespace after those fields if there's another iteratation with fields
            if (spacesAdded > 0)
            {
                sb.AppendLine("");
            }

            string webControlValue;
            foreach (Column column in _table.Columns)
            {
                if (column.IsNullable && column.SQLDataType != SQLType.bit && !column.IsIdentity && !column.IsComputed && !column.IsUniqueIdWithNewId && !column.IsDateWithGetDate)
                {
                    webControlValue = Functions.GetWebControllValue(_table, column, _selectedTables);
                    // [String] is bracketed because String is a VB keyword; the brackets make it
                    // name the System.String type so IsNullOrEmpty can be called on it.
                    sb.AppendLine("                If [String].IsNullOrEmpty(" + webControlValue + ") Then");
                    sb.AppendLine("                    " + _table.VariableObjName + "." + column.Name + " = Nothing");
                    sb.AppendLine("                Else");
                    if (column.IsForeignKey)
                    {
                        string fieldAssignment = Functions.GetWebControlFieldAssignment(_table, column, _selectedTables, _language);
                        sb.AppendLine("                    " + fieldAssignment);
                    }
                    else
                    {
                        sb.AppendLine("                    " + column.WebControlFieldAssignment);
                    }
                    sb.AppendLine("                End If");
                    sb.AppendLine("");
                }
            }

            // As in C#, the Dim and the assignment from Insert both depend on PrimaryKeyCount == 1
            // and must stay paired.
            if (_table.PrimaryKeyCount == 1)
            {
                sb.AppendLine("                ' the insert method returns the newly created primary key");
                sb.AppendLine("                Dim newlyCreatedPrimaryKey As " + _table.FirstPrimaryKeySystemType);
                sb.AppendLine("");
            }

            // ASPNET45 gets Try/Catch with ShowModalError; other app types emit the plain If/Else,
            // so any exception goes up to the caller.
            if(_appType == ApplicationType.ASPNET45)
            {
                sb.AppendLine("                Try");
                sb.AppendLine("                    If operation = \"update\" Then");
                sb.AppendLine("                        " + _table.VariableObjName + ".Update()");
                sb.AppendLine("                    Else");

                if (_table.PrimaryKeyCount == 1)
                {
                    sb.AppendLine("                        newlyCreatedPrimaryKey = " + _table.VariableObjName + ".Insert()");
                }
                else
                {
                    sb.AppendLine("                        " + _table.VariableObjName + ".Insert()");
                }
                sb.AppendLine("                    End If");
                sb.AppendLine("                Catch ex As Exception");
                sb.AppendLine("                    If operation = \"update\" Then");
                sb.AppendLine("                        Functions.ShowModalError(ex, Me, \"An error occured during item update!\")");
                sb.AppendLine("                    Else");
                sb.AppendLine("                        Functions.ShowModalError(ex, Me, \"An error occured during item addition!\")");
                sb.AppendLine("                    End If");
                sb.AppendLine("                End Try");
            }
            else
            {
                sb.AppendLine("                If operation = \"update\" Then");
                sb.AppendLine("                    " + _table.VariableObjName + ".Update()");
                sb.AppendLine("                Else");

                if (_table.PrimaryKeyCount == 1)
                {
                    sb.AppendLine("                    newlyCreatedPrimaryKey = " + _table.VariableObjName + ".Insert()");
                }
                else
                {
                    sb.AppendLine("                    " + _table.VariableObjName + ".Insert()");
                }
                sb.AppendLine("                End If");
            }

            sb.AppendLine("");
            sb.AppendLine("                GridView1.DataBind()");
            sb.AppendLine("            End If");
            sb.AppendLine("        End Sub");

            sb.AppendLine("");
            // The trailing underscore is VB line continuation; it keeps the attribute on the same
            // logical line as the Function declaration it decorates.
            sb.AppendLine("        <WebMethod()> _");
            sb.AppendLine("        Public Shared Function Get" + _table.Name + "(" + Functions.GetCommaDelimitedPrimaryKeysAsString(_table, _language) + ") As " + _table.Name);
            sb.AppendLine("            Return " + _nameSpace + "." + MyConstants.WordBusinessObject + "." + _table.Name + ".SelectByPrimaryKey(" + Functions.GetCommaDelimitedPrimaryKeyVariablesWithConvert(_table, _language, true) + ")");
            sb.AppendLine("        End Function");
        }

		/// <summary>
		/// Emits only the static [WebMethod] Get{Table} lookup by primary key. This text is
		/// identical to the one at the end of AppendAddEditOperations, so pages that use that
		/// method must not also use this one.
		/// </summary>
		private void AppendMoreInfoOperations(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("        [WebMethod]");
            sb.AppendLine("        public static " + _table.Name + " Get" + _table.Name + "(" + Functions.GetCommaDelimitedPrimaryKeysAsString(_table, _language) + ")");
            sb.AppendLine("        {");
            sb.AppendLine("            return " + _nameSpace + "." + MyConstants.WordBusinessObject + "." + _table.Name + ".SelectByPrimaryKey(" + Functions.GetCommaDelimitedPrimaryKeyVariablesWithConvert(_table, _language, true) + ");");
            sb.AppendLine("        }");
        }

		/// <summary>
		/// VB form of the single-record page method; the continuation underscore binds
		/// &lt;WebMethod()&gt; to the function.
		/// </summary>
		private void AppendMoreInfoOperationsVB(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("        <WebMethod()> _");
            sb.AppendLine("        Public Shared Function Get" + _table.Name + "(" + Functions.GetCommaDelimitedPrimaryKeysAsString(_table, _language) + ") As " + _table.Name);
            sb.AppendLine("            Return " + _nameSpace + "." + MyConstants.WordBusinessObject + "." + _table.Name + ".SelectByPrimaryKey(" + Functions.GetCommaDelimitedPrimaryKeyVariablesWithConvert(_table, _language, true) + ")");
            sb.AppendLine("        End Function");
        }

		/// <summary>
		/// Emits ObjectDataSource1_Selected, which runs only when the select raised no exception
		/// and returned a value. It casts the result to the table's collection type, shows the
		/// record count, and adds each decimal, money or smallmoney column into its accumulator
		/// field from AppendTotalVariables.
		/// </summary>
		private void AppendTotalsOperations(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("        protected void ObjectDataSource1_Selected(object sender, System.Web.UI.WebControls.ObjectDataSourceStatusEventArgs e)");
            sb.AppendLine("        {");
            sb.AppendLine("            if (e.Exception == null && e.ReturnValue != null)");
            sb.AppendLine("            {");
            // The collection type name is the table name followed by MyConstants.WordCollection,
            // and the cast assumes the data source's select method returns that type.
            sb.AppendLine("                " + _table.Name + MyConstants.WordCollection + " " + _table.VariableObjCollectionName + " = (" + _table.Name + MyConstants.WordCollection + ")e.ReturnValue;");
            // The n0 format gives a group-separated integer; for example, a count of 1234 displays
            // as 1,234 under an en-US culture.
            sb.AppendLine("                LblNumberOfRecords.Text = " + _table.VariableObjCollectionName + ".Count.ToString(\"n0\");");
            sb.AppendLine("");
            sb.AppendLine("                foreach (var " + _table.VariableObjName + " in " + _table.VariableObjCollectionName + ")");
            sb.AppendLine("                {");
            foreach (Column column in _table.Columns)
            {
                // This type filter must match the one in AppendTotalVariables and
                // AppendTotalRowDataBound, because every line written here adds into a field that
                // only those columns get.
                if (column.SQLDataType == SQLType.decimalnumber || column.SQLDataType == SQLType.money || column.SQLDataType == SQLType.smallmoney)
                {
                    // Nullable columns are guarded against null and passed through
                    // Convert.ToDecimal before adding; non-nullable ones are added directly.
                    if (column.IsNullable)
                    {
                        sb.AppendLine("                    if (" + _table.VariableObjName + "." + column.Name + " != null)");
                        sb.AppendLine("                        " + MyConstants.WordUnderScoreTotal + column.Name + " += Convert.ToDecimal(" + _table.VariableObjName + "." + column.Name + ");");
                    }
                    else
                    {
                        sb.AppendLine("                    " + MyConstants.WordUnderScoreTotal + column.Name + " += " + _table.VariableObjName + "." + column.Name + ";");
                    }
                }
            }
            sb.AppendLine("                }");
            sb.AppendLine("            }");
            sb.AppendLine("        }");
        }

		/// <summary>
		/// VB form of the Selected handler; DirectCast performs the collection cast, and nullable
		/// columns are guarded with IsNot Nothing before their values are added.
		/// </summary>
		private void AppendTotalsOperationsVB(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("        Protected Sub ObjectDataSource1_Selected(sender As Object, e As System.Web.UI.WebControls.ObjectDataSourceStatusEventArgs)");
            sb.AppendLine("            If e.Exception Is Nothing AndAlso e.ReturnValue IsNot Nothing Then");
            sb.AppendLine("                Dim " + _table.VariableObjCollectionName + " As " + _table.Name + MyConstants.WordCollection + " = DirectCast(e.ReturnValue, " + _table.Name + MyConstants.WordCollection + ")");
            sb.AppendLine("                LblNumberOfRecords.Text = " + _table.VariableObjCollectionName + ".Count.ToString(\"n0\")");
            sb.AppendLine("");
            sb.AppendLine("                For Each " + _table.VariableObjName + " In " + _table.VariableObjCollectionName);
            foreach (Column column in _table.Columns)
            {
                if (column.SQLDataType == SQLType.decimalnumber || column.SQLDataType == SQLType.money || column.SQLDataType == SQLType.smallmoney)
                {
                    if (column.IsNullable)
                    {
                        sb.AppendLine("                    If " + _table.VariableObjName + "." + column.Name + " IsNot Nothing Then");
                        sb.AppendLine("                        " + MyConstants.WordUnderScoreTotal + column.Name + " += Convert.ToDecimal(" + _table.VariableObjName + "." + column.Name + ")");
                        sb.AppendLine("                    End If");
                    }
                    else
                    {
                        sb.AppendLine("                    " + MyConstants.WordUnderScoreTotal + column.Name + " += " + _table.VariableObjName + "." + column.Name);
                    }
                }
            }
            sb.AppendLine("                Next");
            sb.AppendLine("            End If");
            sb.AppendLine("        End Sub");
        }

		/// <summary>
		/// Emits only a fragment with no method signature. It reads e.Row and is indented at
		/// method-body depth, so it must be appended inside a row-data-bound handler whose event
		/// argument is named e. It fills footer cells for the decimal, money and smallmoney
		/// columns.
		/// </summary>
		private void AppendTotalRowDataBound(StringBuilder sb)
        {
            // The cell index is the column's position in _table.Columns, counted over all columns.
            // For example, with Id, Name and a money column Price, the Price total goes to
            // Cells[2], so the grid's cells must follow that column order.
            int cellIndex = 0;
            sb.AppendLine("");
            sb.AppendLine("            if (e.Row.RowType == DataControlRowType.Footer)");
            sb.AppendLine("            {");
            sb.AppendLine("                // display totals in the footer");
            if (_appType == ApplicationType.ASPNET45)
            {
                // ASPNET45 loads a totals object once per footer through SelectTotals; each
                // column's grand total is read from a property named by the column name plus
                // MyConstants.WordTotal.
                sb.AppendLine("                " + _table.Name + " " + _table.VariableObjName + " = " + _table.Name + ".SelectTotals();");
            }
            foreach (Column column in _table.Columns)
            {
                if (column.SQLDataType == SQLType.decimalnumber || column.SQLDataType == SQLType.money || column.SQLDataType == SQLType.smallmoney)
                {
                    // Money and smallmoney columns use currency format c, and decimal columns use
                    // n2. For example, 1234.5 becomes 1,234.50 under n2 and a currency string
                    // under c.
                    string toString = "c";
                    if (column.SQLDataType == SQLType.decimalnumber)
                        toString = "n2";

                    if (_appType == ApplicationType.ASPNET45)
                    {
                        // ASPNET45 shows two values in one cell, separated by a br tag: the
                        // running sum gathered in the Selected handler as the subtotal, and the
                        // SelectTotals property as the grand total.
                        sb.AppendLine("                e.Row.Cells[" + cellIndex.ToString() + "].Text = \"Subtotal: \" + " + MyConstants.WordUnderScoreTotal + column.Name + ".ToString(\"" + toString + "\") + \"<br/>Grand Total: \" + " + _table.VariableObjName + "." + column.Name + MyConstants.WordTotal + ".ToString(\"" + toString + "\");");
                    }
                    else
                    {
                        // Other app types show only the accumulated field, without any label.
                        sb.AppendLine("                e.Row.Cells[" + cellIndex.ToString() + "].Text = " + MyConstants.WordUnderScoreTotal + column.Name + ".ToString(\"" + toString + "\");");
                    }
                }
                // The index advances for every column, not only for summed ones, so non-summed
                // columns still take up their cell position.
                cellIndex++;
            }
            sb.AppendLine("            }");
        }

		/// <summary>
		/// VB form of the footer fragment; cells are indexed with parentheses and strings are
		/// joined with &amp;, and the totals logic and cell positions match the C# version.
		/// </summary>
		private void AppendTotalRowDataBoundVB(StringBuilder sb)
        {
            int cellIndex = 0;
            sb.AppendLine("");
            sb.AppendLine("            If e.Row.RowType = DataControlRowType.Footer Then");
            sb.AppendLine("                ' display totals in the footer");
            if (_appType == ApplicationType.ASPNET45)
            {
                sb.AppendLine("                Dim " + _table.VariableObjName + " As " + _table.Name + " = " + _table.Name + ".SelectTotals()");
            }
            foreach (Column column in _table.Columns)
            {
                if (column.SQLDataType == SQLType.decimalnumber || column.SQLDataType == SQLType.money || column.SQLDataType == SQLType.smallmoney)
                {
                    string toString = "c";
                    if (column.SQLDataType == SQLType.decimalnumber)
                        toString = "n2";

                    if (_appType == ApplicationType.ASPNET45)
                    {
                        sb.AppendLine("                e.Row.Cells(" + cellIndex.ToString() + ").Text = \"Subtotal: \" & " + MyConstants.WordUnderScoreTotal + column.Name + ".ToString(\"" + toString + "\") & \"<br/>Grand Total: \" & " + _table.VariableObjName + "." + column.Name + MyConstants.WordTotal + ".ToString(\"" + toString + "\")");
                    }
                    else
                    {
                        sb.AppendLine("                e.Row.Cells(" + cellIndex.ToString() + ").Text = " + MyConstants.WordUnderScoreTotal + column.Name + ".ToString(\"" + toString + "\")");
                    }
                }
                cellIndex++;
            }
            sb.AppendLine("            End If");
        }

		/// <summary>
		/// Declares one decimal field, initialised to 0, for each decimal, money or smallmoney
		/// column. These are the accumulators the Selected handler adds into and the footer
		/// fragment reads. As page-level fields they start at zero on each new page instance.
		/// </summary>
		private void AppendTotalVariables(StringBuilder sb)
        {
            foreach (Column column in _table.Columns)
            {
                if (column.SQLDataType == SQLType.decimalnumber || column.SQLDataType == SQLType.money || column.SQLDataType == SQLType.smallmoney)
                {
                    sb.AppendLine("        private decimal " + MyConstants.WordUnderScoreTotal + column.Name + " = 0;");
                }
            }
            sb.AppendLine("");
        }

		/// <summary>
		/// VB form of the accumulator declarations, using the same column filter and field names.
		/// </summary>
		private void AppendTotalVariablesVB(StringBuilder sb)
        {
            foreach (Column column in _table.Columns)
            {
                if (column.SQLDataType == SQLType.decimalnumber || column.SQLDataType == SQLType.money || column.SQLDataType == SQLType.smallmoney)
                {
                    sb.AppendLine("        Private " + MyConstants.WordUnderScoreTotal + column.Name + " As Decimal = 0");
                }
            }
            sb.AppendLine("");
        }

		/// <summary>
		/// For ASPNET45, emits a DeleteGridItem method that takes the typed key parameters and
		/// shows any delete error in a modal. For other app types, emits an
		/// ObjectDataSource1_Deleted handler that passes the event to
		/// Functions.ObjectDataSourceDeleted along with the page.
		/// </summary>
		private void AppendObjectDataSourceDeletedEvent(StringBuilder sb)
        {
            sb.AppendLine("");
            if (_appType == ApplicationType.ASPNET45)
            {
                sb.AppendLine("        public void DeleteGridItem(" + Functions.GetCommaDelimitedPrimaryKeysAndType(_table, Language.CSharp) + ")");
                sb.AppendLine("        {");
                sb.AppendLine("            try");
                sb.AppendLine("            {");
                sb.AppendLine("                " + _table.Name + ".Delete(" + Functions.GetCommaDelimitedPrimaryKeys(_table, _language) + ");");
                sb.AppendLine("            }");
                sb.AppendLine("            catch (Exception ex)");
                sb.AppendLine("            {");
                sb.AppendLine("                Functions.ShowModalError(ex, this);");
                sb.AppendLine("            }");
                sb.AppendLine("        }");
            }
            else
            {
                sb.AppendLine("        protected void ObjectDataSource1_Deleted(object sender, System.Web.UI.WebControls.ObjectDataSourceStatusEventArgs e)");
                sb.AppendLine("        {");
                sb.AppendLine("            Functions.ObjectDataSourceDeleted(sender, e, this.Page);");
                sb.AppendLine("        }");
            }
        }

		/// <summary>
		/// VB form of the delete member; the same ASPNET45 split decides between DeleteGridItem and
		/// the Deleted event handler.
		/// </summary>
		private void AppendObjectDataSourceDeletedEventVB(StringBuilder sb)
        {
            sb.AppendLine("");
            if (_appType == ApplicationType.ASPNET45)
            {
                sb.AppendLine("        Public Sub DeleteGridItem(" + Functions.GetCommaDelimitedPrimaryKeysAndType(_table, _language) + ")");
                sb.AppendLine("            Try");
                sb.AppendLine("                " + _table.Name + ".Delete(" + Functions.GetCommaDelimitedPrimaryKeys(_table, _language) + ")");
                sb.AppendLine("            Catch ex As Exception");
                sb.AppendLine("                Functions.ShowModalError(ex, Me)");
                sb.AppendLine("            End Try");
                sb.AppendLine("        End Sub");
            }
            else
            {
                sb.AppendLine("        Protected Sub ObjectDataSource1_Deleted(sender As Object, e As System.Web.UI.WebControls.ObjectDataSourceStatusEventArgs)");
                sb.AppendLine("            Functions.ObjectDataSourceDeleted(sender, e, Me.Page)");
                sb.AppendLine("        End Sub");
            }
        }

		/// <summary>
		/// Emits an UpdateItem method that receives the record object, refreshes it from posted
		/// values and saves it only when model state is valid; a failed save is reported through
		/// ShowModalError instead of being thrown.
		/// </summary>
		private void AppendUpdateItemMethod(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("        public void UpdateItem(" + _table.Name + " " + _table.VariableObjName + ")");
            sb.AppendLine("        {");
            // TryUpdateModel fills the object's properties from the posted form values and records
            // any binding or validation failures in ModelState, which the next check reads.
            sb.AppendLine("            TryUpdateModel(" + _table.VariableObjName + ");");
            sb.AppendLine("");
            sb.AppendLine("            if (ModelState.IsValid)");
            sb.AppendLine("            {");
            sb.AppendLine("                try");
            sb.AppendLine("                {");
            sb.AppendLine("                    " + _table.VariableObjName + ".Update();");
            sb.AppendLine("                }");
            sb.AppendLine("                catch (Exception ex)");
            sb.AppendLine("                {");
            sb.AppendLine("                    Functions.ShowModalError(ex, this, \"An error occured on item update!\");");
            sb.AppendLine("                }");
            sb.AppendLine("            }");
            sb.AppendLine("        }");
        }

		/// <summary>
		/// VB form of UpdateItem with the same TryUpdateModel, then ModelState, then Update order.
		/// </summary>
		private void AppendUpdateItemMethodVB(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("        Public Sub UpdateItem(" + _table.VariableObjName + " As " + _table.Name + ")");
            sb.AppendLine("            TryUpdateModel(" + _table.VariableObjName + ")");
            sb.AppendLine("");
            sb.AppendLine("            If ModelState.IsValid Then");
            sb.AppendLine("                Try");
            sb.AppendLine("                    " + _table.VariableObjName + ".Update()");
            sb.AppendLine("                Catch ex As Exception");
            sb.AppendLine("                    Functions.ShowModalError(ex, Me, \"An error occured on item update!\")");
            sb.AppendLine("                End Try");
            sb.AppendLine("            End If");
            sb.AppendLine("        End Sub");
        }

		/// <summary>
		/// Emits the add-panel handlers. It first collects per-column text into local builders,
		/// then writes open, save and cancel handlers. Only saveRecord and parameters are written
		/// into the output by this method. The save handler inserts a new record only after
		/// IsFormValid passes, and hides the panel only when the insert succeeded.
		/// </summary>
		private void AppendAddNewRecordButtonEvents(StringBuilder sb)
        {
            StringBuilder saveRecord = new StringBuilder();
            StringBuilder parameters = new StringBuilder();
            StringBuilder requiredValidation = new StringBuilder();
            StringBuilder dataTypeValidation = new StringBuilder();
            StringBuilder fieldValueVariables = new StringBuilder();
            StringBuilder fieldValueAssignments = new StringBuilder();
            StringBuilder fieldValueVariablesWithStringDataType = new StringBuilder();

            // Key columns not flagged IsPrimaryKeyUnique go first, so their assignments and
            // parameters come before the other columns. A key column flagged IsPrimaryKeyUnique is
            // skipped here and by the non-key loop, so it never appears.
            foreach (Column column in _table.PrimaryKeyColumns)
            {
                if (!column.IsPrimaryKeyUnique)
                {
                    AppendAddNewRecordConvertTo(saveRecord, column);
                    AppendAddNewRecordRequiredValidation(requiredValidation, fieldValueVariables, fieldValueVariablesWithStringDataType, fieldValueAssignments, parameters, column, false, false, false, false, true, -1);
                    AppendAddNewRecordDataTypeValidation(dataTypeValidation, fieldValueVariables, fieldValueVariablesWithStringDataType, fieldValueAssignments, parameters, column, false, false, false, false, true, -1);
                }
            }
            // Every non-key column follows in table order; key columns are skipped so none is
            // processed twice.
            foreach (Column column in _table.Columns)
            {
                if (!column.IsPrimaryKey)
                {
                    AppendAddNewRecordConvertTo(saveRecord, column);
                    AppendAddNewRecordRequiredValidation(requiredValidation, fieldValueVariables, fieldValueVariablesWithStringDataType, fieldValueAssignments, parameters, column, false, false, false, false, true, -1);
                    AppendAddNewRecordDataTypeValidation(dataTypeValidation, fieldValueVariables, fieldValueVariablesWithStringDataType, fieldValueAssignments, parameters, column, false, false, false, false, true, -1);
                }
            }
            
            sb.AppendLine("");
            sb.AppendLine("        protected void IBtnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)");
            sb.AppendLine("        {");
            // Both the image button and the link button open the same add panel through
            // ShowAddPanel, which this method does not emit.
            sb.AppendLine("            ShowAddPanel();");
            sb.AppendLine("        }");
            
            sb.AppendLine("");
            sb.AppendLine("        protected void LbtnAdd_Click(object sender, EventArgs e)");
            sb.AppendLine("        {");
            sb.AppendLine("            ShowAddPanel();");
            sb.AppendLine("        }");

            sb.AppendLine("");
            sb.AppendLine("        protected void IBtnAddNewRecord_Click(object sender, System.Web.UI.ImageClickEventArgs e)");
            sb.AppendLine("        {");

            // The collected parameters text has its trailing comma removed by
            // Functions.RemoveLastComma and becomes the argument list of IsFormValid.
            sb.AppendLine("            if (IsFormValid(" + Functions.RemoveLastComma(parameters.ToString()) + "))");
            sb.AppendLine("            {");
            // This flag records whether the insert threw, so that the panel is hidden only after a
            // successful save.
            sb.AppendLine("                bool isErrorOccured = false;");

            sb.AppendLine("");
            sb.AppendLine("                try");
            sb.AppendLine("                {");
            sb.AppendLine("                    " + _table.Name + " " + _table.VariableObjName + " = new " + _table.Name + "();");
            sb.AppendLine("");

            // The per-column assignment text collected by AppendAddNewRecordConvertTo is spliced
            // in here, between creating the object and calling Insert.
            sb.Append(saveRecord.ToString());

            sb.AppendLine("                    // save record");
            sb.AppendLine("                    " + _table.VariableObjName + ".Insert();");
            sb.AppendLine("");

            // ClearControlValues is inside the try after Insert, so the form keeps its values when
            // the insert fails and the user can correct them.
            sb.AppendLine("                    ClearControlValues();");
            sb.AppendLine("                }");
            sb.AppendLine("                catch (Exception ex)");
            sb.AppendLine("                {");
            sb.AppendLine("                    Functions.ShowModalError(ex, this, \"An error occured on item addition!\");");
            sb.AppendLine("                    isErrorOccured = true;");
            sb.AppendLine("                }");

            sb.AppendLine("");
            sb.AppendLine("                if (!isErrorOccured)");
            sb.AppendLine("                    HideAddPanel();");
            sb.AppendLine("            }");

            sb.AppendLine("            else");
            sb.AppendLine("            {");
            // On failed form validation, the _validationErrors text is shown as HTML in a modal,
            // and nothing is inserted.
            sb.AppendLine("                Functions.ShowModalHtmlError(_validationErrors, this, \"Validation error occured\");");
            sb.AppendLine("            }");
            
            sb.AppendLine("        }");
            
            sb.AppendLine("");
            // Cancel clears the inputs and then hides the panel without saving.
            sb.AppendLine("        protected void IBtnCancelAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)");
            sb.AppendLine("        {");
            sb.AppendLine("            ClearControlValues();");
            sb.AppendLine("            HideAddPanel();");
            sb.AppendLine("        }");
        }
    }
}
