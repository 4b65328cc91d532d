/*
 * Generates ASP.NET Web Forms markup for a GridView, plus a few code-behind methods, by appending
 * text to a StringBuilder supplied by the caller. The template-field methods write the per-row
 * columns: foreign-key cells with a hidden table showing the referenced row, edit and delete links
 * or buttons, inline edit commands, more-info buttons and a search pager. The data-source methods
 * write asp:ObjectDataSource elements or C# and VB methods bound to BusinessObject types. Output
 * depends on shared instance state such as _table, _language, _appType, _gridViewType and the URL
 * options. AppendForeignKeyTemplateFields also carries running state across calls in
 * _delimitedForeignKeyTableNames and _delimitedForeignKeyCtr, so the order in which columns are
 * passed to it decides the generated property names.
 */
using System;
using System.Text;
using CodeGenAPI45.Enum;

namespace CodeGenAPI45
{
    public partial class GridView
    {
        #region "Append Grid View Template Fields"

        /// <summary>
        /// Writes one grid column for a foreign-key column. If the referenced table has a single
        /// primary key, the column is a TemplateField: its cell shows the key value as a link and
        /// holds a hidden div with one row per column of the referenced table. If the table has a
        /// composite key, or resolves to null, the column falls back to a read-only BoundField on
        /// the raw key value.
        /// </summary>
        private void AppendForeignKeyTemplateFields(StringBuilder sb, Column column)
        {
            // Looks up the referenced table among _selectedTables. A null result leads to the
            // plain BoundField at the end of the method.
            Table foreignTable = Functions.GetForeignTable(_table, column, _selectedTables);
            if (foreignTable != null)
            {
                // The tooltip is generated only for single-key foreign tables. Composite keys fall
                // through to the aligned BoundField in the else branch.
                if (foreignTable.PrimaryKeyCount == 1)
                {
                    // itemAccessName is the prefix of the navigation property that the tooltip
                    // cells read from on the bound item, as in Item.Customer.Value.Name.
                    string itemAccessName = foreignTable.Name;
                    // This is a whole-name test on a comma-terminated list of foreign table names,
                    // and the list is only extended at the end of this branch. So the first column
                    // pointing at a table uses the bare table name. Each later column pointing at
                    // a table already in the list gets the shared counter appended. For example,
                    // the second and third references to Customer become Customer1 and Customer2.
                    if (Functions.IsInCommaDelimitedList(_delimitedForeignKeyTableNames, foreignTable.Name))
                    {
                        // The counter is a single field shared by all foreign tables, not one per
                        // table. So after a repeated Customer reference becomes Customer1, a later
                        // repeated reference to Region becomes Region2, not Region1.
                        _delimitedForeignKeyCtr += 1;
                        itemAccessName += _delimitedForeignKeyCtr.ToString();
                    }
                    // The header uses the spaced column name, sorting uses the raw column name,
                    // and header wrapping is turned off.
                    sb.AppendLine("                    <asp:TemplateField HeaderText=\"" + column.NameWithSpaces + "\" SortExpression=\"" + column.Name + "\" HeaderStyle-Wrap=\"false\">");
                    sb.AppendLine("                        <ItemStyle Width=\"30px\" HorizontalAlign=\"Center\" />");
                    sb.AppendLine("                        <ItemTemplate>");
                    sb.AppendLine("                            <div class=\"tag\">");
                    // ASPNET45 output uses strongly typed model binding through Item with the
                    // HTML-encoding <%#: %> syntax. Every other app type falls to the late-bound
                    // Eval form with the plain <%# %> syntax.
                    if (_appType == ApplicationType.ASPNET45)
                    {
                        // The visible key text has three cases. A nullable non-string key is
                        // guarded by HasValue, a nullable string key by String.IsNullOrEmpty, and
                        // a non-nullable key is written directly. VB output uses If(...) and
                        // Nothing where C# uses ?: and null.
                        if (column.IsNullable && !column.IsStringField)
                        {
                            if (_language == Language.CSharp)
                            {
                                sb.AppendLine("                                <a href=\"#\" class=\"gridViewToolTip\"><%#: Item." + column.Name + ".HasValue ? Item." + column.Name + " : null %></a>");
                            }
                            else
                            {
                                sb.AppendLine("                                <a href=\"#\" class=\"gridViewToolTip\"><%#: If(Item." + column.Name + ".HasValue, Item." + column.Name + ", Nothing) %></a>");
                            }
                        }
                        else if (column.IsNullable && column.IsStringField)
                        {
                            if (_language == Language.CSharp)
                            {
                                sb.AppendLine("                                <a href=\"#\" class=\"gridViewToolTip\"><%#: !String.IsNullOrEmpty(Item." + column.Name + ") ? Item." + column.Name + " : null %></a>");
                            }
                            else
                            {
                                sb.AppendLine("                                <a href=\"#\" class=\"gridViewToolTip\"><%#: If(Not [String].IsNullOrEmpty(Item." + column.Name + "), Item." + column.Name + ", Nothing) %></a>");
                            }
                        }
                        else
                        {
                            sb.AppendLine("                                <a href=\"#\" class=\"gridViewToolTip\"><%#: Item." + column.Name + " %></a>");
                        }
                    }
                    else
                    {
                        // Outside ASPNET45 the key is shown with an unguarded Eval on the column
                        // name, whatever its nullability or type.
                        sb.AppendLine("                                <a href=\"#\" class=\"gridViewToolTip\"><%# Eval(\"" + column.Name + "\")%></a>");
                    }
                    // The referenced row's details go into this div, which starts hidden through
                    // display: none.
                    sb.AppendLine("                                <div id=\"tooltip\" style=\"display: none;\">");
                    if (_appType == ApplicationType.ASPNET45)
                    {
                        // ASPNET45 output left-aligns the tooltip table explicitly. Other app
                        // types get a bare table.
                        sb.AppendLine("                                    <table style=\"text-align: left;\">");
                    }
                    else
                    {
                        sb.AppendLine("                                    <table>");
                    }
                    // Each column of the referenced table gets one row, including its key columns.
                    // The bold label uses the spaced column name.
                    foreach (Column col in foreignTable.Columns)
                    {
                        sb.AppendLine("                                        <tr>");
                        sb.AppendLine("                                            <td style=\"white-space: nowrap;\"><b>" + col.NameWithSpaces + ":</b>&nbsp;</td>");
                        if (_appType == ApplicationType.ASPNET45)
                        {
                            // The guard tests the nullability and type of the local key column,
                            // but the fallback value is chosen from the type of the foreign column
                            // being shown. For example, a nullable int key CustomerId with a
                            // foreign money column Balance gives Item.CustomerId.HasValue ?
                            // Item.Customer.Value.Balance : 0.
                            if (column.IsNullable && !column.IsStringField)
                            {
                                // This is the starting fallback. It is replaced below for bit, for
                                // the listed numeric types and for date or time columns, so any
                                // other type, such as a string, keeps null or Nothing.
                                string defaultValue = "null";
                                if (_language == Language.VB)
                                {
                                    defaultValue = "Nothing";
                                }
                                // A bit column falls back to the boolean literal in the target
                                // language's spelling: false in C#, False in VB.
                                if (col.SQLDataType == SQLType.bit)
                                {
                                    if (_language == Language.CSharp)
                                    {
                                        defaultValue = "false";
                                    }
                                    else
                                    {
                                        defaultValue = "False";
                                    }
                                }
                                else if ((col.SQLDataType == SQLType.integer) ||
                                    (col.SQLDataType == SQLType.bigint) ||
                                    (col.SQLDataType == SQLType.smallint) ||
                                    (col.SQLDataType == SQLType.tinyint) ||
                                    (col.SQLDataType == SQLType.numeric) ||
                                    (col.SQLDataType == SQLType.decimalnumber) ||
                                    (col.SQLDataType == SQLType.money) ||
                                    (col.SQLDataType == SQLType.smallmoney))
                                {
                                    defaultValue = "0";
                                }
                                else if (col.IsDateOrTimeField)
                                {
                                    // The same DateTime.MinValue text is written for both
                                    // languages.
                                    defaultValue = "DateTime.MinValue";
                                }
                                if (_language == Language.CSharp)
                                {
                                    // When the table references itself, the navigation property
                                    // name is the table name followed by the key column name. For
                                    // Employee.ManagerId the cell reads
                                    // Item.EmployeeManagerId.Value.FirstName rather than
                                    // Item.Employee.Value.FirstName.
                                    if (_table.Name == foreignTable.Name)
                                    {
                                        sb.AppendLine("                                            <td><%#: Item." + column.Name + ".HasValue ? Item." + itemAccessName + column.Name + ".Value." + col.Name + " : " + defaultValue + " %></td>");
                                    }
                                    else
                                    {
                                        sb.AppendLine("                                            <td><%#: Item." + column.Name + ".HasValue ? Item." + itemAccessName + ".Value." + col.Name + " : " + defaultValue + " %></td>");
                                    }
                                }
                                else
                                {
                                    if (_table.Name == foreignTable.Name)
                                    {
                                        sb.AppendLine("                                            <td><%#: If(Item." + column.Name + ".HasValue, Item." + itemAccessName + column.Name + ".Value." + col.Name + ", " + defaultValue + ") %></td>");
                                    }
                                    else
                                    {
                                        sb.AppendLine("                                            <td><%#: If(Item." + column.Name + ".HasValue, Item." + itemAccessName + ".Value." + col.Name + ", " + defaultValue + ") %></td>");
                                    }
                                }
                            }
                            else if (column.IsNullable && column.IsStringField)
                            {
                                // The fallback is chosen the same way as in the non-string case.
                                // Only the guard differs: it tests the string key with
                                // String.IsNullOrEmpty instead of HasValue.
                                string defaultValue = "null";
                                if (_language == Language.VB)
                                {
                                    defaultValue = "Nothing";
                                }
                                if (col.SQLDataType == SQLType.bit)
                                {
                                    if (_language == Language.CSharp)
                                    {
                                        defaultValue = "false";
                                    }
                                    else
                                    {
                                        defaultValue = "False";
                                    }
                                }
                                else if ((col.SQLDataType == SQLType.integer) ||
                                    (col.SQLDataType == SQLType.bigint) ||
                                    (col.SQLDataType == SQLType.smallint) ||
                                    (col.SQLDataType == SQLType.tinyint) ||
                                    (col.SQLDataType == SQLType.numeric) ||
                                    (col.SQLDataType == SQLType.decimalnumber) ||
                                    (col.SQLDataType == SQLType.money) ||
                                    (col.SQLDataType == SQLType.smallmoney))
                                {
                                    defaultValue = "0";
                                }
                                else if (col.IsDateOrTimeField)
                                {
                                    defaultValue = "DateTime.MinValue";
                                }
                                if (_language == Language.CSharp)
                                {
                                    if (_table.Name == foreignTable.Name)
                                    {
                                        sb.AppendLine("                                            <td><%#: !String.IsNullOrEmpty(Item." + column.Name + ") ? Item." + itemAccessName + column.Name + ".Value." + col.Name + " : " + defaultValue + " %></td>");
                                    }
                                    else
                                    {
                                        sb.AppendLine("                                            <td><%#: !String.IsNullOrEmpty(Item." + column.Name + ") ? Item." + itemAccessName + ".Value." + col.Name + " : " + defaultValue + " %></td>");
                                    }
                                }
                                else
                                {
                                    if (_table.Name == foreignTable.Name)
                                    {
                                        sb.AppendLine("                                            <td><%#: If(Not [String].IsNullOrEmpty(Item." + column.Name + "), Item." + itemAccessName + column.Name + ".Value." + col.Name + " , " + defaultValue + ") %></td>");
                                    }
                                    else
                                    {
                                        sb.AppendLine("                                            <td><%#: If(Not [String].IsNullOrEmpty(Item." + column.Name + "), Item." + itemAccessName + ".Value." + col.Name + ", " + defaultValue + ") %></td>");
                                    }
                                }
                            }
                            else
                            {
                                // A non-nullable key has no guard and no fallback, so the cell
                                // reads the navigation property directly.
                                if (_table.Name == foreignTable.Name)
                                {
                                    sb.AppendLine("                                            <td><%#: Item." + itemAccessName + column.Name + ".Value." + col.Name + " %></td>");
                                }
                                else
                                {
                                    sb.AppendLine("                                            <td><%#: Item." + itemAccessName + ".Value." + col.Name + " %></td>");
                                }
                            }
                        }
                        else
                        {
                            // In the Eval branch of a self-referencing table, the cell evaluates
                            // the foreign column through the navigation property named after the
                            // table and the key column, as the Item branch does, so it shows the
                            // referenced row, not the current one.
                            if (_table.Name == foreignTable.Name)
                            {
                                sb.AppendLine("                                            <td><%# Eval(\"" + itemAccessName + column.Name + ".Value." + col.Name + "\")%></td>");
                            }
                            else
                            {
                                // Other foreign tables are evaluated through itemAccessName alone,
                                // for example Eval("Customer.Value.Name").
                                sb.AppendLine("                                            <td><%# Eval(\"" + itemAccessName + ".Value." + col.Name + "\")%></td>");
                            }
                        }
                        sb.AppendLine("                                        </tr>");
                    }
                    sb.AppendLine("                                    </table>");
                    sb.AppendLine("                                </div>");
                    sb.AppendLine("                            </div>");
                    sb.AppendLine("                        </ItemTemplate>");
                    sb.AppendLine("                    </asp:TemplateField> ");
                    // The table name is recorded only after the whole field is written. So the
                    // duplicate test at the top of this branch sees only earlier columns, and the
                    // first reference keeps the bare name. Nothing in this method clears the list.
                    _delimitedForeignKeyTableNames.Append(column.ForeignKeyTableName + ",");
                }
                else
                {
                    // Handle Delimited Primary Key Foreign Tables (i.e. ExerciseGroup Foreign Key to TransCode Table and ItemCode Table columns are Foreign Keys)
                    // This is a fail safe bottom catch all to handle the templatefield.
                    sb.AppendLine("\t\t\t        <asp:BoundField DataField=\"" + column.Name + "\" HeaderText=\"" + column.NameWithSpaces + "\" ReadOnly=\"true\" SortExpression=\"" + column.Name + "\" " + column.GridViewItemStyleHorizontalAlign + " />");
                }
            }
            else
            {
                // A column whose referenced table was not found gets a plain read-only BoundField,
                // without the item-style alignment used for composite keys.
                sb.AppendLine("\t\t\t        <asp:BoundField DataField=\"" + column.Name + "\" HeaderText=\"" + column.NameWithSpaces + "\" ReadOnly=\"true\" SortExpression=\"" + column.Name + "\" />");
            }
        }

