/*
 * Generates the markup and code-behind text for a GridView page's inline add row, search row,
 * bit-column toggles, sorting, row deletion and search buttons, each time by appending to a
 * StringBuilder the caller supplies. On the markup side, AppendAddButtonsAndTablePanel wraps
 * AppendSearchOrInlineAddControls. That method walks key columns and then non-key columns, calling
 * AppendSearchControlsHeader and AppendSearchOrInlineWebControls for each one to fill a header row
 * and a control row side by side. Event handlers come as separate C# and VB methods, except
 * AppendSearchSortDirection and AppendSearchSearchSortImageToSpacer, which branch on _language.
 * All of them read shared fields such as _table, _gridViewType and _language. The handler text
 * refers to control IDs that the markup methods emit (IBtnCancelSearch, ImgSort plus the column
 * name, Ddl/Txt plus the column name, IBtnAddNewRecord), so an ID must be changed in both places
 * together.
 */
using System;
using System.Linq;
using System.Text;
using CodeGenAPI45.Enum;

namespace CodeGenAPI45
{
    /// <summary>
    /// Code generator for ASP.NET GridView
    /// </summary>
    public partial class GridView
    {
        /// <summary>
        /// Writes the VB handlers for the add panel. Key columns come first, then the other
        /// columns, the same order in which the inline add row shows its controls. Each column adds
        /// to parameters, whose trailing comma is removed before it becomes the
        /// IsFormValid argument list.
        /// </summary>
        private void AppendAddNewRecordButtonEventsVB(StringBuilder sb)
        {
            StringBuilder parameters = new StringBuilder();

            // Receives the per-column text from AppendAddNewRecordConvertTo. It is spliced into
            // the Try block after the object is created and before Insert, so that code runs only
            // once IsFormValid has passed.
            StringBuilder saveRecord = new StringBuilder();
            // These buffers are handed to both validation helpers for every column, so each helper
            // keeps adding to the same shared text across the whole key loop and non-key loop.
            StringBuilder requiredValidation = new StringBuilder();
            StringBuilder dataTypeValidation = new StringBuilder();
            StringBuilder fieldValueVariables = new StringBuilder();
            StringBuilder fieldValueAssignments = new StringBuilder();
            StringBuilder fieldValueVariablesWithStringDataType = new StringBuilder();

            // get non identity column for insert parameters
            foreach (Column column in _table.PrimaryKeyColumns)
            {
                // Keys flagged IsPrimaryKeyUnique get no save code and no validation. In Inline
                // mode, AppendSearchOrInlineWebControls also shows only a blank cell for them, so
                // no input exists to read.
                if (!column.IsPrimaryKeyUnique)
                {
                    AppendAddNewRecordConvertTo(saveRecord, column);
                    // The flag arguments and the -1 are identical in all four helper calls of this
                    // method, so key and non-key columns produce the same kind of validation text.
                    AppendAddNewRecordRequiredValidation(requiredValidation, fieldValueVariables, fieldValueVariablesWithStringDataType, fieldValueAssignments, 
                        parameters, column, false, false, false, false, true, -1);
                    AppendAddNewRecordDataTypeValidation(dataTypeValidation, fieldValueVariables, fieldValueVariablesWithStringDataType, fieldValueAssignments, 
                        parameters, column, false, false, false, false, true, -1);
                }
            }
            // The IsPrimaryKey filter keeps key columns, already handled above, from being
            // processed a second time, which would duplicate their save code and IsFormValid
            // arguments.
            foreach (Column column in _table.Columns)
            {
                if (!column.IsPrimaryKey)
                {
                    AppendAddNewRecordConvertTo(saveRecord, column);
                    AppendAddNewRecordRequiredValidation(requiredValidation, fieldValueVariables, fieldValueVariablesWithStringDataType, fieldValueAssignments, 
                        parameters, column, false, false, false, false, true, -1);
                    AppendAddNewRecordDataTypeValidation(dataTypeValidation, fieldValueVariables, fieldValueVariablesWithStringDataType, fieldValueAssignments, 
                        parameters, column, false, false, false, false, true, -1);
                }
            }

            sb.AppendLine("");
            // IBtnAdd and LbtnAdd are the image button and link button that
            // AppendAddButtonsAndTablePanel emits. Both only reveal the add panel.
            sb.AppendLine("        Protected Sub IBtnAdd_Click(sender As Object, e As ImageClickEventArgs)");
            sb.AppendLine("            ShowAddPanel()");
            sb.AppendLine("        End Sub");

            sb.AppendLine("");
            sb.AppendLine("        Protected Sub LbtnAdd_Click(sender As Object, e As EventArgs)");
            sb.AppendLine("            ShowAddPanel()");
            sb.AppendLine("        End Sub");

            sb.AppendLine("");
            sb.AppendLine("        Protected Sub IBtnAddNewRecord_Click(sender As Object, e As ImageClickEventArgs)");
            // The collected argument text loses its trailing comma here. For example, text ending
            // in "a, b," becomes "a, b" inside the generated IsFormValid call.
            sb.AppendLine("            If IsFormValid(" + Functions.RemoveLastComma(parameters.ToString()) + ") Then");
            // This flag decides below whether the panel closes. If Insert throws, the flag is set,
            // the panel stays open, and the typed values remain for correction.
            sb.AppendLine("                Dim isErrorOccured As Boolean = False");
            sb.AppendLine("");
            sb.AppendLine("                Try");
            sb.AppendLine("                    Dim " + _table.VariableObjName + " As New  " + _table.Name + "()");
            sb.AppendLine("");
            sb.Append(saveRecord.ToString());
            sb.AppendLine("                    ' save record");
            sb.AppendLine("                    " + _table.VariableObjName + ".Insert()");
            sb.AppendLine("");
            // Because this call sits after Insert inside the Try, the controls are cleared only
            // when the save succeeded.
            sb.AppendLine("                    ClearControlValues()");
            sb.AppendLine("                Catch ex As Exception");
            sb.AppendLine("                    Functions.ShowModalError(ex, Me, \"An error occured on item addition!\")");
            sb.AppendLine("                    isErrorOccured = True");
            sb.AppendLine("                End Try");
            sb.AppendLine("");
            sb.AppendLine("                If Not isErrorOccured Then");
            sb.AppendLine("                    HideAddPanel()");
            sb.AppendLine("                End If");
            sb.AppendLine("            Else");
            // The generated page is expected to fill _validationErrors while IsFormValid runs, and
            // that text is shown as HTML in the modal.
            sb.AppendLine("                Functions.ShowModalHtmlError(_validationErrors, Me, \"Validation error occured\")");
            sb.AppendLine("            End If");
            sb.AppendLine("        End Sub");
            sb.AppendLine("");
            // Cancel clears the controls before hiding the panel, so the next ShowAddPanel starts
            // with an empty row.
            sb.AppendLine("        Protected Sub IBtnCancelAdd_Click(sender As Object, e As ImageClickEventArgs)");
            sb.AppendLine("            ClearControlValues()");
            sb.AppendLine("            HideAddPanel()");
            sb.AppendLine("        End Sub");
        }

