/*
 * Generates, as text appended to a StringBuilder, the private helper methods of a web form page
 * that searches and adds rows of the table in _table, written in C# or VB depending on _language.
 * The search builders walk the primary key columns and then the other columns once. Each column
 * goes to small helpers that fill their own StringBuilder fragments, and the fragments are spliced
 * into IsSearchFieldsValid and FillGridViewDataSourceUsingSearch only after both loops end. The
 * add-record builders work the same way to produce ShowAddPanel, HideAddPanel, ClearControlValues
 * and IsFormValid. The per-column helpers branch on _language themselves, so the C# and VB
 * builders share them and the fragment syntax matches the language being written.
 */
using System;
using System.Linq;
using System.Text;
using CodeGenAPI45.Enum;
namespace CodeGenAPI45
{
    public partial class GridView
    {
        #region Private Methods

        /// <summary>
        /// Builds the C# search helpers. Each emitted method needs a contribution from every
        /// column, so the fragments are filled across both loops and written out only at the end.
        /// isFirstColumn is threaded through both loops by reference, so only the very first search
        /// term is written without a leading &amp;&amp;.
        /// </summary>
        private void AppendSearchPrivateMethods(StringBuilder sb)
        {
            bool isFirstColumn = true;
            // Each builder holds one fragment: the all-empty condition, the per-column type
            // checks, the clearing lines, the conversion lines and the query argument list.
            StringBuilder stringIsNull = new StringBuilder();
            StringBuilder validation = new StringBuilder();
            StringBuilder clearControlValue = new StringBuilder();
            StringBuilder convertTo = new StringBuilder();
            StringBuilder dynamicWhereVariables = new StringBuilder();

            // Primary key columns are visited first, so their terms, checks and arguments come
            // before those of the other columns in every fragment.
            foreach(Column item in _table.PrimaryKeyColumns)
            {
                // sprocs do not allow this type
                if(item.IsBinaryOrSpatialDataType)
                    continue;

                AppendSearchPrivateMethodsStringIsNullOrEmpty(ref isFirstColumn, stringIsNull, item);
                // VariableFieldAssignmentClearValues supplies the line that resets this column's
                // search variable; in the emitted method these lines run before any conversion
                // line.
                clearControlValue.AppendLine("            " + item.VariableFieldAssignmentClearValues);
                AppendSearchPrivateMethodsConvertTo(convertTo, item);
                
                // Foreign key columns get no type check in IsSearchFieldsValid, but they still
                // take part in the empty test, the conversion and the query arguments.
                if(!item.IsForeignKey)
                    AppendSearchPrivateMethodsValidation(validation, item);

                AppendSearchPrivateMethodsDynamicVariables(dynamicWhereVariables, item);
            }

            // Primary keys are skipped because the first loop already handled them; without this
            // test they would appear twice in every fragment and twice in the argument list.
            foreach (Column item in _table.Columns)
            {
                if (item.IsPrimaryKey || item.IsBinaryOrSpatialDataType)
                    continue;
                
                AppendSearchPrivateMethodsStringIsNullOrEmpty(ref isFirstColumn, stringIsNull, item);
                clearControlValue.AppendLine("            " + item.VariableFieldAssignmentClearValues);
                AppendSearchPrivateMethodsConvertTo(convertTo, item);
                
                if(!item.IsForeignKey)
                    AppendSearchPrivateMethodsValidation(validation, item);

                AppendSearchPrivateMethodsDynamicVariables(dynamicWhereVariables, item);
            }

            sb.AppendLine("");
            sb.AppendLine("        private bool IsSearchFieldsValid()");
            sb.AppendLine("        {");
            sb.AppendLine("            bool isValid = true;");
            sb.AppendLine("            StringBuilder sb = new StringBuilder();");
            // The emitted method clears _validationErrors first, so a message from an earlier
            // failed call does not survive a later successful one.
            sb.AppendLine("            _validationErrors = String.Empty;");
            sb.AppendLine("");
            sb.AppendLine("            // check if at least one control has a value");
            // The joined condition is true only when every search control is empty, e.g. for two
            // columns A and B it reads String.IsNullOrEmpty(A) && String.IsNullOrEmpty(B), so this
            // error fires only if nothing at all was entered.
            sb.AppendLine("            if(" + stringIsNull.ToString() + ")");
            sb.AppendLine("            {");
            sb.AppendLine("                sb.Append(\"- At least one search value must be filled<br>\");");
            sb.AppendLine("                isValid = false;");
            sb.AppendLine("            }");
            sb.AppendLine("            else");
            sb.AppendLine("            {");
            // The per-column type checks sit in the else branch, so they run only once at least
            // one field is filled, and they append to the sb and isValid that the emitted method
            // declares above.
            sb.Append(validation.ToString());
            sb.AppendLine("            }");
            sb.AppendLine("");
            sb.AppendLine("            if (!isValid)");
            sb.AppendLine("                _validationErrors = sb.ToString();");
            sb.AppendLine("");
            sb.AppendLine("            return isValid;");
            sb.AppendLine("        }");
            sb.AppendLine("");
            sb.AppendLine("        private void FillGridViewDataSourceUsingSearch(bool isFromSearchButton = false)");
            sb.AppendLine("        {");
            sb.AppendLine("            // everything is nullable, only items being searched for should be filled");
            // Each search variable is first set to its cleared value and is overwritten by the
            // conversion fragment only when its control holds text, so a column left empty reaches
            // the query in its cleared state.
            sb.Append(clearControlValue.ToString());
            sb.AppendLine("");
            sb.Append(convertTo.ToString());
            // Sort expression and direction are joined with a space and trimmed, so when both
            // labels are empty the result is an empty string rather than a single space.
            sb.AppendLine("            string sortExpression = (LitSortExpression.Text + \" \" + LitSortDirection.Text).Trim();");
            // __EVENTARGUMENT is the postback argument ASP.NET posts with the event; grid sort
            // postbacks carry Sort$ in it.
            sb.AppendLine("            string parameter = Request[\"__EVENTARGUMENT\"];");
            sb.AppendLine("            int totalRowCount;");
            sb.AppendLine("            int startRowIndex;");
            sb.AppendLine("");
            // A new search or a sort postback restarts at the first page and resets the page
            // label; any other call keeps the page already shown in LitCurrentPage.
            sb.AppendLine("            if (isFromSearchButton || (!String.IsNullOrEmpty(parameter) && parameter.Contains(\"Sort$\")))");
            sb.AppendLine("            {");
            sb.AppendLine("                startRowIndex = 0;");
            sb.AppendLine("                LitCurrentPage.Text = \"1\";");
            sb.AppendLine("            }");
            sb.AppendLine("            else");
            // Converts the one-based page number to a zero-based row offset, e.g. page 3 with
            // PageSize 10 gives (3 - 1) * 10 = 20.
            sb.AppendLine("                startRowIndex = (Convert.ToInt32(LitCurrentPage.Text) - 1) * GridView1.PageSize;");
            sb.AppendLine("");
            // Every dynamicWhereVariables entry ends with a comma and space, so the fragment sits
            // directly before GridView1.PageSize; the argument order is the loop order, primary
            // keys first.
            sb.AppendLine("            GridView1.DataSource = " + _table.Name + ".SelectSkipAndTakeDynamicWhere(" + dynamicWhereVariables.ToString() + "GridView1.PageSize, startRowIndex, out totalRowCount, sortExpression);");
            sb.AppendLine("            GridView1.DataBind();");
            sb.AppendLine("");
            // Ceiling division with integers: 25 rows at PageSize 10 gives 24 / 10 + 1 = 3 pages,
            // 20 rows gives 19 / 10 + 1 = 2, and 0 rows gives -1 / 10 + 1 = 1 because integer
            // division truncates toward zero.
            sb.AppendLine("            int pageCount = (totalRowCount - 1) / GridView1.PageSize + 1;");
            sb.AppendLine("            BuildPager(pageCount);");
            sb.AppendLine("        }");
        }