        /// <summary>
        /// Writes two TemplateFields: an edit column whose content depends on _gridViewType, and a
        /// delete column that is written for every grid type. Redirect and Search grids get a link
        /// to the add/edit page, AddEdit grids get a client-side edit ImageButton, and any other
        /// grid type gets an empty edit cell.
        /// </summary>
        private void AppendAddEditDeleteTemplateFields(StringBuilder sb)
        {
            sb.AppendLine("                    <asp:TemplateField>");
            // Search grids get a 60px edit column. Every other type gets 30px.
            if (_gridViewType == GridViewType.Search)
            {
                sb.AppendLine("                        <ItemStyle Width=\"60px\" HorizontalAlign=\"Center\" />"); 
            }
            else
            {
                sb.AppendLine("                        <ItemStyle Width=\"30px\" HorizontalAlign=\"Center\" />");
            }
            sb.AppendLine("                        <ItemTemplate>");
            // Both key strings are computed up front because the delete column below needs one of
            // them whatever the grid type. stringValues is for Eval binding and stringValuesItem
            // for Item binding.
            string stringValues = Functions.GetDelimitedEvalPrimaryKeys(_table, _language);
            string stringValuesItem = Functions.GetDelimitedItemPrimaryKeys(_table, _language);
            if (_gridViewType == GridViewType.Redirect || _gridViewType == GridViewType.Search)
            {
                // By default the target page is the checked-prefix page name. When generated forms
                // are organized into folders, the folder form replaces the prefixed name rather
                // than extending it.
                string webForm = _organizeWebForm.PrefixForCheckedWebFormAddEdit + _table.Name + MyConstants.WordDotAspx;
                if (_isOrganizeGeneratedWebForms)
                {
                    webForm = _organizeWebForm.FolderForCheckedWebFormAddEdit + "/" + _table.Name + MyConstants.WordWeb + MyConstants.WordDotAspx;
                }
                if (_isUseFriendlyUrls)
                {
                    // With friendly URLs, any .aspx text is removed from the path. The link then
                    // becomes page/update followed by the key segments, instead of
                    // page?operation=update& followed by the key pairs.
                    webForm = webForm.Replace(".aspx", "");
                }
                // Search grids use the Eval-based key helpers even in ASPNET45 apps, the same as
                // other app types. Only non-Search ASPNET45 grids use the Item-based helpers.
                if (_appType == ApplicationType.ASPNET45 && _gridViewType != GridViewType.Search)
                {
                    if (_isUseFriendlyUrls)
                    {
                        string forwardSlashDelimitedItemPrimaryKeys = Functions.GetForwardSlashDelimitedItemPrimaryKeys(_table);
                        sb.AppendLine("                            <a href=\"" + _dotDotSlash + webForm + "/update" + forwardSlashDelimitedItemPrimaryKeys + "\" title=\"Click to edit\"><img src=\"" + _dotDotSlash + "Images/Edit.gif\" alt=\"\" style=\"border: none;\" /></a>");
                    }
                    else
                    {
                        string itemAmpDelimitedPrimaryKeys = Functions.GetAmpDelimitedItemPrimaryKeys(_table);
                        sb.AppendLine("                            <a href=\"" + _dotDotSlash + webForm + "?operation=update&" + itemAmpDelimitedPrimaryKeys + "\" title=\"Click to edit\"><img src=\"" + _dotDotSlash + "Images/Edit.gif\" alt=\"\" style=\"border: none;\" /></a>");
                    }
                }
                else
                {
                    if (_isUseFriendlyUrls)
                    {
                        string forwardSlashDelimitedEvalPrimaryKeys = Functions.GetForwardSlashDelimitedEvalPrimaryKeys(_table);
                        sb.AppendLine("                            <a href=\"" + _dotDotSlash + webForm + "/update" + forwardSlashDelimitedEvalPrimaryKeys + "\" title=\"Click to edit\"><img src=\"" + _dotDotSlash + "Images/Edit.gif\" alt=\"\" style=\"border: none;\" /></a>");
                    }
                    else
                    {
                        string amDelimitedEvalPrimaryKeys = Functions.GetAmpDelimitedEvalPrimaryKeys(_table);
                        sb.AppendLine("                            <a href=\"" + _dotDotSlash + webForm + "?operation=update&" + amDelimitedEvalPrimaryKeys + "\" title=\"Click to edit\"><img src=\"" + _dotDotSlash + "Images/Edit.gif\" alt=\"\" style=\"border: none;\" /></a>");
                    }
                }
            }
            else if (_gridViewType == GridViewType.AddEdit)
            {
                sb.AppendLine("                            <asp:ImageButton ID=\"IBtnEdit\" runat=\"server\" ToolTip=\"Click to edit\"");
                // Replacing ", " with "|" turns a key name list such as "OrderId, LineId" into
                // "OrderId|LineId" for the editItem call. The row's key values reach the script
                // through this.alt.
                sb.AppendLine("\t\t\t\t\t   \t        OnClientClick=\"javascript:return editItem('" + Functions.GetCommaDelimitedPrimaryKeys(_table, _language).Replace(", ", "|") + "', this.alt);\"");
                sb.AppendLine("\t\t\t\t\t   \t        BorderStyle=\"None\" BackColor=\"Transparent\"");
                if (_appType == ApplicationType.ASPNET45)
                {
                    // AlternateText carries the row's delimited key values, which is what this.alt
                    // hands to the client function.
                    sb.AppendLine("\t\t\t\t\t   \t        ImageUrl=\"~/Images/Edit.gif\" AlternateText='<%#: " + stringValuesItem + " %>'/>");
                }
                else
                {
                    sb.AppendLine("\t\t\t\t\t   \t        ImageUrl=\"~/Images/Edit.gif\" AlternateText='<%# " + stringValues + " %>'/>");
                }
            }
            sb.AppendLine("                        </ItemTemplate>");
            sb.AppendLine("                    </asp:TemplateField>");
            sb.AppendLine("\t\t\t        <asp:TemplateField>");
            sb.AppendLine("\t\t\t\t        <ItemStyle Width=\"30px\" HorizontalAlign=\"Center\" />");
            sb.AppendLine("\t\t\t\t        <ItemTemplate>");
            // Binding follows the same split as the edit link: ASPNET45 non-Search grids bind with
            // Item, and everything else binds with Eval.
            if (_appType == ApplicationType.ASPNET45 && _gridViewType != GridViewType.Search)
            {
                sb.AppendLine("\t\t\t\t\t        <asp:ImageButton ID=\"IBtnDelete\" runat=\"server\" ToolTip=\"Click to delete\"");
                // CommandArgument holds only the first primary key value, so for a composite key
                // the full set appears only in AlternateText. Delete is a built-in GridView
                // command name, so a click that the script lets through triggers the grid's row
                // delete.
                sb.AppendLine("\t\t\t\t\t\t        CommandArgument='<%#: Item." + _table.FirstPrimaryKeyName + " %>' BorderStyle=\"None\" BackColor=\"Transparent\"");
                // OnClientClick returning false cancels the postback, so deleteItem's return value
                // decides whether the delete goes ahead.
                sb.AppendLine("\t\t\t\t\t\t        OnClientClick=\"javascript:return deleteItem(this.name, this.alt);\"");
                sb.AppendLine("\t\t\t\t\t\t        ImageUrl=\"~/Images/Delete.png\" AlternateText='<%#: " + stringValuesItem + " %>'");
                sb.AppendLine("\t\t\t\t\t\t        Width=\"16\" Height=\"16\"");
                sb.AppendLine("\t\t\t\t\t\t        CommandName=\"Delete\" />");
            }
            else
            {
                sb.AppendLine("\t\t\t\t\t        <asp:ImageButton ID=\"IBtnDelete\" runat=\"server\" ToolTip=\"Click to delete\"");
                sb.AppendLine("\t\t\t\t\t\t        CommandArgument='<%# Eval(\"" + _table.FirstPrimaryKeyName + "\") %>' BorderStyle=\"None\" BackColor=\"Transparent\"");
                sb.AppendLine("\t\t\t\t\t\t        OnClientClick=\"javascript:return deleteItem(this.name, this.alt);\"");
                sb.AppendLine("\t\t\t\t\t\t        ImageUrl=\"~/Images/Delete.png\" AlternateText='<%# " + stringValues + " %>'");
                sb.AppendLine("\t\t\t\t\t\t        Width=\"16\" Height=\"16\"");
                sb.AppendLine("\t\t\t\t\t\t        CommandName=\"Delete\" />");
            }
            sb.AppendLine("\t\t\t\t        </ItemTemplate>");
            sb.AppendLine("\t\t\t        </asp:TemplateField>");
        }