        /// <summary>
        /// Emits one C# click handler per bit column, named IBtn plus the column name plus _Click.
        /// The handler finds the row's record from the button's AlternateText, flips the bit based
        /// on the current image, and calls Update.
        /// </summary>
        private void AppendCheckImageButtonClickEvent(StringBuilder sb)
        {
            // Tables without bit fields produce nothing. Otherwise only columns whose SQLDataType
            // is bit get a handler.
            if (_table.IsContainsBitFields)
            {
                int counter;
                foreach (Column column in _table.Columns)
                {
                    if (column.SQLDataType == SQLType.bit)
                    {
                        sb.AppendLine("");
                        sb.AppendLine("        protected void IBtn" + column.Name + "_Click(object sender, System.Web.UI.ImageClickEventArgs e)");
                        sb.AppendLine("        {");
                        sb.AppendLine("            // toggle checked and unchecked image, then save");
                        sb.AppendLine("            ImageButton ibtn = sender as ImageButton;");

                        // For composite keys, the generated code expects AlternateText to hold the
                        // key values joined by '|' in PrimaryKeyColumns order, and counter indexes
                        // into them. For example, with two keys (an Int32 and a string) and
                        // AlternateText "5|abc", values[0] goes through Convert.ToInt32 and
                        // values[1] is used as is.
                        if (_table.PrimaryKeyCount > 1)
                        {
                            counter = 0;
                            sb.AppendLine("            string[] values = ibtn.AlternateText.Split(\"|\".ToCharArray());");
                            foreach (Column pkColumn in _table.PrimaryKeyColumns)
                            {
                                // String keys are taken raw and Guid keys are parsed with new
                                // Guid, since Convert has no ToGuid. Every other key is built as
                                // Convert.To plus SystemTypeNative, so that value must name a real
                                // Convert method, such as Int32 giving Convert.ToInt32.
                                if (pkColumn.SystemTypeNative.ToLower() == "string")
                                    sb.AppendLine("            " + pkColumn.SystemType + " " + pkColumn.NameCamelStyle + " = values[" + counter.ToString() + "];");
                                else if (pkColumn.SystemTypeNative.ToLower() == "guid")
                                    sb.AppendLine("            " + pkColumn.SystemType + " " + pkColumn.NameCamelStyle + " = new Guid(values[" + counter.ToString() + "]);");
                                else
                                    sb.AppendLine("            " + pkColumn.SystemType + " " + pkColumn.NameCamelStyle + " = Convert.To" + pkColumn.SystemTypeNative + "(values[" + counter.ToString() + "]);");

                                counter++;
                            }
                            // The locals declared above are named with NameCamelStyle, so the key
                            // list returned by GetCommaDelimitedPrimaryKeys has to use those same
                            // names for the generated code to compile.
                            sb.AppendLine("            " + _table.Name + " " + _table.VariableObjName + " = " + _table.Name + ".SelectByPrimaryKey(" + Functions.GetCommaDelimitedPrimaryKeys(_table, _language) + ");");
                        }
                        else if (_table.FirstPrimaryKeySystemTypeNative.ToLower() == "guid")
                            sb.AppendLine("            " + _table.Name + " " + _table.VariableObjName +
                                " = " + _table.Name + ".SelectByPrimaryKey(new Guid(ibtn.AlternateText));");
                        else
                            sb.AppendLine("            " + _table.Name + " " + _table.VariableObjName +
                                " = " + _table.Name + ".SelectByPrimaryKey(Convert.To" + _table.FirstPrimaryKeySystemTypeNative + "(ibtn.AlternateText));");
                        // For single-key tables, the whole AlternateText is the key, parsed in the
                        // same way as in the composite case.
                        sb.AppendLine("");
                        // If no record matches the key, the generated handler does nothing at all,
                        // and the image is left unchanged.
                        sb.AppendLine("            if (" + _table.VariableObjName + " != null)");
                        sb.AppendLine("            {");
                        // The current bit state is read from the image URL, not from the database.
                        // An image containing CheckBoxTrue.png is treated as true and flipped to
                        // false; anything else is flipped to true.
                        sb.AppendLine("                if (ibtn.ImageUrl.Contains(\"CheckBoxTrue.png\"))");
                        sb.AppendLine("                {");
                        sb.AppendLine("                    ibtn.ImageUrl = \"~/Images/CheckBoxFalse.png\";");
                        sb.AppendLine("                    " + _table.VariableObjName + "." + column.Name + " = false;");
                        sb.AppendLine("                }");
                        sb.AppendLine("                else");
                        sb.AppendLine("                {");
                        sb.AppendLine("                    ibtn.ImageUrl = \"~/Images/CheckBoxTrue.png\";");
                        sb.AppendLine("                    " + _table.VariableObjName + "." + column.Name + " = true;");
                        sb.AppendLine("                }");
                        sb.AppendLine("");
                        sb.AppendLine("                " + _table.VariableObjName + ".Update();");
                        sb.AppendLine("            }");
                        sb.AppendLine("        }");
                    }
                }
            }
        }