        /// <summary>
        /// VB counterpart of AppendSearchPrivateMethods, with the same column walk and fragment
        /// order; only the emitted syntax differs, and the per-column helpers write VB forms
        /// because they read _language.
        /// </summary>
        private void AppendSearchPrivateMethodsVB(StringBuilder sb)
        {
            bool isFirstColumn = true;
            StringBuilder stringIsNull = new StringBuilder();
            StringBuilder validation = new StringBuilder();
            StringBuilder clearControlValue = new StringBuilder();
            StringBuilder convertTo = new StringBuilder();
            StringBuilder dynamicWhereVariables = new StringBuilder();

            foreach(Column item in _table.PrimaryKeyColumns)
            {
                // sprocs do not allow this type
                if(item.IsBinaryOrSpatialDataType)
                    continue;

                AppendSearchPrivateMethodsStringIsNullOrEmpty(ref isFirstColumn, stringIsNull, item);
                clearControlValue.AppendLine("            " + item.VariableFieldAssignmentClearValues);
                AppendSearchPrivateMethodsConvertTo(convertTo, item);
                
                if(!item.IsForeignKey)
                    AppendSearchPrivateMethodsValidation(validation, item);

                AppendSearchPrivateMethodsDynamicVariables(dynamicWhereVariables, item);
            }

            foreach (Column item in _table.Columns)
            {
                if (item.IsPrimaryKey || item.IsBinaryOrSpatialDataType)
                    continue;
                
                AppendSearchPrivateMethodsStringIsNullOrEmpty(ref isFirstColumn, stringIsNull, item);
                clearControlValue.AppendLine("            " + item.VariableFieldAssignmentClearValues);
                AppendSearchPrivateMethodsConvertTo(convertTo, item);
                
                if(!item.IsForeignKey)
                    AppendSearchPrivateMethodsValidation(validation, item);

                AppendSearchPrivateMethodsDynamicVariables(dynamicWhereVariables, item);
            }

            sb.AppendLine("");
            sb.AppendLine("        Private Function IsSearchFieldsValid() As Boolean");
            sb.AppendLine("            Dim isValid As Boolean = True");
            sb.AppendLine("            Dim sb As New StringBuilder()");
            sb.AppendLine("            _validationErrors = String.Empty");
            sb.AppendLine("");
            sb.AppendLine("            ' check if at least one control has a value");
            // The terms were joined with AndAlso by AppendSearchPrivateMethodsStringIsNullOrEmpty,
            // so this If holds only when all search controls are empty.
            sb.AppendLine("            If " + stringIsNull.ToString() + " Then");
            sb.AppendLine("                sb.Append(\"- At least one search value must be filled<br>\")");
            sb.AppendLine("                isValid = False");
            sb.AppendLine("            Else");
            // As in the C# builder, the type checks run only in the Else branch, after at least
            // one value is present.
            sb.Append(validation.ToString());
            sb.AppendLine("            End If");
            sb.AppendLine("");
            sb.AppendLine("            If Not isValid Then");
            sb.AppendLine("                _validationErrors = sb.ToString()");
            sb.AppendLine("            End If");
            sb.AppendLine("");
            sb.AppendLine("            Return isValid");
            sb.AppendLine("        End Function");
            sb.AppendLine("");
            // Optional ByVal gives the same default as the C# parameter, so callers other than the
            // search button can omit the flag.
            sb.AppendLine("        Private Sub FillGridViewDataSourceUsingSearch(Optional ByVal isFromSearchButton As Boolean = False)");
            sb.AppendLine("            ' everything is nullable, only items being searched for should be filled");
            sb.Append(clearControlValue.ToString());
            sb.AppendLine("");
            sb.Append(convertTo.ToString());
            sb.AppendLine("            Dim sortExpression As String = (LitSortExpression.Text & \" \" & LitSortDirection.Text).Trim()");
            sb.AppendLine("            Dim parameter As String = Request(\"__EVENTARGUMENT\")");
            sb.AppendLine("            Dim totalRowCount As Integer");
            sb.AppendLine("            Dim startRowIndex As Integer");
            sb.AppendLine("");
            // String is wrapped in brackets because String is also a VB keyword; the first-page
            // rule is the same as in the C# method.
            sb.AppendLine("            If isFromSearchButton Or (Not [String].IsNullOrEmpty(parameter) AndAlso parameter.Contains(\"Sort$\")) Then");
            sb.AppendLine("                startRowIndex = 0");
            sb.AppendLine("                LitCurrentPage.Text = \"1\"");
            sb.AppendLine("            Else");
            sb.AppendLine("                startRowIndex = (Convert.ToInt32(LitCurrentPage.Text) - 1) * GridView1.PageSize");
            sb.AppendLine("            End If");
            sb.AppendLine("");
            // VB call syntax has no out marker, so totalRowCount is written as a plain argument
            // here.
            sb.AppendLine("            GridView1.DataSource = " + _table.Name + ".SelectSkipAndTakeDynamicWhere(" + dynamicWhereVariables.ToString() + "GridView1.PageSize, startRowIndex, totalRowCount, sortExpression)");
            sb.AppendLine("            GridView1.DataBind()");
            sb.AppendLine("");
            // The doubled backslash in this C# literal emits VB's \ integer-division operator,
            // giving the same page count as the C# version, e.g. 25 rows at PageSize 10 yields 3.
            sb.AppendLine("            Dim pageCount As Integer = (totalRowCount - 1) \\ GridView1.PageSize + 1");
            sb.AppendLine("            BuildPager(pageCount)");
            sb.AppendLine("        End Sub");
        }