        /// <summary>
        /// Writes the inline-editing columns for a model-bound grid. An Edit button is shown in
        /// normal rows; Update and Cancel buttons appear only in the EditItemTemplate of the row
        /// being edited; a separate column holds the delete button. Binding always uses the Item
        /// syntax, with no branch on app type or language.
        /// </summary>
        private void AppendAddGridViewInlineEditUpdateCancelDeleteTemplateFields(StringBuilder sb)
        {
            string stringValuesItem = Functions.GetDelimitedItemPrimaryKeys(_table, _language);
            // The column is 60px wide, twice the delete column's 30px, because edit mode shows two
            // 16px buttons side by side. ShowHeader False hides its header cell.
            sb.AppendLine("                    <asp:TemplateField ShowHeader=\"False\" ItemStyle-Width=\"60px\" ItemStyle-HorizontalAlign=\"Center\">");
            sb.AppendLine("                        <ItemTemplate>");
            // Edit, Update and Cancel are built-in GridView command names that the grid maps to
            // its edit, update and cancel actions for the row.
            sb.AppendLine("                            <asp:ImageButton ID=\"IBtnEdit\" runat=\"server\" ToolTip=\"Click to Edit\"");
            sb.AppendLine("                    \t\t\tImageUrl=\"~/Images/Edit.gif\" Width=\"16\" Height=\"16\"");
            sb.AppendLine("                    \t\t\tBorderStyle=\"None\" BackColor=\"Transparent\"");
            sb.AppendLine("                    \t\t\tCommandName=\"Edit\" />");
            sb.AppendLine("                        </ItemTemplate>");
            sb.AppendLine("                        <EditItemTemplate>");
            sb.AppendLine("                            <asp:ImageButton ID=\"IBtnUpdate\" runat=\"server\" ToolTip=\"Click to Update\"");
            sb.AppendLine("                    \t\t\tImageUrl=\"~/Images/Checked.gif\" Width=\"16\" Height=\"16\"");
            sb.AppendLine("                    \t\t\tBorderStyle=\"None\" BackColor=\"Transparent\"");
            sb.AppendLine("                    \t\t\tCommandName=\"Update\" />");
            sb.AppendLine("");
            sb.AppendLine("                            <asp:ImageButton ID=\"IBtnCancel\" runat=\"server\" ToolTip=\"Click to Cancel\"");
            sb.AppendLine("                    \t\t    ImageUrl=\"~/Images/Unchecked.gif\" Width=\"16\" Height=\"16\"");
            sb.AppendLine("                    \t\t\tBorderStyle=\"None\" BackColor=\"Transparent\"");
            sb.AppendLine("                    \t\t\tCommandName=\"Cancel\" />");
            sb.AppendLine("                        </EditItemTemplate>");
            sb.AppendLine("                    </asp:TemplateField>");
            sb.AppendLine("                    <asp:TemplateField>");
            sb.AppendLine("                    \t<ItemStyle Width=\"30px\" HorizontalAlign=\"Center\" />");
            sb.AppendLine("                    \t<ItemTemplate>");
            sb.AppendLine("\t\t\t\t\t        <asp:ImageButton ID=\"IBtnDelete\" runat=\"server\" ToolTip=\"Click to delete\"");
            // As in the add/edit version, only the first primary key value goes into
            // CommandArgument.
            sb.AppendLine("\t\t\t\t\t\t        CommandArgument='<%#: Item." + _table.FirstPrimaryKeyName + " %>' BorderStyle=\"None\" BackColor=\"Transparent\"");
            sb.AppendLine("\t\t\t\t\t\t        OnClientClick=\"javascript:return deleteItem(this.name, this.alt);\"");
            sb.AppendLine("\t\t\t\t\t\t        ImageUrl=\"~/Images/Delete.png\" AlternateText='<%#: " + stringValuesItem + " %>'");
            sb.AppendLine("\t\t\t\t\t\t        Width=\"16\" Height=\"16\"");
            sb.AppendLine("\t\t\t\t\t\t        CommandName=\"Delete\" />");
            sb.AppendLine("                    \t</ItemTemplate>");
            sb.AppendLine("                    </asp:TemplateField>");
        }