        /// <summary>
        /// VB version of AppendCheckImageButtonClickEvent. It follows the same key rules:
        /// '|'-separated composite keys in PrimaryKeyColumns order, raw strings, New Guid for Guid
        /// keys, and Convert.To plus SystemTypeNative for everything else.
        /// </summary>
        private void AppendCheckImageButtonClickEventVB(StringBuilder sb)
        {
            if (_table.IsContainsBitFields)
            {
                int counter;
                foreach (Column column in _table.Columns)
                {
                    if (column.SQLDataType == SQLType.bit)
                    {
                        sb.AppendLine("");
                        sb.AppendLine("        Protected Sub IBtn" + column.Name + "_Click(sender As Object, e As ImageClickEventArgs)");
                        sb.AppendLine("            ' toggle checked and unchecked image, then save");
                        sb.AppendLine("            Dim ibtn As ImageButton = TryCast(sender, ImageButton)");
                        // In the generated VB, the composite branch splits AlternateText exactly
                        // as the C# version does, so both languages need the same AlternateText
                        // format in the grid.
                        if (_table.PrimaryKeyCount > 1)
                        {
                            counter = 0;
                            sb.AppendLine("            Dim values As String() = ibtn.AlternateText.Split(\"|\".ToCharArray())");
                            foreach (Column pkColumn in _table.PrimaryKeyColumns)
                            {
                                if (pkColumn.SystemTypeNative.ToLower() == "string")
                                    sb.AppendLine("            Dim " + pkColumn.NameCamelStyle + " As " + pkColumn.SystemType + " = values(" + counter.ToString() + ")");
                                else if (pkColumn.SystemTypeNative.ToLower() == "guid")
                                    sb.AppendLine("            Dim " + pkColumn.NameCamelStyle + " As " + pkColumn.SystemType + " = New Guid(values(" + counter.ToString() + "))");
                                else
                                    sb.AppendLine("            Dim " + pkColumn.NameCamelStyle + " As " + pkColumn.SystemType + " = Convert.To" + pkColumn.SystemTypeNative + "(values(" + counter.ToString() + "))");
                                counter++;
                            }
                            // The key list comes from GetCommaDelimitedPrimaryKeys for _language,
                            // and it must refer to the NameCamelStyle locals declared just above.
                            sb.AppendLine("            Dim " + _table.VariableObjName + " As " + _table.Name + " = " + _table.Name + ".SelectByPrimaryKey(" + Functions.GetCommaDelimitedPrimaryKeys(_table, _language) + ")");
                        }
                        else if (_table.FirstPrimaryKeySystemTypeNative.ToLower() == "guid")
                            sb.AppendLine("            Dim " + _table.VariableObjName +
                                " As " + _table.Name + " = " + _table.Name + ".SelectByPrimaryKey(New Guid(ibtn.AlternateText))");
                        else
                            sb.AppendLine("            Dim " + _table.VariableObjName +
                                " As " + _table.Name + " = " + _table.Name + ".SelectByPrimaryKey(Convert.To" + _table.FirstPrimaryKeySystemTypeNative + "(ibtn.AlternateText))");
                        sb.AppendLine("");
                        // As in C#, a missing record leaves both the image and the data untouched.
                        sb.AppendLine("            If " + _table.VariableObjName + " IsNot Nothing Then");
                        sb.AppendLine("                If ibtn.ImageUrl.Contains(\"CheckBoxTrue.png\") Then");
                        sb.AppendLine("                    ibtn.ImageUrl = \"~/Images/CheckBoxFalse.png\"");
                        sb.AppendLine("                    " + _table.VariableObjName + "." + column.Name + " = False");
                        sb.AppendLine("                Else");
                        sb.AppendLine("                    ibtn.ImageUrl = \"~/Images/CheckBoxTrue.png\"");
                        sb.AppendLine("                    " + _table.VariableObjName + "." + column.Name + " = True");
                        sb.AppendLine("                End If");
                        sb.AppendLine("");
                        sb.AppendLine("                " + _table.VariableObjName + ".Update()");
                        sb.AppendLine("            End If");
                        sb.AppendLine("        End Sub");
                    }
                }
            }
        }