        /// <summary>
        /// Writes a TryParse check for one search column, but only for numeric and date types; any
        /// other type, such as a string or bit column, adds nothing. The test is a case-insensitive
        /// match on SystemType: anything containing int or date (e.g. Int32, DateTime), or equal to
        /// decimal, single, long, short or double.
        /// </summary>
        private void AppendSearchPrivateMethodsValidation(StringBuilder validation, Column column)
        {
            if(column.SystemType.ToLower().Contains("int") || column.SystemType.ToLower() == "decimal" || column.SystemType.ToLower() == "single" || 
                column.SystemType.ToLower() == "long" || column.SystemType.ToLower() == "short" || column.SystemType.ToLower() == "double" ||
                column.SystemType.ToLower().Contains("date"))
            {
                if(_language == Language.CSharp)
                {
                    // An empty control passes, because empty search fields are allowed; only
                    // non-empty text has to parse.
                    validation.AppendLine("                if (!String.IsNullOrEmpty(" + column.WebControllValue + "))");
                    validation.AppendLine("                {");
                    // The parsed value goes into a local named after the column; the emitted code
                    // uses only the boolean result.
                    validation.AppendLine("                    " + column.SystemType + " " + column.NameCamelStyle + ";");
                    // SystemType declares the local, while SystemTypeNative names the type whose
                    // TryParse is called.
                    validation.AppendLine("                    bool is" + column.Name + "Valid = " + column.SystemTypeNative + ".TryParse(" + column.WebControllValue + ", out " + column.NameCamelStyle + ");");
                    validation.AppendLine("");
                    validation.AppendLine("                    if (!is" + column.Name + "Valid)");
                    validation.AppendLine("                    {");
                    // Date columns get an invalid date message and numeric ones an invalid number
                    // message, each written as one HTML line ending in <br>.
                    if(column.SystemType.ToLower().Contains("date"))
                        validation.AppendLine("                        sb.Append(\"- " + column.NameWithSpaces + " is an invalid date<br>\");");
                    else
                        validation.AppendLine("                        sb.Append(\"- " + column.NameWithSpaces + " is an invalid number<br>\");");
                    validation.AppendLine("                        isValid = false;");
                    validation.AppendLine("                    }");
                    validation.AppendLine("                }");
                    validation.AppendLine("");
                }
                else
                {
                    // VB form of the same check, with String bracketed as a keyword and TryParse
                    // taking the target variable without an out marker.
                    validation.AppendLine("                If Not [String].IsNullOrEmpty(" + column.WebControllValue + ") Then");
                    validation.AppendLine("                    Dim " + column.NameCamelStyle + " As " + column.SystemType);
                    validation.AppendLine("                    Dim is" + column.Name + "Valid As Boolean = " + column.SystemTypeNative + ".TryParse(" + column.WebControllValue + ", " + column.NameCamelStyle + ")");
                    validation.AppendLine("");
                    validation.AppendLine("                    If Not is" + column.Name + "Valid Then");
                    if (column.SystemType.ToLower().Contains("date"))
                        validation.AppendLine("                        sb.Append(\"- " + column.NameWithSpaces + " is an invalid date<br>\")");
                    else
                        validation.AppendLine("                        sb.Append(\"- " + column.NameWithSpaces + " is an invalid number<br>\")");
                    validation.AppendLine("                        isValid = False");
                    validation.AppendLine("                    End If");
                    validation.AppendLine("                End If");
                    validation.AppendLine("");
                }
            }
        }