        /// <summary>
        /// Writes the inner part of a more-info column: a link to the table's ViewRecord page, with
        /// the row's keys from the Eval-based helper as the query string. It emits no
        /// asp:TemplateField element of its own, only the ItemStyle and ItemTemplate.
        /// </summary>
        private void AppendMoreInfoTemplateField(StringBuilder sb)
        {
            string amDelimitedEvalPrimaryKeys = Functions.GetAmpDelimitedEvalPrimaryKeys(_table);
            sb.AppendLine("                        <ItemStyle Width=\"30px\" HorizontalAlign=\"Center\" />");
            sb.AppendLine("                        <ItemTemplate>");
            sb.AppendLine("                            <a href=\"../ViewRecord/" + _table.Name + MyConstants.WordWeb + MyConstants.WordDotAspx + "?" + amDelimitedEvalPrimaryKeys + "\" title=\"Click for more info\"><img src=\"../Images/MoreInfo.gif\" alt=\"\" style=\"border: none;\" /></a>");
            sb.AppendLine("                        </ItemTemplate>");
        }

        /// <summary>
        /// Writes a more-info column whose button calls the client viewItem function, mirroring the
        /// AddEdit edit button. It passes the key names joined by "|" and the row's key values in
        /// this.alt.
        /// </summary>
        private void AppendMoreInfoSlideTemplateField(StringBuilder sb)
        {
            string stringValuesItem = Functions.GetDelimitedItemPrimaryKeys(_table, _language);
            sb.AppendLine("                    <asp:TemplateField>");
            sb.AppendLine("                        <ItemStyle Width=\"30px\" HorizontalAlign=\"Center\" />");
            sb.AppendLine("                        <ItemTemplate>");
            sb.AppendLine("                            <asp:ImageButton ID=\"IBtnMoreInfo\" runat=\"server\" ToolTip=\"Click for more info\"");
            sb.AppendLine("\t\t\t\t\t   \t        OnClientClick=\"javascript:return viewItem('" + Functions.GetCommaDelimitedPrimaryKeys(_table, _language).Replace(", ", "|") + "', this.alt);\"");
            sb.AppendLine("\t\t\t\t\t   \t        ImageUrl=\"~/Images/MoreInfo.gif\" AlternateText='<%# " + stringValuesItem + " %>'");
            sb.AppendLine("\t\t\t\t\t   \t        BorderStyle=\"None\" BackColor=\"Transparent\" Width=\"16\" Height=\"16\" />");
            sb.AppendLine("                        </ItemTemplate>");
            sb.AppendLine("\t\t\t        </asp:TemplateField>");
        }