        /// <summary>
        /// Emits the add image button, the add link button, and a panel with Visible="false", so
        /// the add row is hidden until the generated ShowAddPanel runs. The OnClick names must
        /// match the handlers that the add-button event methods write.
        /// </summary>
        private void AppendAddButtonsAndTablePanel(StringBuilder sb)
        {
            sb.AppendLine("	        <asp:ImageButton ID=\"IBtnAdd\" ImageUrl=\"~/Images/Add.gif\" AlternateText=\"Add New Products\" OnClick=\"IBtnAdd_Click\" CausesValidation=\"false\" runat=\"server\"  />");
            sb.AppendLine("	        <asp:LinkButton ID=\"LbtnAdd\" Text=\"Add New Products\" OnClick=\"LbtnAdd_Click\" CausesValidation=\"false\" runat=\"server\"  />");
            sb.AppendLine("	        <br /><br />");
            sb.AppendLine("	        <asp:Panel ID=\"PnlAddNewRecord\" Visible=\"false\" runat=\"server\">");

            // The panel's table comes from AppendSearchOrInlineAddControls, so the markup here
            // depends on _gridViewType.
            AppendSearchOrInlineAddControls(sb);

            sb.AppendLine("	        </asp:Panel>");
        }

        /// <summary>
        /// Builds a two-row HTML table: one row of column headers and one row of input controls.
        /// Header cells and control cells go into separate buffers but are appended in the same
        /// column order (key columns first, then non-key columns), so each header sits above its
        /// control.
        /// </summary>
        private void AppendSearchOrInlineAddControls(StringBuilder sb)
        {
            StringBuilder sbThWithSortImage = new StringBuilder();
            StringBuilder sbWebControls = new StringBuilder();

            // The returned style text is placed directly in front of "font-weight:bold;" in the
            // style attribute, so it needs to end with a semicolon to stay valid CSS.
            string headerColor = Functions.GetGridViewHeaderColorByTheme(_gridViewStyle);

            foreach (Column column in _table.PrimaryKeyColumns)
            {
                // Search mode gets sortable header links, Inline mode gets plain header cells, and
                // any other type gets no header cell. The control cell is still added for every
                // type, though.
                if (_gridViewType == GridViewType.Search)
                    AppendSearchControlsHeader(sbThWithSortImage, column);
                else if (_gridViewType == GridViewType.Inline)
                    sbThWithSortImage.AppendLine("	        	    <th>" + column.NameWithSpaces + "</th>");

                AppendSearchOrInlineWebControls(sbWebControls, column);
            }
            // The IsPrimaryKey filter avoids emitting a second header and control for key columns
            // the first loop already handled.
            foreach (Column column in _table.Columns)
            {
                if (!column.IsPrimaryKey)
                {
                    if (_gridViewType == GridViewType.Search)
                        AppendSearchControlsHeader(sbThWithSortImage, column);
                    else if (_gridViewType == GridViewType.Inline)
                        sbThWithSortImage.AppendLine("	        	    <th>" + column.NameWithSpaces + "</th>");

                    AppendSearchOrInlineWebControls(sbWebControls, column);
                }
            }

            // After the loop, only the last occurrence of the 100px centred cell opening loses its
            // width, so the last column can stretch. For example, with three columns, cells one
            // and two stay at 100px and cell three becomes width-free. Every branch of
            // AppendSearchOrInlineWebControls writes this exact opening, so the step needs at
            // least one column for LastIndexOf to find it.
            string strReplace, strNew;

            strReplace = "<td style=\"width:100px; text-align: center;\">";
            int index = sbWebControls.ToString().LastIndexOf(strReplace);
            strNew = "<td style=\"text-align: center;\">";
            sbWebControls.Replace(strReplace, strNew, index, strReplace.Length);

            // The table width is _fixedGridWidth in pixels; a value of 800, for example, yields
            // "width: 800px".
            sb.AppendLine("	        <table class=\"gridviewGridLines\" cellspacing=\"0\" cellpadding=\"8\" rules=\"all\" border=\"1\" id=\"MainContent_GridView1\" style=\"color:Black; width: " + _fixedGridWidth + "px;border-collapse:collapse;\">");
            sb.AppendLine("	            <tr style=\"" + headerColor + "font-weight:bold;\">");
            // The two blank header cells line up with the two trailing cells of the control row:
            // the 60px button cell and the empty 30px cell.
            if (_gridViewType == GridViewType.Search)
            {
                sb.Append(sbThWithSortImage.ToString());
                sb.AppendLine("	        	    <th scope=\"col\">&nbsp;</th>");
                sb.AppendLine("	        	    <th scope=\"col\">&nbsp;</th>");
            }
            else if (_gridViewType == GridViewType.Inline)
            {
                sb.Append(sbThWithSortImage.ToString());
                sb.AppendLine("	        	    <th>&nbsp;</th>");
                sb.AppendLine("	        	    <th>&nbsp;</th>");
            }
            sb.AppendLine("	            </tr>");
            sb.AppendLine("	            <tr>");
            sb.Append(sbWebControls.ToString());
            // The button cell holds search and cancel-search buttons in Search mode. Any other
            // type falls into the else branch and gets the add and cancel-add buttons.
            sb.AppendLine("	                <td style=\"width:60px; text-align: center;\">");
            if (_gridViewType == GridViewType.Search)
            {
                sb.AppendLine("	                    <asp:ImageButton ID=\"IBtnSearch\" runat=\"server\" ToolTip=\"Click to search\" ImageUrl=\"~/Images/Search.png\" Width=\"16\" Height=\"16\" BorderStyle=\"None\" BackColor=\"Transparent\" OnClick=\"IBtnSearch_Click\" />");
                // IBtnCancelSearch starts hidden. The generated sorting, deleting and search
                // handlers use its Visible value to tell whether a search is currently applied.
                sb.AppendLine("	                    <asp:ImageButton ID=\"IBtnCancelSearch\" Visible=\"false\" runat=\"server\" ToolTip=\"Cancel search\" ImageUrl=\"~/Images/Cancel.png\" Width=\"16\" Height=\"16\" BorderStyle=\"None\" BackColor=\"Transparent\" OnClick=\"IBtnCancelSearch_Click\" CausesValidation=\"false\" />");
            }
            else
            {
                // Only the cancel buttons set CausesValidation to false, so cancelling skips page
                // validators while adding still runs them.
                sb.AppendLine("	                    <asp:ImageButton ID=\"IBtnAddNewRecord\" runat=\"server\" ToolTip=\"Click to Add New Record\" ImageUrl=\"~/Images/Add.gif\" Width=\"16\" Height=\"16\" BorderStyle=\"None\" BackColor=\"Transparent\" OnClick=\"IBtnAddNewRecord_Click\" />");
                sb.AppendLine("	                    <asp:ImageButton ID=\"IBtnCancelAdd\" runat=\"server\" ToolTip=\"Cancel\" ImageUrl=\"~/Images/Cancel.png\" Width=\"16\" Height=\"16\" BorderStyle=\"None\" BackColor=\"Transparent\" OnClick=\"IBtnCancelAdd_Click\" CausesValidation=\"false\" />");
            }
            sb.AppendLine("	                </td>");
            sb.AppendLine("	                <td style=\"width:30px;\"></td>");
            sb.AppendLine("	            </tr>");
            sb.AppendLine("	        </table>");
        }