        /// <summary>
        /// Adds one column's term to the all-empty condition. The caller owns isFirstColumn and
        /// must start it true. The first call writes a bare term and sets the flag false; every
        /// later call prefixes &amp;&amp; in C# or AndAlso in VB, so columns A, B and C give
        /// IsNullOrEmpty(A) &amp;&amp; IsNullOrEmpty(B) &amp;&amp; IsNullOrEmpty(C).
        /// </summary>
        private void AppendSearchPrivateMethodsStringIsNullOrEmpty(ref bool isFirstColumn, StringBuilder stringIsNull, Column column)
        {
            // Bit columns are tested through Ddl plus the column name plus .SelectedValue instead
            // of their usual control value, so an unselected dropdown with an empty value counts
            // as empty.
            string webControl = column.WebControllValue;

            // check if a DropDownList
            if(column.SQLDataType == SQLType.bit)
                webControl = "Ddl" + column.Name + ".SelectedValue";

            if(_language == Language.CSharp)
            {
                if(isFirstColumn)
                {
                    stringIsNull.Append("String.IsNullOrEmpty(" + webControl + ")");
                    isFirstColumn = false;
                }
                else
                {
                    stringIsNull.Append(" && String.IsNullOrEmpty(" + webControl + ")");
                }
            }
            else
            {
                if(isFirstColumn)
                {
                    stringIsNull.Append("[String].IsNullOrEmpty(" + webControl + ")");
                    isFirstColumn = false;
                }
                else
                {
                    stringIsNull.Append(" AndAlso [String].IsNullOrEmpty(" + webControl + ")");
                }
            }
        }

        /// <summary>
        /// Appends one column's variable name, followed by a comma and space, to the argument list
        /// that FillGridViewDataSourceUsingSearch passes to SelectSkipAndTakeDynamicWhere.
        /// </summary>
        private void AppendSearchPrivateMethodsDynamicVariables(StringBuilder dynamicWhereVariables, Column column)
        {
            if(_language == Language.CSharp)
            {
                dynamicWhereVariables.Append(column.NameCamelStyle + ", ");
            }
            else
            {
                // In VB a column whose name equals the table name, ignoring case, gets a 1 suffix.
                // VB identifiers ignore case, so the plain camel-style name would clash with the
                // table class that the emitted code calls.
                if(column.Name.ToLower() == _table.Name.ToLower())
                    dynamicWhereVariables.Append(column.NameCamelStyle + "1, ");
                else
                    dynamicWhereVariables.Append(column.NameCamelStyle + ", ");
            }
        }