        /// <summary>
        /// Writes a one-cell table holding the LitPager literal. Header colour and pager alignment
        /// are looked up from _gridViewStyle, and the table width is _fixedGridWidth in pixels.
        /// </summary>
        private void AppendSearchPager(StringBuilder sb)
        {
            string tableHeaderStyle = Functions.GetGridViewHeaderColorByTheme(_gridViewStyle);
            string tableHeaderAlign = Functions.GetPagerAlignmentByTheme(_gridViewStyle);
            sb.AppendLine("\t        <table class=\"gridviewGridLines\" cellspacing=\"0\" cellpadding=\"8\" rules=\"all\" border=\"1\" style=\"color:Black; width: " + _fixedGridWidth + "px;border-collapse:collapse;\">");
            sb.AppendLine("\t            <tr class=\"gridviewPagerStyle\" align=\"" + tableHeaderAlign + "\" style=\"" + tableHeaderStyle + "\">");
            sb.AppendLine("\t                <td><asp:Literal ID=\"LitPager\" runat=\"server\" /></td>");
            sb.AppendLine("\t            </tr>");
            sb.AppendLine("\t        </table>");
        }

        #endregion

        #region "Append ObjectDataSource Middle-Tier Binding Routines"

        /// <summary>
        /// Writes the grid's ObjectDataSource with both select and delete. The data source resolves
        /// the BusinessObject type for the table and calls SelectAll, passing the grid's sort
        /// expression as sortExpression. It calls Delete with one parameter per primary key column,
        /// then raises Deleted to the page's ObjectDataSource1_Deleted handler.
        /// </summary>
        private void AppendObjectDataSourceWithDelete(StringBuilder sb)
        {
            sb.AppendLine("    <asp:ObjectDataSource ID=\"ObjectDataSource1\" runat=\"server\"");
            // With namespace MyApp and table Customer, the TypeName is
            // MyApp.BusinessObject.Customer.
            sb.AppendLine("        TypeName=\"" + _nameSpace + ".BusinessObject." + _table.Name + "\"");
            sb.AppendLine("        SelectMethod=\"SelectAll\" SortParameterName=\"sortExpression\"");
            sb.AppendLine("        DeleteMethod=\"Delete\" ondeleted=\"ObjectDataSource1_Deleted\">");
            sb.AppendLine("        <DeleteParameters>");
            string typeName;
            // ObjectDataSource matches parameters by name, so these must match the Delete method's
            // parameter names. Their order follows PrimaryKeyColumns.
            foreach (Column column in _table.PrimaryKeyColumns)
            {
                // The Type attribute of asp:Parameter is a TypeCode, which has no Guid member, so
                // Guid keys are declared as String.
                typeName = (column.SystemTypeNative == "Guid") ? "String" : column.SystemTypeNative;
                sb.AppendLine("\t       <asp:Parameter Name=\"" + column.Name + "\" Type=\"" + typeName + "\" />");
            }
            sb.AppendLine("        </DeleteParameters>");
            sb.AppendLine("    </asp:ObjectDataSource>");
        }