        /// <summary>
        /// Emits a header cell whose link posts back "Sort$" plus the column name to GridView1,
        /// together with an ImgSort image that starts as a spacer. AppendSearchSortDirection and
        /// AppendSearchSearchSortImageToSpacer emit code that matches this same argument string and
        /// image ID.
        /// </summary>
        private void AppendSearchControlsHeader(StringBuilder thWithSortImage, Column column)
        {
            thWithSortImage.AppendLine("	        	    <th scope=\"col\">");
            thWithSortImage.AppendLine("	                    <a href=\"javascript:__doPostBack('<%=GridView1.UniqueID %>','Sort$" + column.Name + "');\" style=\"color:White;\">" + column.NameWithSpaces + "</a>");
            thWithSortImage.AppendLine("	                    <asp:Image ID=\"ImgSort" + column.Name + "\" ImageUrl=\"~/Images/Spacer.gif\" AlternateText=\"\" runat=\"server\" />");
            thWithSortImage.AppendLine("	        	    </th>");
        }

        private void AppendSearchOrInlineWebControls(StringBuilder webControls, Column column)
        {
            // In Search mode, binary and spatial columns get only a blank cell; Inline mode gets
            // an input for every column. Any other grid type falls to the blank cell at the end.
            if ((!column.IsBinaryOrSpatialDataType && _gridViewType == GridViewType.Search) || _gridViewType == GridViewType.Inline)
            {
                // foreign key, a single dropdownlist will be generated for foreign key
                // however, the foreign table will be filtered to find out
                // if that table is avalaible in selection, else a textbox will be generated
                if (column.IsForeignKey)
                {
                    Table t = Functions.GetForeignTable(_table, column, _selectedTables);
                    if (t != null)
                    {
                        // SelectMethod names Get plus the foreign table name plus
                        // DropDownListData, so the code-behind must provide that method.
                        // AppendDataBoundItems keeps the empty "Select One" item ahead of the
                        // bound rows.
                        webControls.AppendLine("	        	    <td style=\"width:100px; text-align: center;\"><asp:DropDownList ID=\"Ddl" + column.Name + "\" SkinID=\"DropDownInline\" SelectMethod=\"" + "Get" + t.Name + "DropDownListData\" DataValueField=\"" + t.FirstPrimaryKeyName + "\" DataTextField=\"" + t.DataTextField + "\" AppendDataBoundItems=\"true\" runat=\"server\"><asp:ListItem Value=\"\">Select One</asp:ListItem></asp:DropDownList></td>");
                    }
                    else
                    {
                        webControls.AppendLine("	        	    <td style=\"width:100px; text-align: center;\"><asp:TextBox ID=\"Txt" + column.Name + "\" SkinID=\"TextBoxInline\" runat=\"server\" /></td>");
                    }
                }
                else if (column.SQLDataType == SQLType.bit)
                {
                    // Search uses a three-state dropdown so a bit column can be left unfiltered
                    // through the empty value. The cancel-search code resets it to that empty
                    // value.
                    if (_gridViewType == GridViewType.Search)
                    {
                        webControls.AppendLine("	                <td style=\"width:100px; text-align: center;\">");
                        webControls.AppendLine("	                    <asp:DropDownList ID=\"Ddl" + column.Name + "\" SkinID=\"DropDownInline\" runat=\"server\">");
                        webControls.AppendLine("	                        <asp:ListItem Value=\"\">Select One</asp:ListItem>");
                        webControls.AppendLine("	                        <asp:ListItem Value=\"true\">True</asp:ListItem>");
                        webControls.AppendLine("	                        <asp:ListItem Value=\"false\">False</asp:ListItem>");
                        webControls.AppendLine("	                    </asp:DropDownList>");
                        webControls.AppendLine("	                </td>");
                    }
                    else
                    {
                        // Inline mode writes the column's own WebControl markup unchanged inside
                        // the cell.
                        webControls.AppendLine("	                <td style=\"width:100px; text-align: center;\">" + column.WebControl + "</td>");
                    }
                }
                else
                {
                    if (_gridViewType == GridViewType.Search)
                        webControls.AppendLine("	        	    <td style=\"width:100px; text-align: center;\"><asp:TextBox ID=\"Txt" + column.Name + "\" SkinID=\"TextBoxInline\" runat=\"server\" /></td>");
                    else
                    {
                        // Columns flagged IsPrimaryKeyUnique, IsIdentity, IsComputed,
                        // IsUniqueIdWithNewId or IsDateWithGetDate get no textbox in the add row,
                        // only a blank cell.
                        if (column.IsPrimaryKeyUnique || column.IsIdentity || column.IsComputed || column.IsUniqueIdWithNewId || column.IsDateWithGetDate)
                            webControls.AppendLine("	        	    <td style=\"width:100px; text-align: center;\">&nbsp;</td>");
                        else
                            webControls.AppendLine("	        	    <td style=\"width:100px; text-align: center;\"><asp:TextBox ID=\"Txt" + column.Name + "\" SkinID=\"TextBoxInline\" runat=\"server\" /></td>");
                    }
                }
            }
            else
            {
                // The blank cell keeps the control row's cell count equal to the header row's, so
                // the columns stay aligned.
                webControls.AppendLine("	        	    <td style=\"width:100px; text-align: center;\">&nbsp;</td>");
            }
        }