        /// <summary>
        /// Writes the statement that fills one search variable from its control. The statement is
        /// guarded so it runs only when the control has text; otherwise the variable keeps its
        /// cleared value from the clearControlValue fragment.
        /// </summary>
        private void AppendSearchPrivateMethodsConvertTo(StringBuilder convertTo, Column column)
        {
            if(_language == Language.CSharp)
            {
                // Bit columns read their dropdown and convert the selected value with
                // Convert.ToBoolean; other columns use their own VariableFieldAssignment
                // statement.
                if(column.SQLDataType == SQLType.bit)
                {
                    convertTo.AppendLine("            if (!String.IsNullOrEmpty(Ddl" + column.Name + ".SelectedValue))");
                    convertTo.AppendLine("                " + column.NameCamelStyle + " = Convert.ToBoolean(Ddl" + column.Name + ".SelectedValue);");
                }
                else
                {
                    convertTo.AppendLine("            if (!String.IsNullOrEmpty(" + column.WebControllValue + "))");
                    convertTo.AppendLine("                " + column.VariableFieldAssignment);
                }
            }
            else
            {
                // check if DropDownList
                if(column.SQLDataType == SQLType.bit)
                {
                    convertTo.AppendLine("            If Not [String].IsNullOrEmpty(Ddl" + column.Name + ".SelectedValue) Then");
                    // Uses the same 1 suffix rule as AppendSearchPrivateMethodsDynamicVariables,
                    // so the variable assigned here is the one passed to the query.
                    if(column.Name.ToLower() == _table.Name.ToLower())
                        convertTo.AppendLine("                " + column.NameCamelStyle + "1 = Convert.ToBoolean(Ddl" + column.Name + ".SelectedValue)");
                    else
                        convertTo.AppendLine("                " + column.NameCamelStyle + " = Convert.ToBoolean(Ddl" + column.Name + ".SelectedValue)");
                    convertTo.AppendLine("            End If");
                }
                else
                {
                    convertTo.AppendLine("            If Not [String].IsNullOrEmpty(" + column.WebControllValue + ") Then");
                    convertTo.AppendLine("                " + column.VariableFieldAssignment);
                    convertTo.AppendLine("            End If");
                }
            }

            // A blank line follows every column's block to keep the blocks apart in the emitted
            // method.
            convertTo.AppendLine("");
        }

        /// <summary>
        /// Writes the statement that copies one add-form control value onto the table object named
        /// by _table.VariableObjName.
        /// </summary>
        private void AppendAddNewRecordConvertTo(StringBuilder convertTo, Column column)
        {
            if(_language == Language.CSharp)
            {
                // certain values can be assigned no matter what
                if(column.SQLDataType == SQLType.bit)
                {
                    // Bit columns are assigned with no empty check, so every emitted block sets
                    // them.
                    convertTo.AppendLine("                    " + _table.VariableObjName + "." + column.Name + " = " + column.WebControllValue + ";");
                }
                // do not allow Identity columns, Computed columns, uniqueidentifiers, or date time
                else if (!column.IsIdentity && !column.IsComputed && !column.IsUniqueIdWithNewId && !column.IsDateWithGetDate)
                {
                    // Other columns are assigned only when their control has text, which leaves
                    // the property untouched otherwise. Identity, computed, new-id
                    // uniqueidentifier and getdate date columns get no line at all.
                    convertTo.AppendLine("                    if (!String.IsNullOrEmpty(" + column.WebControllValue + "))");
                    convertTo.AppendLine("                        " + column.WebControlFieldAssignment);
                }
            }
            else
            {
                // VB form of the same rule: bit values are always assigned, and the others only
                // when the control has text and the column is not one of the excluded kinds.
                if(column.SQLDataType == SQLType.bit)
                {
                    convertTo.AppendLine("                    " + _table.VariableObjName + "." + column.Name + " = " + column.WebControllValue);
                }
                else if (!column.IsIdentity && !column.IsComputed && !column.IsUniqueIdWithNewId && !column.IsDateWithGetDate)
                {
                    convertTo.AppendLine("                    If Not [String].IsNullOrEmpty(" + column.WebControllValue + ") Then");
                    convertTo.AppendLine("                        " + column.WebControlFieldAssignment);                    
                    convertTo.AppendLine("                    End If");
                }
            }

            convertTo.AppendLine("");
        }