        /// <summary>
        /// Select-only variant with the same TypeName and sort parameter as the delete version.
        /// </summary>
        private void AppendObjectDataSourceNoDelete(StringBuilder sb)
        {
            sb.AppendLine("    <asp:ObjectDataSource ID=\"ObjectDataSource1\" runat=\"server\"");
            sb.AppendLine("        TypeName=\"" + _nameSpace + ".BusinessObject." + _table.Name + "\"");
            sb.AppendLine("        SelectMethod=\"SelectAll\" SortParameterName=\"sortExpression\">");
            sb.AppendLine("    </asp:ObjectDataSource>");
        }

        /// <summary>
        /// Select-only variant that wires the Selected event, so the page must define a method
        /// named ObjectDataSource1_Selected.
        /// </summary>
        private void AppendObjectDataSourceWithOnSelected(StringBuilder sb)
        {
            sb.AppendLine("    <asp:ObjectDataSource ID=\"ObjectDataSource1\" runat=\"server\"");
            sb.AppendLine("        TypeName=\"" + _nameSpace + ".BusinessObject." + _table.Name + "\"");
            sb.AppendLine("        SelectMethod=\"SelectAll\" SortParameterName=\"sortExpression\"");
            sb.AppendLine("        onselected=\"ObjectDataSource1_Selected\">");
            sb.AppendLine("    </asp:ObjectDataSource>");
        }