        /// <summary>
        /// Each call writes one branch of an if / else-if chain over sort arguments. The caller
        /// keeps useIf and isFirstColumn between calls; after the first branch, both are switched
        /// so later branches read "else if" (or "Else If" in VB). For example, columns A and B
        /// produce "if (parameter == "Sort$A")" followed by "else if (parameter == "Sort$B")".
        /// </summary>
        private void AppendSearchSortDirection(StringBuilder sb, ref bool isFirstColumn, ref string useIf, Column column)
        {
            if (_language == Language.CSharp)
            {
                sb.AppendLine("                " + useIf + " (parameter == \"Sort$" + column.Name + "\")");
                sb.AppendLine("                {");
                // The generated code reads the sort direction from the arrow image. An up arrow
                // flips to down and sets LitSortDirection to "desc"; otherwise the arrow becomes
                // up and LitSortDirection is not touched.
                sb.AppendLine("                    if (ImgSort" + column.Name + ".ImageUrl.Contains(\"ArrowUp.png\"))");
                sb.AppendLine("                    {");
                sb.AppendLine("                        ImgSort" + column.Name + ".ImageUrl = \"~/Images/ArrowDown.png\";");
                sb.AppendLine("                        LitSortDirection.Text = \"desc\";");
                sb.AppendLine("                    }");
                sb.AppendLine("                    else");
                sb.AppendLine("                    {");
                sb.AppendLine("                        ImgSort" + column.Name + ".ImageUrl = \"~/Images/ArrowUp.png\";");
                sb.AppendLine("                    }");
                sb.AppendLine("                }");
                if (isFirstColumn)
                {
                    useIf = "else if";
                    isFirstColumn = false;
                }
            }
            else
            {
                // The VB branch compares with "=" and sets the same image and literal values as
                // the C# branch above.
                sb.AppendLine("                " + useIf + " parameter = \"Sort$" + column.Name + "\" Then");
                sb.AppendLine("                    If (ImgSort" + column.Name + ".ImageUrl.Contains(\"ArrowUp.png\"))");
                sb.AppendLine("                        ImgSort" + column.Name + ".ImageUrl = \"~/Images/ArrowDown.png\"");
                sb.AppendLine("                        LitSortDirection.Text = \"desc\"");
                sb.AppendLine("                    Else");
                sb.AppendLine("                        ImgSort" + column.Name + ".ImageUrl = \"~/Images/ArrowUp.png\"");
                sb.AppendLine("                    End If");
                if (isFirstColumn)
                {
                    useIf = "Else If";
                    isFirstColumn = false;
                }
            }
        }

        /// <summary>
        /// Emits a check that resets this column's sort image to the spacer whenever the posted
        /// argument names a different column. Called once per column, it leaves an arrow only on
        /// the column being sorted.
        /// </summary>
        private void AppendSearchSearchSortImageToSpacer(StringBuilder sb, Column column)
        {
            if (_language == Language.CSharp)
            {
                sb.AppendLine("                if (parameter != \"Sort$" + column.Name + "\")");
                sb.AppendLine("                    ImgSort" + column.Name + ".ImageUrl = \"~/Images/Spacer.gif\";");
                sb.AppendLine("");
            }
            else
            {
                sb.AppendLine("                If parameter <> \"Sort$" + column.Name + "\" Then");
                sb.AppendLine("                    ImgSort" + column.Name + ".ImageUrl = \"~/Images/Spacer.gif\"");
                sb.AppendLine("                End If");
                sb.AppendLine("");
            }
        }

        /// <summary>
        /// The generated Sorting handler reruns the search while IBtnCancelSearch is visible.
        /// Otherwise it fills the grid from the trimmed text "expression direction": expression
        /// "Name" with direction "desc" gives "Name desc", and "Name" with an empty direction gives
        /// "Name".
        /// </summary>
        private void AppendGridViewSortingEvent(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("        protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)");
            sb.AppendLine("        {");
            sb.AppendLine("            if (IBtnCancelSearch.Visible)");
            sb.AppendLine("                FillGridViewDataSourceUsingSearch();");
            sb.AppendLine("            else");
            sb.AppendLine("                FillGridView((LitSortExpression.Text + \" \" + LitSortDirection.Text).Trim());");
            sb.AppendLine("        }");
        }

        private void AppendGridViewSortingEventVB(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("        Protected Sub GridView1_Sorting(sender As Object, e As GridViewSortEventArgs)");
            sb.AppendLine("            If IBtnCancelSearch.Visible Then");
            sb.AppendLine("                FillGridViewDataSourceUsingSearch()");
            sb.AppendLine("            Else");
            sb.AppendLine("                FillGridView((LitSortExpression.Text + \" \" + LitSortDirection.Text).Trim())");
            sb.AppendLine("            End If");
            sb.AppendLine("        End Sub");
        }

