/*
 * Emits, as text, the data-type checks and the GridView1_RowUpdating handler of a generated page,
 * in C# or in VB depending on _language. AppendAddNewRecordDataTypeValidation handles one column
 * at a time. It appends only to the builders its flags switch on, and skips any entry a builder
 * already holds. The two row-updating methods walk the key columns first and then the other
 * columns. They hand each column to AppendAddNewRecordRequiredValidation and
 * AppendAddNewRecordDataTypeValidation with the same builders and a running e.NewValues index.
 * They then write a handler that loads the posted values, checks them with IsFormValid and cancels
 * the update when that fails.
 */
using System;
using System.Text;
using CodeGenAPI45.Enum;

namespace CodeGenAPI45
{
    public partial class GridView
    {
        /// <summary>
        /// Appends nothing unless the column has a numeric or date type and is entered by the user.
        /// Columns flagged IsIdentity, IsComputed, IsUniqueIdWithNewId or IsDateWithGetDate are
        /// left out, and so is a foreign key column for which Functions.GetForeignTable returns a
        /// table. The builders are shared across columns and calls, so each append first searches
        /// the builder's current text. The lists end in a comma and space, which
        /// AppendGridViewRowUpdatedEvent passes through Functions.RemoveLastComma.
        /// </summary>
        private void AppendAddNewRecordDataTypeValidation(StringBuilder validation, StringBuilder fieldValueVariables, StringBuilder fieldValueVariablesWithStringDataType, StringBuilder fieldValueAssignments, StringBuilder controlValues, Column column, 
            bool isFillValidation = true, bool isFillFieldValueVariables = true, bool isFillFieldValueVariablesWithStringDataType = false,
            bool isFillFieldValueAssignments = false, bool isFillControlValues = false, int fieldValueAssignmentIndex = -1)
        {
            bool isColumnValid = true;

            if (column.IsForeignKey)
            {
                // A non-null result is enough to skip the column; the returned table is not used
                // further.
                var foreignTable = Functions.GetForeignTable(_table, column, _selectedTables);

                if (foreignTable != null)
                {
                    isColumnValid = false;
                }
            }

            // The test works on the lowercased SystemType: anything containing int or date, or
            // exactly decimal, single, long, short or double. Int32 and DateTime match, for
            // example. A String, Boolean or Guid column matches none of these and gets nothing
            // from this method.
            if (column.SystemType.ToLower().Contains("int") || column.SystemType.ToLower() == "decimal" || column.SystemType.ToLower() == "single" || column.SystemType.ToLower() == "long" || column.SystemType.ToLower() == "short" || column.SystemType.ToLower() == "double" || column.SystemType.ToLower().Contains("date"))
            {
                if (isColumnValid && !column.IsIdentity && !column.IsComputed && !column.IsUniqueIdWithNewId && !column.IsDateWithGetDate)
                {
                    if (isFillValidation)
                    {
                        if (_language == Enum.Language.CSharp)
                        {
                            // The emitted check runs only for a non-empty value, so an empty field
                            // passes it. It declares a typed variable and parses the string with
                            // SystemTypeNative.TryParse. On failure it adds a line to the page's
                            // sb and sets the page's isValid to false.
                            validation.AppendLine("            if (!String.IsNullOrEmpty(" + column.NameCamelStyle + "Value))");
                            validation.AppendLine("            {");
                            validation.AppendLine("                " + column.SystemType + " " + column.NameCamelStyle + ";");
                            validation.AppendLine("                bool is" + column.Name + "Valid = " + column.SystemTypeNative + ".TryParse(" + column.NameCamelStyle + "Value, out " + column.NameCamelStyle + ");");
                            validation.AppendLine("");
                            validation.AppendLine("                if (!is" + column.Name + "Valid)");
                            validation.AppendLine("                {");
                            // The message names the column by NameWithSpaces and says invalid date
                            // for any type containing date, invalid number for the rest.
                            if (column.SystemType.ToLower().Contains("date"))
                            {
                                validation.AppendLine("                    sb.Append(\"- " + column.NameWithSpaces + " is an invalid date<br>\");");
                            }
                            else
                            {
                                validation.AppendLine("                    sb.Append(\"- " + column.NameWithSpaces + " is an invalid number<br>\");");
                            }
                            validation.AppendLine("                    isValid = false;");
                            validation.AppendLine("                }");
                            validation.AppendLine("            }");
                            validation.AppendLine("");
                        }
                        else
                        {
                            // VB form of the same check: TryParse takes its target as a plain
                            // ByRef argument with no out keyword, and String is bracketed.
                            validation.AppendLine("            If Not [String].IsNullOrEmpty(" + column.NameCamelStyle + "Value) Then");
                            validation.AppendLine("                Dim " + column.NameCamelStyle + " As " + column.SystemType + "");
                            validation.AppendLine("                Dim is" + column.Name + "Valid As Boolean = " + column.SystemTypeNative + ".TryParse(" + column.NameCamelStyle + "Value, " + column.NameCamelStyle + ")");
                            validation.AppendLine("");
                            validation.AppendLine("                If Not is" + column.Name + "Valid Then");
                            if (column.SystemType.ToLower().Contains("date"))
                            {
                                validation.AppendLine("                    sb.Append(\"- " + column.NameWithSpaces + " is an invalid date<br>\")");
                            }
                            else
                            {
                                validation.AppendLine("                    sb.Append(\"- " + column.NameWithSpaces + " is an invalid number<br>\")");
                            }
                            validation.AppendLine("                    isValid = False");
                            validation.AppendLine("                End If");
                            validation.AppendLine("            End If");
                            validation.AppendLine("");
                        }
                    }

                    if (isFillFieldValueVariables)
                    {
                        // The same builders are also passed to
                        // AppendAddNewRecordRequiredValidation for each column, so an entry
                        // already in the builder is not appended again. Whole entries are
                        // compared, so nameValue is still added after surnameValue.
                        if (!(", " + fieldValueVariables.ToString()).Contains(", " + column.NameCamelStyle + "Value, "))
                        {
                            fieldValueVariables.Append(column.NameCamelStyle + "Value, ");
                        }
                    }

                    // Collects the values as string-typed parameters, written as "string xValue, "
                    // in C# and "xValue As String, " in VB.
                    if (isFillFieldValueVariablesWithStringDataType)
                    {
                        if (_language == Enum.Language.CSharp)
                        {
                            if (!fieldValueVariablesWithStringDataType.ToString().Contains("string " + column.NameCamelStyle + "Value"))
                            {
                                fieldValueVariablesWithStringDataType.Append("string " + column.NameCamelStyle + "Value, ");
                            }
                        }
                        else
                        {
                            if (!(", " + fieldValueVariablesWithStringDataType.ToString()).Contains(", " + column.NameCamelStyle + "Value As String"))
                            {
                                fieldValueVariablesWithStringDataType.Append(column.NameCamelStyle + "Value As String, ");
                            }
                        }
                    }

                    // Writes a statement that reads the column's posted text from e.NewValues at
                    // fieldValueAssignmentIndex. The index is part of the compared text, so the
                    // same column is written again only if it comes with another index. Example: a
                    // column with NameCamelStyle price and index 2 gives string priceValue =
                    // (string)e.NewValues[2]; in C#.
                    if (isFillFieldValueAssignments)
                    {
                        if (column.SystemType.ToLower().Contains("int") || column.SystemType.ToLower() == "decimal" || column.SystemType.ToLower() == "single" || column.SystemType.ToLower() == "long" || column.SystemType.ToLower() == "short" || column.SystemType.ToLower() == "double" || column.SystemType.ToLower().Contains("date"))
                        {
                            if (isColumnValid && !column.IsIdentity && !column.IsComputed && !column.IsUniqueIdWithNewId && !column.IsDateWithGetDate)
                            {
                                if (_language == Enum.Language.CSharp)
                                {
                                    if (!fieldValueAssignments.ToString().Contains("string " + column.NameCamelStyle + "Value = (string)e.NewValues[" + fieldValueAssignmentIndex + "];"))
                                    {
                                        fieldValueAssignments.AppendLine("            string " + column.NameCamelStyle + "Value = (string)e.NewValues[" + fieldValueAssignmentIndex + "];");
                                    }
                                }
                                else
                                {
                                    if (!fieldValueAssignments.ToString().Contains("Dim " + column.NameCamelStyle + "Value As String = DirectCast(e.NewValues(" + fieldValueAssignmentIndex + "), String)"))
                                    {
                                        fieldValueAssignments.AppendLine("            Dim " + column.NameCamelStyle + "Value As String = DirectCast(e.NewValues(" + fieldValueAssignmentIndex + "), String)");
                                    }
                                }
                            }
                        }
                    }

                    // Appends WebControllValue once, followed by a comma and space. The search
                    // runs over the whole builder text, not over whole entries.
                    if (isFillControlValues)
                    {
                        if (!controlValues.ToString().Contains(column.WebControllValue))
                        {
                            controlValues.Append(column.WebControllValue + ", ");
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Writes the C# GridView1_RowUpdating handler into sb from local builders only. i starts
        /// at -1, so the first column that takes an index gets 0.
        /// </summary>
        private void AppendGridViewRowUpdatedEvent(StringBuilder sb)
        {
            int i = -1;
            StringBuilder isFormValidParameters = new StringBuilder();
            StringBuilder fieldValueAssignments = new StringBuilder();
            // With the flags used below, the data-type method writes only into
            // isFormValidParameters and fieldValueAssignments. The other builders fill the
            // remaining parameter slots of both methods.
            StringBuilder validation = new StringBuilder();
            StringBuilder dataTypeValidation = new StringBuilder();
            StringBuilder fieldValueVariablesWithStringDataType = new StringBuilder();
            StringBuilder controlValues = new StringBuilder();
            // Length of isFormValidParameters before a key column is handled, used to tell whether
            // that column added a parameter name.
            int parametersLength;

            // Key columns with IsPrimaryKeyUnique set are passed over entirely and do not move the
            // index.
            foreach (Column column in _table.PrimaryKeyColumns)
            {
                if (!column.IsPrimaryKeyUnique)
                {
                    // Only a key column that is no foreign key gets an edit box in the grid, so
                    // only it has an entry in e.NewValues. A foreign key column is shown
                    // read-only, and its value is read from e.Keys instead.
                    if (!column.IsForeignKey)
                        i = i + 1;

                    // Flags: no validation text, the name goes into isFormValidParameters, no
                    // typed parameters, e.NewValues assignments are added for a key with an edit
                    // box, no control values.
                    parametersLength = isFormValidParameters.Length;
                    AppendAddNewRecordRequiredValidation(validation, isFormValidParameters, fieldValueVariablesWithStringDataType, fieldValueAssignments, controlValues, column, false, true, false, !column.IsForeignKey, false, i);
                    AppendAddNewRecordDataTypeValidation(dataTypeValidation, isFormValidParameters, fieldValueVariablesWithStringDataType, fieldValueAssignments, controlValues, column, false, true, false, !column.IsForeignKey, false, i);

                    // A foreign key column was passed with assignments turned off. So when either
                    // method added its name to the IsFormValid list, the matching variable is
                    // declared here from e.Keys, and the argument passed to IsFormValid has a
                    // variable behind it.
                    if (column.IsForeignKey && isFormValidParameters.Length != parametersLength)
                        fieldValueAssignments.AppendLine("            string " + column.NameCamelStyle + "Value = Convert.ToString(e.Keys[\"" + column.Name + "\"]);");
                }
            }

            // The non-key columns' entries follow the key columns' edit boxes, so the index goes
            // on from them. It counts every non-key column, including ones the methods skip,
            // except bit columns, which are toggled by an image button and have no entry in
            // e.NewValues. Example: Id (key), Name, Active (bit), UnitPrice, Created gives Name 0,
            // UnitPrice 1, Created 2.
            foreach (Column column in _table.Columns)
            {
                // A bit column still reaches both methods, carrying the index of the column before
                // it. The data-type method adds entries only for numeric and date types.
                if (!column.IsPrimaryKey)
                {
                    if (column.SQLDataType != SQLType.bit)
                        i = i + 1;

                    AppendAddNewRecordRequiredValidation(validation, isFormValidParameters, fieldValueVariablesWithStringDataType, fieldValueAssignments, controlValues, column, false, true, false, true, false, i);
                    AppendAddNewRecordDataTypeValidation(dataTypeValidation, isFormValidParameters, fieldValueVariablesWithStringDataType, fieldValueAssignments, controlValues, column, false, true, false, true, false, i);
                }
            }
            
            //-------- Row Update -------
            // The check runs before the update, and cancels it when the values are invalid.
            sb.AppendLine("");
            // Inside the handler, the variable declarations come first because the IsFormValid
            // call passes those variables, in the order the columns were visited. Example: non-key
            // columns name and price give the list "nameValue, priceValue, ", which has its last
            // comma removed by Functions.RemoveLastComma.
            sb.AppendLine("        protected void GridView1_RowUpdating(object sender, GridViewUpdateEventArgs e)");
            sb.AppendLine("        {");
            sb.Append(fieldValueAssignments.ToString());
            sb.AppendLine("");
            sb.AppendLine("            if (!IsFormValid(" + Functions.RemoveLastComma(isFormValidParameters.ToString()) + "))");
            sb.AppendLine("            {");
            // Setting e.Cancel on GridViewUpdateEventArgs stops the GridView from carrying out the
            // update. _validationErrors is referenced by name only and must exist on the generated
            // page.
            sb.AppendLine("                e.Cancel = true;");
            sb.AppendLine("                Functions.ShowModalHtmlError(_validationErrors, this, \"An error occured on item update!\");");
            sb.AppendLine("            }");
            sb.AppendLine("        }");
        }

        /// <summary>
        /// VB twin of AppendGridViewRowUpdatedEvent: the column walk, index and builders are the
        /// same and only the emitted text differs, so the two must be changed together.
        /// </summary>
        private void AppendGridViewRowUpdatedEventVB(StringBuilder sb)
        {
            int i = -1;

            StringBuilder isFormValidParameters = new StringBuilder();
            StringBuilder fieldValueAssignments = new StringBuilder();
            StringBuilder validation = new StringBuilder();
            StringBuilder dataTypeValidation = new StringBuilder();
            StringBuilder fieldValueVariablesWithStringDataType = new StringBuilder();
            StringBuilder controlValues = new StringBuilder();
            int parametersLength;

            foreach (Column column in _table.PrimaryKeyColumns)
            {
                if (!column.IsPrimaryKeyUnique)
                {
                    if (!column.IsForeignKey)
                        i = i + 1;

                    parametersLength = isFormValidParameters.Length;
                    AppendAddNewRecordRequiredValidation(validation, isFormValidParameters, fieldValueVariablesWithStringDataType, fieldValueAssignments, controlValues, column, false, true, false, !column.IsForeignKey, false, i);
                    AppendAddNewRecordDataTypeValidation(dataTypeValidation, isFormValidParameters, fieldValueVariablesWithStringDataType, fieldValueAssignments, controlValues, column, false, true, false, !column.IsForeignKey, false, i);

                    // Same length check as in the C# method, here declaring the variable with Dim
                    // and reading e.Keys by name with parentheses.
                    if (column.IsForeignKey && isFormValidParameters.Length != parametersLength)
                        fieldValueAssignments.AppendLine("            Dim " + column.NameCamelStyle + "Value As String = Convert.ToString(e.Keys(\"" + column.Name + "\"))");
                }
            }

            foreach (Column column in _table.Columns)
            {
                if (!column.IsPrimaryKey)
                {
                    if (column.SQLDataType != SQLType.bit)
                        i = i + 1;

                    AppendAddNewRecordRequiredValidation(validation, isFormValidParameters, fieldValueVariablesWithStringDataType, fieldValueAssignments, controlValues, column, false, true, false, true, false, i);
                    AppendAddNewRecordDataTypeValidation(dataTypeValidation, isFormValidParameters, fieldValueVariablesWithStringDataType, fieldValueAssignments, controlValues, column, false, true, false, true, false, i);
                }
            }
            
            
            //-------- Row Update -------
            sb.AppendLine("");
            // The Handles clause wires this handler to GridView1's RowUpdating event in code.
            sb.AppendLine("        Protected Sub GridView1_RowUpdating(sender As Object, e As GridViewUpdateEventArgs) Handles GridView1.RowUpdating");
            sb.Append(fieldValueAssignments.ToString());
            sb.AppendLine("");
            sb.AppendLine("            If Not IsFormValid(" + Functions.RemoveLastComma(isFormValidParameters.ToString()) + ") Then");
            sb.AppendLine("                e.Cancel = True");
            sb.AppendLine("                Functions.ShowModalHtmlError(_validationErrors, Me, \"An error occured on item update!\")");
            sb.AppendLine("            End If");
            sb.AppendLine("        End Sub");
        }
    }
}