        /// <summary>
        /// Writes a data source that filters the table's rows by a foreign key chosen in a
        /// drop-down. For table Order and _fkTable Customer, the select method is Select + Order +
        /// MyConstants.WordCollection + By + Customer, and the key comes from DdlCustomer.
        /// </summary>
        private void AppendObjectDataSourceWithOnSelectParameters(StringBuilder sb)
        {
            sb.AppendLine("    <asp:ObjectDataSource ID=\"ObjectDataSource1\" runat=\"server\"");
            sb.AppendLine("        TypeName=\"" + _nameSpace + ".BusinessObject." + _table.Name + "\"");
            sb.AppendLine("        SelectMethod=\"Select" + _table.Name + MyConstants.WordCollection + "By" + _fkTable.Name + "\" SortParameterName=\"sortExpression\">");
            sb.AppendLine("        <SelectParameters>");
            // sortExpression is declared explicitly next to the control parameter, so the select
            // method receives both. The grid fills sortExpression through SortParameterName.
            sb.AppendLine("            <asp:Parameter Name=\"sortExpression\" Type=\"String\" />");
            // The parameter takes the drop-down's SelectedValue. It is named after the referenced
            // key column and typed with that column's foreign-key system type.
            sb.AppendLine("            <asp:ControlParameter ControlID=\"Ddl" + _fkTable.Name + "\" Type=\"" + _fkColumn.ForeignKeySystemTypeNative + "\" PropertyName=\"SelectedValue\" Name=\"" + _fkColumn.ForeignKeyColumnName + "\" />");
            sb.AppendLine("        </SelectParameters>");
            sb.AppendLine("    </asp:ObjectDataSource>");
        }

        #endregion

        #region "Sample ObjectDataSource Static Class Bindings for Foreign Keys"