        /// <summary>
        /// Builds the C# add-record helpers. For each column it calls
        /// AppendAddNewRecordRequiredValidation and AppendAddNewRecordDataTypeValidation with the
        /// same flags, and it writes out only the clearing lines, the two validation fragments and
        /// the typed parameter list.
        /// </summary>
        private void AppendAddNewRecordPrivateMethods(StringBuilder sb)
        {
            StringBuilder clearControlValues = new StringBuilder();
            StringBuilder requiredValidation = new StringBuilder();
            StringBuilder dataTypeValidation = new StringBuilder();
            StringBuilder controlValues = new StringBuilder();
            StringBuilder fieldValueVariables = new StringBuilder();
            StringBuilder fieldValueVariablesWithStringDataType = new StringBuilder();
            StringBuilder fieldValueAssignments = new StringBuilder();

            foreach(Column item in _table.PrimaryKeyColumns)
            {
                // Columns flagged IsPrimaryKeyUnique are left out entirely: they get no clearing
                // line and no validation.
                if (item.IsPrimaryKeyUnique)
                    continue;

                // sprocs do not allow these types
                if (!item.IsIdentity && !item.IsComputed && !item.IsUniqueIdWithNewId && !item.IsDateWithGetDate)
                    clearControlValues.AppendLine("            " + item.WebControlFieldAssignmentReverseClearValues);

                // Flags: isFillValidation true, isFillFieldValueVariables false,
                // isFillFieldValueVariablesWithStringDataType true, the next two false and index
                // -1, so each qualifying column adds a required check and a string parameter to
                // IsFormValid.
                AppendAddNewRecordRequiredValidation(requiredValidation, fieldValueVariables, fieldValueVariablesWithStringDataType, fieldValueAssignments, controlValues, item, true, false, true, false, false, -1);
                AppendAddNewRecordDataTypeValidation(dataTypeValidation, fieldValueVariables, fieldValueVariablesWithStringDataType, fieldValueAssignments, controlValues, item, true, false, true, false, false, -1);
            }

            foreach (Column item in _table.Columns)
            {
                // Primary keys were handled by the first loop; skipping them here keeps them from
                // being cleared or validated twice.
                if (item.IsPrimaryKey)
                    continue;

                // sprocs do not allow these types
                if (!item.IsIdentity && !item.IsComputed && !item.IsUniqueIdWithNewId && !item.IsDateWithGetDate)
                    clearControlValues.AppendLine("            " + item.WebControlFieldAssignmentReverseClearValues);

                AppendAddNewRecordRequiredValidation(requiredValidation, fieldValueVariables, fieldValueVariablesWithStringDataType, fieldValueAssignments, controlValues, item, true, false, true, false, false, -1);
                AppendAddNewRecordDataTypeValidation(dataTypeValidation, fieldValueVariables, fieldValueVariablesWithStringDataType, fieldValueAssignments, controlValues, item, true, false, true, false, false, -1);
            }

            // panel functions
            sb.AppendLine("");
            // ShowAddPanel hides the grid header while the add panel is visible, and HideAddPanel
            // restores both.
            sb.AppendLine("        private void ShowAddPanel()");
            sb.AppendLine("        {");
            sb.AppendLine("            GridView1.ShowHeader = false;");
            sb.AppendLine("            PnlAddNewRecord.Visible = true;");
            sb.AppendLine("        }");
            sb.AppendLine("");
            sb.AppendLine("        private void HideAddPanel()");
            sb.AppendLine("        {");
            sb.AppendLine("            GridView1.ShowHeader = true;");
            sb.AppendLine("            PnlAddNewRecord.Visible = false;");
            sb.AppendLine("        }");
            sb.AppendLine("");

            // clear add form
            sb.AppendLine("        private void ClearControlValues()");
            sb.AppendLine("        {");
            // Each line resets one add-form control; columns that failed the loops' identity,
            // computed, new-id and getdate test have no line here.
            sb.Append(clearControlValues.ToString());
            sb.AppendLine("        }");
            sb.AppendLine("");

            // The parameter list comes from the typed variables gathered for each column. Every
            // entry ends in a comma and space, so the text goes through Functions.RemoveLastComma
            // first. With no qualifying columns the method gets an empty parameter list.
            sb.AppendLine("        private bool IsFormValid(" + Functions.RemoveLastComma(fieldValueVariablesWithStringDataType.ToString()) + ")");
            sb.AppendLine("        {");
            sb.AppendLine("            bool isValid = true;");
            sb.AppendLine("            StringBuilder sb = new StringBuilder();");
            sb.AppendLine("            _validationErrors = String.Empty;");
            sb.AppendLine("");

            // The heading comment and checks are written only when a fragment has non-whitespace
            // content; if both fragments are empty, the emitted IsFormValid simply returns true.
            if(!String.IsNullOrWhiteSpace(requiredValidation.ToString()))
            {
                sb.AppendLine("            // validate required fields");
                sb.Append(requiredValidation.ToString());
            }

            if(!String.IsNullOrWhiteSpace(dataTypeValidation.ToString()))
            {
                sb.AppendLine("            // validate field data type");
                sb.Append(dataTypeValidation.ToString());
            }

            // _validationErrors is set only on failure; it was reset at the top, so a passing call
            // leaves it empty.
            sb.AppendLine("            if (!isValid)");
            sb.AppendLine("                _validationErrors = sb.ToString();");
            sb.AppendLine("");
            sb.AppendLine("            return isValid;");
            sb.AppendLine("        }");
        }