        /// <summary>
        /// The key cells are read by position, so the generated code expects the grid's first cells
        /// to be the key columns in PrimaryKeyColumns order. With two keys, for example, it reads
        /// Cells[0] and Cells[1].
        /// </summary>
        private void AppendGridViewRowDeletingEvent(StringBuilder sb)
        {
            int counter = 0;
            // The Delete argument text comes from GetCommaDelimitedPrimaryKeyTableCellWithConvert
            // and has to refer to the TableCell locals declared in the loop below.
            string pks = Functions.GetCommaDelimitedPrimaryKeyTableCellWithConvert(_table, _language);

            sb.AppendLine("");
            sb.AppendLine("        protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)");
            sb.AppendLine("        {");
            sb.AppendLine("            try");
            sb.AppendLine("            {");
            foreach (Column column in _table.PrimaryKeyColumns)
            {
                sb.AppendLine("                TableCell " + column.NameCamelStyle + " = GridView1.Rows[e.RowIndex].Cells[" + counter.ToString() + "];");
                counter++;
            }
            sb.AppendLine("                " + _table.Name + ".Delete(" + pks + ");");
            sb.AppendLine("");
            // After a delete, the grid reloads either the current search results or the full
            // sorted list, depending on whether a search is active.
            sb.AppendLine("                if (IBtnCancelSearch.Visible)");
            sb.AppendLine("                {");
            sb.AppendLine("                    FillGridViewDataSourceUsingSearch();");
            sb.AppendLine("                }");
            sb.AppendLine("                else");
            sb.AppendLine("                {");
            sb.AppendLine("                    GridView1.DataSource = " + _table.Name + ".SelectAll(LitSortExpression.Text + \" \" + LitSortDirection.Text);");
            sb.AppendLine("                    GridView1.DataBind();");
            sb.AppendLine("                }");
            sb.AppendLine("");
            sb.AppendLine("            }");
            sb.AppendLine("            catch (Exception ex)");
            sb.AppendLine("            {");
            // Setting e.Cancel stops the GridView from finishing its own delete when the generated
            // Delete call throws, and the error is shown in a modal.
            sb.AppendLine("                e.Cancel = true;");
            sb.AppendLine("                Functions.ShowModalError(ex, this);");
            sb.AppendLine("            }");
            sb.AppendLine("        }");
        }

        /// <summary>
        /// VB version of the row-deleting handler. Here the cell locals carry a "TableCell" suffix
        /// after NameCamelStyle.
        /// </summary>
        private void AppendGridViewRowDeletingEventVB(StringBuilder sb)
        {
            int counter = 0;
            string pks = Functions.GetCommaDelimitedPrimaryKeyTableCellWithConvert(_table, _language);

            sb.AppendLine("");
            sb.AppendLine("        Protected Sub GridView1_RowDeleting(sender As Object, e As GridViewDeleteEventArgs)");
            sb.AppendLine("            Try");
            foreach (Column column in _table.PrimaryKeyColumns)
            {
                sb.AppendLine("                Dim " + column.NameCamelStyle + "TableCell As TableCell = GridView1.Rows(e.RowIndex).Cells(" + counter.ToString() + ")");
                counter++;
            }
            sb.AppendLine("                " + _table.Name + ".Delete(" + pks + ")");
            sb.AppendLine("");
            sb.AppendLine("                If IBtnCancelSearch.Visible Then");
            sb.AppendLine("                    FillGridViewDataSourceUsingSearch()");
            sb.AppendLine("                Else");
            sb.AppendLine("                    GridView1.DataSource = " + _table.Name + ".SelectAll(LitSortExpression.Text + \" \" + LitSortDirection.Text)");
            sb.AppendLine("                    GridView1.DataBind()");
            sb.AppendLine("                End If");
            sb.AppendLine("");
            sb.AppendLine("            Catch ex As Exception");
            sb.AppendLine("                e.Cancel = True");
            sb.AppendLine("                Functions.ShowModalError(ex, Me)");
            sb.AppendLine("            End Try");
            sb.AppendLine("        End Sub");
        }