        /// <summary>
        /// Writes one ObjectDataSource for each distinct foreign table referenced by a single-key
        /// foreign key of the current table. Each one calls that table's Select...DropDownListData
        /// method to fill drop-down lists. Composite-key and unresolved foreign tables are skipped.
        /// </summary>
        private void AppendDropDownListDataSource(StringBuilder sb)
        {
            // Local list of data source ids already written, created afresh on each call. Two
            // columns that reference the same table, such as BillToCustomerId and
            // ShipToCustomerId, therefore share one data source instead of producing duplicate
            // ids.
            StringBuilder delimitedForeignKeyTableNames = new StringBuilder();
            Table foreignTable;
            string dataSourceId;
            foreach (Column column in _table.Columns)
            {
                if (column.IsForeignKey)
                {
                    foreignTable = Functions.GetForeignTable(_table, column, _selectedTables);
                    if (foreignTable != null && foreignTable.PrimaryKeyCount == 1)
                    {
                        dataSourceId = "Ods" + column.ForeignKeyTableName + MyConstants.WordDropDownListData;
                        if (!delimitedForeignKeyTableNames.ToString().Contains(dataSourceId + ","))
                        {
                            sb.AppendLine("");
                            sb.AppendLine("    <asp:ObjectDataSource ID=\"" + dataSourceId + "\" runat=\"server\"");
                            sb.AppendLine("        SelectMethod=\"Select" + column.ForeignKeyTableName + "DropDownListData\"");
                            sb.AppendLine("        TypeName=\"" + _nameSpace + ".BusinessObject." + column.ForeignKeyTableName + "\"");
                            // This format string names old-value parameters with an original_
                            // prefix, for example original_CustomerId.
                            sb.AppendLine("        OldValuesParameterFormatString=\"original_{0}\" />");
                            delimitedForeignKeyTableNames.Append(dataSourceId + ",");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// C# counterpart of the data sources above. It writes one public method per distinct
        /// single-key foreign table, returning that table's collection type from the static-style
        /// call TableName.Select...DropDownListData().
        /// </summary>
        private void AppendDropDownListDataModelBinding(StringBuilder sb)
        {
            StringBuilder delimitedForeignKeyTableNames = new StringBuilder();
            Table foreignTable;
            string methodName;
            foreach (Column column in _table.Columns)
            {
                if (column.IsForeignKey)
                {
                    foreignTable = Functions.GetForeignTable(_table, column, _selectedTables);
                    if (foreignTable != null && foreignTable.PrimaryKeyCount == 1)
                    {
                        // The method name also serves as the deduplication key, so a repeated
                        // foreign table yields one method and no duplicate member in the generated
                        // class.
                        methodName = "Get" + column.ForeignKeyTableName + MyConstants.WordDropDownListData;
                        if (!delimitedForeignKeyTableNames.ToString().Contains(methodName + ","))
                        {
                            sb.AppendLine("");
                            sb.AppendLine("        public " + foreignTable.Name + MyConstants.WordCollection + " " + methodName + "()");
                            sb.AppendLine("        {");
                            sb.AppendLine("            return " + column.ForeignKeyTableName + ".Select" + column.ForeignKeyTableName + MyConstants.WordDropDownListData + "();");
                            sb.AppendLine("        }");
                            delimitedForeignKeyTableNames.Append(methodName + ",");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// VB version of the C# method above. It writes the same methods as Public Function ... End
        /// Function blocks, with the same per-call deduplication by method name.
        /// </summary>
        private void AppendDropDownListDataModelBindingVB(StringBuilder sb)
        {
            StringBuilder delimitedForeignKeyTableNames = new StringBuilder();
            Table foreignTable;
            string methodName;
            foreach (Column column in _table.Columns)
            {
                if (column.IsForeignKey)
                {
                    foreignTable = Functions.GetForeignTable(_table, column, _selectedTables);
                    if (foreignTable != null && foreignTable.PrimaryKeyCount == 1)
                    {
                        methodName = "Get" + column.ForeignKeyTableName + MyConstants.WordDropDownListData;
                        if (!delimitedForeignKeyTableNames.ToString().Contains(methodName + ","))
                        {
                            sb.AppendLine("");
                            sb.AppendLine("        Public Function " + methodName + "() As " + foreignTable.Name + MyConstants.WordCollection);
                            sb.AppendLine("            Return " + column.ForeignKeyTableName + ".Select" + column.ForeignKeyTableName + MyConstants.WordDropDownListData + "()");
                            sb.AppendLine("        End Function");
                            delimitedForeignKeyTableNames.Append(methodName + ",");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the drop-down data source for the single foreign table the grid is filtered by,
        /// _fkTable. It uses the same id pattern, select method and TypeName form as the per-column
        /// version.
        /// </summary>
        private void AppendDropDownListDataSourceForFilterBy(StringBuilder sb)
        {
            StringBuilder delimitedForeignKeyTableNames = new StringBuilder();
            string dataSourceId = "Ods" + _fkTable.Name + MyConstants.WordDropDownListData;
            if (!delimitedForeignKeyTableNames.ToString().Contains(dataSourceId + ","))
            {
                sb.AppendLine("");
                sb.AppendLine("    <asp:ObjectDataSource ID=\"" + dataSourceId + "\" runat=\"server\"");
                sb.AppendLine("        SelectMethod=\"Select" + _fkTable.Name + "DropDownListData\"");
                sb.AppendLine("        TypeName=\"" + _nameSpace + ".BusinessObject." + _fkTable.Name + "\"");
                sb.AppendLine("        OldValuesParameterFormatString=\"original_{0}\" />");
                delimitedForeignKeyTableNames.Append(dataSourceId + ",");
            }
        }

        #endregion
    }
}