        /// <summary>
        /// VB counterpart of AppendAddNewRecordPrivateMethods, with the same loops, skip rules and
        /// flags, so both languages validate the same columns.
        /// </summary>
        private void AppendAddNewRecordPrivateMethodsVB(StringBuilder sb)
        {
            StringBuilder clearControlValues = new StringBuilder();
            StringBuilder requiredValidation = new StringBuilder();
            StringBuilder dataTypeValidation = new StringBuilder();
            StringBuilder controlValues = new StringBuilder();
            StringBuilder fieldValueVariables = new StringBuilder();
            StringBuilder fieldValueVariablesWithStringDataType = new StringBuilder();
            StringBuilder fieldValueAssignments = new StringBuilder();

            foreach (Column item in _table.PrimaryKeyColumns)
            {
                if (item.IsPrimaryKeyUnique)
                    continue;

                // sprocs do not allow these types
                if (!item.IsIdentity && !item.IsComputed && !item.IsUniqueIdWithNewId && !item.IsDateWithGetDate)
                    clearControlValues.AppendLine("            " + item.WebControlFieldAssignmentReverseClearValues);

                AppendAddNewRecordRequiredValidation(requiredValidation, fieldValueVariables, fieldValueVariablesWithStringDataType, fieldValueAssignments, controlValues, item, true, false, true, false, false, -1);
                AppendAddNewRecordDataTypeValidation(dataTypeValidation, fieldValueVariables, fieldValueVariablesWithStringDataType, fieldValueAssignments, controlValues, item, true, false, true, false, false, -1);
            }

            foreach (Column item in _table.Columns)
            {
                if (item.IsPrimaryKey)
                    continue;

                // sprocs do not allow these types
                if (!item.IsIdentity && !item.IsComputed && !item.IsUniqueIdWithNewId && !item.IsDateWithGetDate)
                    clearControlValues.AppendLine("            " + item.WebControlFieldAssignmentReverseClearValues);

                AppendAddNewRecordRequiredValidation(requiredValidation, fieldValueVariables, fieldValueVariablesWithStringDataType, fieldValueAssignments, controlValues, item, true, false, true, false, false, -1);
                AppendAddNewRecordDataTypeValidation(dataTypeValidation, fieldValueVariables, fieldValueVariablesWithStringDataType, fieldValueAssignments, controlValues, item, true, false, true, false, false, -1);
            }

            // panel functions
            sb.AppendLine("");
            sb.AppendLine("        Private Sub ShowAddPanel()");
            sb.AppendLine("            GridView1.ShowHeader = False");
            sb.AppendLine("            PnlAddNewRecord.Visible = True");
            sb.AppendLine("        End Sub");
            sb.AppendLine("");
            sb.AppendLine("        Private Sub HideAddPanel()");
            sb.AppendLine("            GridView1.ShowHeader = True");
            sb.AppendLine("            PnlAddNewRecord.Visible = False");
            sb.AppendLine("        End Sub");
            sb.AppendLine("");

            // clear add form
            sb.AppendLine("        Private Sub ClearControlValues()");
            sb.Append(clearControlValues.ToString());
            sb.AppendLine("        End Sub");
            sb.AppendLine("");

            // VB parameters take the name As String form gathered by
            // AppendAddNewRecordRequiredValidation, with the last comma removed in the same way.
            sb.AppendLine("        Private Function IsFormValid(" + Functions.RemoveLastComma(fieldValueVariablesWithStringDataType.ToString()) + ") As Boolean");
            sb.AppendLine("            Dim isValid As Boolean = True");
            sb.AppendLine("            Dim sb As New StringBuilder()");
            sb.AppendLine("            _validationErrors = String.Empty");
            sb.AppendLine("");

            // As in the C# builder, empty fragments add neither a heading nor checks.
            if (!String.IsNullOrWhiteSpace(requiredValidation.ToString()))
            {
                sb.AppendLine("            ' validate required fields");
                sb.Append(requiredValidation.ToString());
            }

            if (!String.IsNullOrWhiteSpace(dataTypeValidation.ToString()))
            {
                sb.AppendLine("            ' validate field data type");
                sb.Append(dataTypeValidation.ToString());
            }

            sb.AppendLine("            If Not isValid Then");
            sb.AppendLine("                _validationErrors = sb.ToString()");
            sb.AppendLine("            End If");
            sb.AppendLine("");
            sb.AppendLine("            Return isValid");
            sb.AppendLine("        End Function");
        }