        /// <summary>
        /// The generated IBtnSearch handler validates, runs the search, and reveals the cancel
        /// button. The cancel handler hides that button, clears every search input, resets the sort
        /// literals, reloads the grid, rebuilds the pager from the record count, and resets every
        /// sort image to the spacer.
        /// </summary>
        private void AppendSearchButtonEvents(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("        protected void IBtnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)");
            sb.AppendLine("        {");
            sb.AppendLine("           if (IsSearchFieldsValid())");
            sb.AppendLine("           {");
            sb.AppendLine("               FillGridViewDataSourceUsingSearch(true);");
            sb.AppendLine("");
            sb.AppendLine("               if (!IBtnCancelSearch.Visible)");
            sb.AppendLine("                   IBtnCancelSearch.Visible = true;");
            sb.AppendLine("           }");
            sb.AppendLine("           else");
            sb.AppendLine("           {");
            sb.AppendLine("               Functions.ShowModalHtmlError(_validationErrors, this, \"Validation error occured\");");
            sb.AppendLine("           }");
            sb.AppendLine("        }");
            sb.AppendLine("");
            sb.AppendLine("        protected void IBtnCancelSearch_Click(object sender, ImageClickEventArgs e)");
            sb.AppendLine("        {");
            sb.AppendLine("           IBtnCancelSearch.Visible = false;");
            sb.AppendLine("");
            sb.AppendLine("           // clear control values");

            foreach (Column column in _table.PrimaryKeyColumns)
            {
                // Binary and spatial columns are skipped because AppendSearchOrInlineWebControls
                // gives them no input in Search mode, so there is no control to clear.
                if (!column.IsBinaryOrSpatialDataType)
                    sb.AppendLine("           " + column.WebControlFieldAssignmentReverseClearValues);
            }
            foreach (Column column in _table.Columns)
            {
                if (!column.IsPrimaryKey && !column.IsBinaryOrSpatialDataType)
                {
                    // Non-key bit columns use the three-state dropdown in Search mode, so clearing
                    // them means setting SelectedValue to empty, which selects "Select One".
                    if (column.SQLDataType == SQLType.bit)
                        sb.AppendLine("           Ddl" + column.Name + ".SelectedValue = String.Empty;");
                    else
                        sb.AppendLine("           " + column.WebControlFieldAssignmentReverseClearValues);
                }
            }

            sb.AppendLine("");
            sb.AppendLine("           // clear sorting and paging");
            sb.AppendLine("           LitSortExpression.Text = String.Empty;");
            sb.AppendLine("           LitSortDirection.Text = String.Empty;");
            sb.AppendLine("");
            sb.AppendLine("           FillGridView(String.Empty);");
            sb.AppendLine("");
            sb.AppendLine("           // reset paging");
            // This is ceiling division using integers. For example, 45 records with PageSize 10
            // gives (45 - 1) / 10 + 1 = 5. With zero records, -1 / 10 truncates to 0, so the pager
            // still gets 1 page.
            sb.AppendLine("           int pageCount = (" + _table.Name + ".GetRecordCount() - 1) / GridView1.PageSize + 1;");
            sb.AppendLine("           BuildPager(pageCount);");
            sb.AppendLine("");
            sb.AppendLine("           // clear sort images");

            // Every column is reset here, binary ones included, because AppendSearchControlsHeader
            // emits an ImgSort image for every column in Search mode.
            foreach (Column column in _table.PrimaryKeyColumns)
            {
                sb.AppendLine("           ImgSort" + column.Name + ".ImageUrl = \"~/Images/Spacer.gif\";");
            }
            foreach (Column column in _table.Columns)
            {
                if (!column.IsPrimaryKey)
                {
                    sb.AppendLine("           ImgSort" + column.Name + ".ImageUrl = \"~/Images/Spacer.gif\";");
                }
            }
            sb.AppendLine("        }");
        }

        /// <summary>
        /// VB version of AppendSearchButtonEvents. It clears the same controls and images in the
        /// same order.
        /// </summary>
        private void AppendSearchButtonEventsVB(StringBuilder sb)
        {
            sb.AppendLine("");
            sb.AppendLine("        Protected Sub IBtnSearch_Click(sender As Object, e As System.Web.UI.ImageClickEventArgs)");
            sb.AppendLine("           If IsSearchFieldsValid() Then");
            sb.AppendLine("               FillGridViewDataSourceUsingSearch(True)");
            sb.AppendLine("");
            sb.AppendLine("               If Not IBtnCancelSearch.Visible Then");
            sb.AppendLine("                   IBtnCancelSearch.Visible = True");
            sb.AppendLine("               End If");
            sb.AppendLine("           Else");
            sb.AppendLine("               Functions.ShowModalHtmlError(_validationErrors, Me, \"Validation error occured\")");
            sb.AppendLine("           End If");
            sb.AppendLine("        End Sub");
            sb.AppendLine("");
            sb.AppendLine("        Protected Sub IBtnCancelSearch_Click(sender As Object, e As System.Web.UI.ImageClickEventArgs)");
            sb.AppendLine("           IBtnCancelSearch.Visible = False");
            sb.AppendLine("");
            sb.AppendLine("           ' clear control values");

            foreach (Column column in _table.PrimaryKeyColumns)
            {
                if (!column.IsBinaryOrSpatialDataType)
                    sb.AppendLine("           " + column.WebControlFieldAssignmentReverseClearValues);
            }
            foreach (Column column in _table.Columns)
            {
                if (!column.IsPrimaryKey && !column.IsBinaryOrSpatialDataType)
                {
                    if (column.SQLDataType == SQLType.bit)
                        sb.AppendLine("           Ddl" + column.Name + ".SelectedValue = String.Empty");
                    else
                        sb.AppendLine("           " + column.WebControlFieldAssignmentReverseClearValues);
                }
            }

            sb.AppendLine("");
            sb.AppendLine("           ' clear sorting and paging");
            sb.AppendLine("           LitSortExpression.Text = String.Empty");
            sb.AppendLine("           LitSortDirection.Text = String.Empty");
            sb.AppendLine("");
            sb.AppendLine("           FillGridView(String.Empty)");
            sb.AppendLine("");
            sb.AppendLine("           ' reset paging");
            // VB's "\" operator performs integer division, which truncates just like C# int
            // division. So 45 records with PageSize 10 again gives 5 pages, and zero records gives
            // 1.
            sb.AppendLine("           Dim pageCount As Integer = (" + _table.Name + ".GetRecordCount() - 1) \\ GridView1.PageSize + 1");
            sb.AppendLine("           BuildPager(pageCount)");
            sb.AppendLine("");
            sb.AppendLine("           ' clear sort images");

            foreach (Column column in _table.PrimaryKeyColumns)
            {
                sb.AppendLine("           ImgSort" + column.Name + ".ImageUrl = \"~/Images/Spacer.gif\"");
            }
            foreach (Column column in _table.Columns)
            {
                if (!column.IsPrimaryKey)
                {
                    sb.AppendLine("           ImgSort" + column.Name + ".ImageUrl = \"~/Images/Spacer.gif\"");
                }
            }
            sb.AppendLine("        End Sub");
        }
    }
}