        /// <summary>
        /// Handles one column for the add and edit forms and writes into up to five fragments
        /// chosen by the isFill flags. A column contributes only if it is not nullable, not bit,
        /// not identity, not computed, not a new-id uniqueidentifier, not a getdate date and not
        /// IsPrimaryKeyUnique. Before anything is added, each fragment's current text is searched,
        /// so a name already written by this or another call is not repeated.
        /// </summary>
        private void AppendAddNewRecordRequiredValidation(StringBuilder validation, StringBuilder fieldValueVariables, StringBuilder fieldValueVariablesWithStringDataType, StringBuilder fieldValueAssignments, StringBuilder controlValues, Column column, 
                                                          bool isFillValidation = true, bool isFillFieldValueVariables = true, bool isFillFieldValueVariablesWithStringDataType = false, bool isFillFieldValueAssignments = false, bool isFillControlValues = false, int fieldValueAssignmentIndex = -1)
        {
            bool isColumnValid = true;

            // check to see if the user picked the table to which this FK belongs
            if(column.IsForeignKey)
            {
                // A non-null result from Functions.GetForeignTable marks the column as invalid, so
                // it contributes to none of the fragments.
                Table tFK = Functions.GetForeignTable(_table, column, _selectedTables);

                if(tFK != null)
                    isColumnValid = false;
            }

            // sprocs for editing items do not allow these types (nor do they allow bit, it is text box entry only)
            if (!column.IsPrimaryKeyUnique && !column.IsNullable && column.SQLDataType != SQLType.bit && !column.IsIdentity && !column.IsComputed && 
                !column.IsUniqueIdWithNewId && !column.IsDateWithGetDate)
            {
                if(isColumnValid)
                {
                    if(isFillValidation)
                    {
                        if(_language == Language.CSharp)
                        {
                            // The check tests the string parameter named after the column plus
                            // Value, the same name added to the IsFormValid parameter list below,
                            // so the two must stay in step.
                            validation.AppendLine("            if (String.IsNullOrEmpty(" + column.NameCamelStyle + "Value))");
                            validation.AppendLine("            {");
                            validation.AppendLine("                sb.Append(\"- " + column.NameWithSpaces + " is required<br>\");");
                            validation.AppendLine("                isValid = false;");
                            validation.AppendLine("            }");
                            validation.AppendLine("");
                        }
                        else
                        {
                            validation.AppendLine("            If [String].IsNullOrEmpty(" + column.NameCamelStyle + "Value) Then");
                            validation.AppendLine("                sb.Append(\"- " + column.NameWithSpaces + " is required<br>\")");
                            validation.AppendLine("                isValid = False");
                            validation.AppendLine("            End If");
                            validation.AppendLine("");
                        }
                    }

                    // The leading comma and space on both sides match whole entries only, e.g. if
                    // the list holds parentIdValue, searching ', idValue, ' inside ',
                    // parentIdValue, ' finds nothing, so idValue is still added.
                    if(isFillFieldValueVariables && !(", " + fieldValueVariables.ToString()).Contains(", " + column.NameCamelStyle + "Value, "))
                        fieldValueVariables.Append(column.NameCamelStyle + "Value, ");

                    if(isFillFieldValueVariablesWithStringDataType)
                    {
                        if(_language == Language.CSharp)
                        {
                            // In C# the string keyword before the name marks where the name
                            // starts, so a shorter name is not found inside a longer one such as
                            // parentIdValue.
                            if(!fieldValueVariablesWithStringDataType.ToString().Contains("string " + column.NameCamelStyle + "Value"))
                                fieldValueVariablesWithStringDataType.Append("string " + column.NameCamelStyle + "Value, ");
                        }
                        else
                        {
                            // VB puts the type after the name, so the added leading ', ' supplies
                            // the start boundary and As String supplies the end.
                            if (!(", " + fieldValueVariablesWithStringDataType.ToString()).Contains(", " + column.NameCamelStyle + "Value As String"))
                                fieldValueVariablesWithStringDataType.Append(column.NameCamelStyle + "Value As String, ");
                        }
                    }

                    // we should not allow non-nullable non-string field updates, or datetime fields
                    if(isFillFieldValueAssignments)
                    {
                        if (column.SystemType.ToLower().Contains("int") || column.SystemType.ToLower() == "decimal" || column.SystemType.ToLower() == "single" ||
                            column.SystemType.ToLower() == "long" || column.SystemType.ToLower() == "short" || column.SystemType.ToLower() == "double" ||
                            column.SystemType.ToLower().Contains("date") || !column.IsNullable)
                        {
                            // sprocs do not allow these types
                            if (isColumnValid && !column.IsIdentity && !column.IsComputed && !column.IsUniqueIdWithNewId && !column.IsDateWithGetDate)
                            {
                                if (_language == Language.CSharp)
                                {
                                    // Emits a local that reads the new value from e.NewValues at
                                    // fieldValueAssignmentIndex and casts it to string; the exact
                                    // line is searched for first, so a repeat call for the same
                                    // column and index adds nothing.
                                    if(!fieldValueAssignments.ToString().Contains("string " + column.NameCamelStyle + "Value = (string)e.NewValues[" + fieldValueAssignmentIndex + "];"))
                                        fieldValueAssignments.AppendLine("            string " + column.NameCamelStyle + "Value = (string)e.NewValues[" + fieldValueAssignmentIndex + "];");
                                }
                                else
                                {
                                    if(!fieldValueAssignments.ToString().Contains("Dim " + column.NameCamelStyle + "Value As String = DirectCast(e.NewValues(" + fieldValueAssignmentIndex + "), String)"))
                                        fieldValueAssignments.AppendLine("            Dim " + column.NameCamelStyle + "Value As String = DirectCast(e.NewValues(" + fieldValueAssignmentIndex + "), String)");
                                }
                            }
                        }
                    }

                    // Collects control value expressions, each followed by a comma and space, and
                    // skips one whose text already appears anywhere in the list.
                    if(isFillControlValues && !controlValues.ToString().Contains(column.WebControllValue))
                        controlValues.Append(column.WebControllValue + ", ");
                }
            }
        }
        #endregion
    }
}
