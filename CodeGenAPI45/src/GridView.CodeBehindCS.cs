/*
 * Writes the C# code-behind class for a generated ASP.NET Web Forms grid page. The output depends
 * on the selected GridViewType and on whether the target is ASP.NET 4.5. GenerateCodeCS builds the
 * whole class in one StringBuilder in a fixed order: using directives, class header, page-level
 * fields and Page_Load, grid row events, the model-binding GetGridData select method, and then
 * type-specific members added by the Append* helpers. The finished text is written to disk in a
 * single call. The generator relies on partial-class fields for its settings (file name,
 * namespace, table, foreign-key table and column, grid and application type) and on the helpers
 * writing into the same builder.
 */
using System;
using System.Text;

namespace CodeGenAPI45
{
    public partial class GridView
    {
        #region Private Methods

        #region GenerateCodeCS

        /// <summary>
        /// Produces the page class text for _table and overwrites the target file with it. The
        /// order of the appends is the order of members in the generated class, so moving a block
        /// moves that member in the output.
        /// </summary>
        private void GenerateCodeCS()
        {
            string codeFile = _fileName + _fileExtension;
            string classNameOnly = _fileNameOnly;
            // Holds source text rather than a number. It is pasted into each emitted GetGridData
            // call as the row-offset argument.
            string startRowIndex = "startRowIndex";

            // Before SQL Server 2012 the emitted call passes the offset shifted by one. For
            // example, a runtime startRowIndex of 20 reaches SelectSkipAndTake as 21. For 2012 and
            // later it is passed unchanged.
            if (!_isSqlVersion2012OrHigher)
            {
                startRowIndex = "startRowIndex + 1";
            }

            // StreamWriter(path) creates or truncates the file as soon as it is opened. The
            // builder's text is written just before the using block disposes and flushes the
            // writer.
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(codeFile))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("using System;");

                // Each grid type gets only the namespaces its emitted members use. For example,
                // Search and Inline import System.Text because their generated code uses
                // StringBuilder. FilterBy and ReadOnly import nothing extra unless the target is
                // ASP.NET 4.5.
                if (_gridViewType == GridViewType.Redirect || _gridViewType == GridViewType.AddEdit || _gridViewType == GridViewType.MoreInfoOnly)
                {
                    sb.AppendLine("using System.Web.UI;");
                    sb.AppendLine("using " + _nameSpace + ".BusinessObject;");
                    sb.AppendLine("using System.Web.Services;");
                }
                else if (_gridViewType == GridViewType.Totals)
                {
                    sb.AppendLine("using " + _nameSpace + ".BusinessObject;");
                    sb.AppendLine("using System.Web.UI.WebControls;");
                }
                else if (_gridViewType == GridViewType.FilterBy)
                {
                    if (_appType == ApplicationType.ASPNET45)
                    {
                        sb.AppendLine("using System.Web.ModelBinding;");
                        sb.AppendLine("using " + _nameSpace + ".BusinessObject;");
                    }
                }
                else if (_gridViewType == GridViewType.ReadOnly)
                {
                    if (_appType == ApplicationType.ASPNET45)
                    {
                        sb.AppendLine("using " + _nameSpace + ".BusinessObject;");
                    }
                }
                else if (_gridViewType == GridViewType.Inline)
                {
                    sb.AppendLine("using System.Collections.Generic;");
                    sb.AppendLine("using System.ComponentModel.DataAnnotations;");
                    sb.AppendLine("using System.Text;");
                    sb.AppendLine("using System.Web.UI.WebControls;");
                    sb.AppendLine("using " + _nameSpace + ".BusinessObject;");
                }
                else if (_gridViewType == GridViewType.Search)
                {
                    sb.AppendLine("using System.Text;");
                    sb.AppendLine("using System.Web.UI;");
                    sb.AppendLine("using System.Web.UI.WebControls;");
                    sb.AppendLine("using " + _nameSpace + ".BusinessObject;");
                }

                sb.AppendLine("");
                sb.AppendLine("namespace " + _nameSpace);
                sb.AppendLine("{");
                // The emitted class is partial and derives from Page. Its name is the bare file
                // name, so it has to match the class named by the page markup.
                sb.AppendLine("    public partial class " + classNameOnly + " : System.Web.UI.Page");
                sb.AppendLine("    {");

                // Totals pages skip every Page_Load variant below. The generated totals loop adds
                // into _total<Column> members, so those members must be declared in the generated
                // class.
                if (_gridViewType == GridViewType.Totals)
                {
                    AppendTotalVariables(sb);
                }
                else
                {
                    // A Page_Load that binds drop-down lists is emitted only for ASP.NET 4.5. It
                    // is wrapped in !IsPostBack so the lists are filled once on first load and not
                    // rebound on every postback.
                    if (_gridViewType == GridViewType.FilterBy || _gridViewType == GridViewType.AddEdit)
                    {
                        if (_appType == ApplicationType.ASPNET45)
                        {
                            sb.AppendLine("");
                            sb.AppendLine("        protected void Page_Load(object sender, EventArgs e)");
                            sb.AppendLine("        {");
                            sb.AppendLine("            if (!IsPostBack)");
                            sb.AppendLine("            {");

                            if (_gridViewType == GridViewType.FilterBy)
                            {
                                sb.AppendLine("                Ddl" + _fkTable.Name + ".DataSource = " + _fkTable.Name + ".Select" +
                                              _fkTable.Name + MyConstants.WordDropDownListData + "();");
                                sb.AppendLine("                Ddl" + _fkTable.Name + ".DataBind();");
                            }
                            if (_gridViewType == GridViewType.AddEdit)
                            {
                                // Each foreign-key column gets a Ddl<ColumnName> binding. This
                                // happens only when its foreign table is found among the selected
                                // tables and has exactly one primary key column. A null lookup or
                                // a composite key produces no binding for that column.
                                foreach (Column column in _table.Columns)
                                {
                                    if (column.IsForeignKey)
                                    {
                                        Table fkTable = Functions.GetForeignTable(_table, column, _selectedTables);

                                        if (fkTable != null && fkTable.PrimaryKeyCount == 1)
                                        {
                                            sb.AppendLine("                Ddl" + column.Name + ".DataSource = " + fkTable.Name + ".Select" + fkTable.Name +
                                                          MyConstants.WordDropDownListData + "();");
                                            sb.AppendLine("                Ddl" + column.Name + ".DataBind();");
                                            sb.AppendLine("");
                                        }
                                    }
                                }
                            }

                            sb.AppendLine("            }");
                            sb.AppendLine("        }");
                            sb.AppendLine("");
                        }
                    }
                    else if (_gridViewType == GridViewType.Search)
                    {
                        sb.AppendLine("        private string _validationErrors = String.Empty;");
                        sb.AppendLine("");
                        sb.AppendLine("        protected void Page_Load(object sender, EventArgs e)");
                        sb.AppendLine("        {");
                        sb.AppendLine("            string parameter = Request[\"__EVENTARGUMENT\"];");
                        sb.AppendLine("");
                        sb.AppendLine("            SetSortImage(parameter);");
                        sb.AppendLine("            SetPaging(parameter);");
                        sb.AppendLine("        }");
                        sb.AppendLine("");
                        sb.AppendLine("        private void SetSortImage(string parameter)");
                        sb.AppendLine("        {");
                        // The generated check strips the "Sort$" prefix and accepts the result
                        // only if IsSortableColumn lists it as a column name. Only then are the
                        // sort-expression and direction literals updated.
                        sb.AppendLine("            if (!String.IsNullOrEmpty(parameter) && parameter.Contains(\"Sort$\") && IsSortableColumn(parameter.Replace(\"Sort$\", \"\")))");
                        sb.AppendLine("            {");
                        sb.AppendLine("                LitSortExpression.Text = parameter.Replace(\"Sort$\", \"\");");
                        sb.AppendLine("                LitSortDirection.Text = String.Empty;");
                        sb.AppendLine("");

                        // Both values are passed by reference to AppendSearchSortDirection.
                        // Whatever the helper changes carries over from the primary-key loop into
                        // the non-key loop, so the two loops feed one continuous sequence.
                        bool isFirstTime = true;
                        string ifOrElseIf = "if";

                        foreach (Column column in _table.PrimaryKeyColumns)
                        {
                            AppendSearchSortDirection(sb, ref isFirstTime, ref ifOrElseIf, column);
                        }

                        // Columns flagged IsPrimaryKey are skipped here because the key columns
                        // were already handled by the loop above. This keeps the key-first order
                        // used for sort directions.
                        foreach (Column column in _table.Columns)
                        {
                            if (!column.IsPrimaryKey)
                            {
                                AppendSearchSortDirection(sb, ref isFirstTime, ref ifOrElseIf, column);
                            }
                        }

                        sb.AppendLine("");
                        sb.AppendLine("                // set all ImgSort images to spacer.gif");

                        // Uses the same key-first, then non-key ordering as the sort-direction
                        // block, this time for the sort-image reset statements.
                        foreach (Column column in _table.PrimaryKeyColumns)
                        {
                            AppendSearchSearchSortImageToSpacer(sb, column);
                        }

                        foreach (Column column in _table.Columns)
                        {
                            if (!column.IsPrimaryKey)
                            {
                                AppendSearchSearchSortImageToSpacer(sb, column);
                            }
                        }

                        sb.AppendLine("            }");
                        sb.AppendLine("        }");
                        sb.AppendLine("");
                        sb.AppendLine("        private static bool IsSortableColumn(string sortExpression)");
                        sb.AppendLine("        {");
                        sb.AppendLine("            switch (sortExpression)");
                        sb.AppendLine("            {");

                        // Emits one stacked case label per column, all falling through to a single
                        // return true. Any sort expression that is not a column name takes the
                        // default branch and returns false.
                        foreach (Column column in _table.Columns)
                        {
                            sb.AppendLine("                case \"" + column.Name + "\":");
                        }

                        sb.AppendLine("                    return true;");
                        sb.AppendLine("                default:");
                        sb.AppendLine("                    return false;");
                        sb.AppendLine("            }");
                        sb.AppendLine("        }");
                        sb.AppendLine("");
                        sb.AppendLine("        private void SetPaging(string parameter)");
                        sb.AppendLine("        {");
                        sb.AppendLine("            int requestedPage;");
                        sb.AppendLine("");
                        // The generated code stores the requested page only when the text after
                        // "Page$" parses as an integer. A malformed argument leaves LitCurrentPage
                        // unchanged.
                        sb.AppendLine("            if (!String.IsNullOrEmpty(parameter) && parameter.Contains(\"Page$\") && Int32.TryParse(parameter.Replace(\"Page$\", \"\"), out requestedPage))");
                        sb.AppendLine("                LitCurrentPage.Text = requestedPage.ToString();");
                        sb.AppendLine("");
                        // ListLastParam keeps the last argument that was handled, so a repeated
                        // identical postback does not refill the grid. While the cancel-search
                        // button is visible, the search results are refilled instead of the plain
                        // page. In that branch ListLastParam is not updated and the pager is not
                        // rebuilt.
                        sb.AppendLine("            if (parameter != ListLastParam.Text)");
                        sb.AppendLine("            {");
                        sb.AppendLine("                if (IBtnCancelSearch.Visible)");
                        sb.AppendLine("                {");
                        sb.AppendLine("                    FillGridViewDataSourceUsingSearch();");
                        sb.AppendLine("                }");
                        sb.AppendLine("                else");
                        sb.AppendLine("                {");
                        sb.AppendLine("                    FillGridView((LitSortExpression.Text + \" \" + LitSortDirection.Text).Trim());");
                        sb.AppendLine("                    ListLastParam.Text = parameter;");
                        sb.AppendLine("");
                        // Emits a ceiling division. For example, 25 records with a page size of 10
                        // give 24 / 10 + 1 = 3 pages, and 20 records give 19 / 10 + 1 = 2. With 0
                        // records, integer division truncates -1 / 10 to 0, which still yields 1
                        // page.
                        sb.AppendLine("                    int pageCount = (" + _table.Name + ".GetRecordCount() - 1) / GridView1.PageSize + 1;");
                        sb.AppendLine("                    BuildPager(pageCount);");
                        sb.AppendLine("                }");
                        sb.AppendLine("            }");
                        sb.AppendLine("        }");
                        sb.AppendLine("");
                        // The generated pager shows a block of ten page links ending at
                        // nearestTen. The current page is shown as plain text. Each link posts
                        // back a "Page$N" argument to GridView1, which SetPaging then reads.
                        sb.AppendLine("        private void BuildPager(int pageCount)");
                        sb.AppendLine("        {");
                        sb.AppendLine("            int currentPage = Convert.ToInt32(LitCurrentPage.Text);");
                        sb.AppendLine("            int nearestTen = Functions.RoundToNearestTens(currentPage);");
                        sb.AppendLine("");
                        sb.AppendLine("            StringBuilder pager = new StringBuilder();");
                        sb.AppendLine("            pager.Append(\"<table><tr>\");");
                        sb.AppendLine("");
                        // Leading "First" and "..." links appear only past the first block. The
                        // "..." link jumps to the last page of the previous block (nearestTen -
                        // 10).
                        sb.AppendLine("            if (nearestTen > 10)");
                        sb.AppendLine("            {");
                        sb.AppendLine("                int previousPage = nearestTen - 10;");
                        sb.AppendLine("                pager.Append(\"<td><a href='javascript:__doPostBack(&#39;ctl00$MainContent$GridView1&#39;,&#39;Page$1&#39;)' style='color:#333333;'>< First</a></td>\");");
                        sb.AppendLine("                pager.Append(\"<td><a href='javascript:__doPostBack(&#39;ctl00$MainContent$GridView1&#39;,&#39;Page$\" + previousPage + \"&#39;)' style='color:#333333;'>...</a></td>\");");
                        sb.AppendLine("            }");
                        sb.AppendLine("");
                        sb.AppendLine("            for (int i = (nearestTen - 9); i <= nearestTen; i++)");
                        sb.AppendLine("            {");
                        sb.AppendLine("                if (i == currentPage)");
                        sb.AppendLine("                    pager.Append(\"<td><span style='font-size:12px;'>\" + i + \"</span></td>\");");
                        sb.AppendLine("                else");
                        sb.AppendLine("                    pager.Append(\"<td><a href='javascript:__doPostBack(&#39;ctl00$MainContent$GridView1&#39;,&#39;Page$\" + i + \"&#39;)' style='color:#333333;'>\" + i + \"</a></td>\");");
                        sb.AppendLine("");
                        // Stops the block early at the last page. For example, with nearestTen 20
                        // and pageCount 15, only links 11 to 15 are written.
                        sb.AppendLine("                if (nearestTen > pageCount && i == pageCount)");
                        sb.AppendLine("                    break;");
                        sb.AppendLine("            }");
                        sb.AppendLine("");
                        // Trailing "..." and "Last" links appear only when pages exist beyond this
                        // block. For example, with nearestTen 20 and pageCount 35, "..." targets
                        // page 21 and "Last" targets page 35.
                        sb.AppendLine("            if (pageCount > nearestTen)");
                        sb.AppendLine("            {");
                        sb.AppendLine("                int nextPage = nearestTen + 1;");
                        sb.AppendLine("                pager.Append(\"<td><a href='javascript:__doPostBack(&#39;ctl00$MainContent$GridView1&#39;,&#39;Page$\" + nextPage + \"&#39;)' style='color:#333333;'>...</a></td>\");");
                        sb.AppendLine("                pager.Append(\"<td><a href='javascript:__doPostBack(&#39;ctl00$MainContent$GridView1&#39;,&#39;Page$\" + pageCount + \"&#39;)' style='color:#333333;'>Last ></a></td>\");");
                        sb.AppendLine("            }");
                        sb.AppendLine("");
                        sb.AppendLine("            pager.Append(\"</tr></table>\");");
                        sb.AppendLine("            LitPager.Text = pager.ToString();");
                        sb.AppendLine("        }");
                        sb.AppendLine("");
                        sb.AppendLine("        private void FillGridView(string sortExpression)");
                        sb.AppendLine("        {");
                        // Converts the one-based page number into a zero-based row offset. For
                        // example, page 3 with a page size of 10 gives (3 - 1) * 10 = 20. This
                        // generated call passes the offset as is, without the pre-2012 shift.
                        sb.AppendLine("            int startRowIndex = (Convert.ToInt32(LitCurrentPage.Text) - 1) * GridView1.PageSize;");
                        sb.AppendLine("            GridView1.DataSource = " + _table.Name + ".SelectSkipAndTake(GridView1.PageSize, startRowIndex, sortExpression);");
                        sb.AppendLine("            GridView1.DataBind();");
                        sb.AppendLine("        }");
                        sb.AppendLine("");
                    }
                    else if (_gridViewType == GridViewType.Inline)
                    {
                        // Inline pages get only the validation-error field at page level. They get
                        // no Page_Load.
                        sb.AppendLine("        private string _validationErrors = String.Empty;");
                        sb.AppendLine("");
                    }
                }

                // Every grid type gets a RowDataBound handler. Totals appends extra body lines
                // inside it before the closing brace.
                sb.AppendLine("        protected void GridView1_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)");
                sb.AppendLine("        {");
                sb.AppendLine("            Functions.GridViewRowDataBound(sender, e, 1);");

                if (_gridViewType == GridViewType.Totals)
                {
                    AppendTotalRowDataBound(sb);
                }

                sb.AppendLine("        }");

                // Search pages get no RowCreated handler. For the other types, ReadOnly, Totals
                // and FilterBy pass 0 as the last argument and the rest pass 1.
                if (_gridViewType != GridViewType.Search)
                {
                    sb.AppendLine("");
                    sb.AppendLine("        protected void GridView1_RowCreated(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)");
                    sb.AppendLine("        {");

                    if (_gridViewType == GridViewType.ReadOnly || _gridViewType == GridViewType.Totals || _gridViewType == GridViewType.FilterBy)
                    {
                        sb.AppendLine("            Functions.GridViewRowCreated(sender, e, 0);");
                    }
                    else
                    {
                        sb.AppendLine("            Functions.GridViewRowCreated(sender, e, 1);");
                    }

                    sb.AppendLine("        }");
                }

                // The model-binding select method GetGridData is emitted only for ASP.NET 4.5 and
                // never for Search, which fills its grid through FillGridView instead.
                if (_appType == ApplicationType.ASPNET45 && _gridViewType != GridViewType.Search)
                {
                    sb.AppendLine("");

                    if (_gridViewType == GridViewType.FilterBy)
                    {
                        string end = string.Empty;
                        string nullable = string.Empty;

                        // A value-type foreign key is made nullable in the emitted parameter, and
                        // its .Value is passed on. For example, "int" produces "int? DdlX" and
                        // "DdlX.Value". The string check ignores case, while the other three
                        // reference types must match exactly.
                        if (_fkColumn.SystemType.ToLower() != "string" && 
                            _fkColumn.SystemType != "System.Data.Linq.Binary" &&
                            _fkColumn.SystemType != "object" && 
                            _fkColumn.SystemType != "System.Xml.Linq.XElement")
                        {
                            nullable = "?";
                            end = ".Value";
                        }

                        // The [Control] attribute binds the first parameter to the value of the
                        // drop-down list named Ddl<FkTable>. The paging and sort parameters follow
                        // in the order the select method receives them.
                        sb.AppendLine("        public " + _table.Name + MyConstants.WordCollection + " GetGridData([Control]" + _fkColumn.SystemType + nullable + " Ddl" + _fkTable.Name + ", int maximumRows, int startRowIndex, out int totalRowCount, string sortByExpression)");
                        sb.AppendLine("        {");
                        sb.AppendLine("            return " + _table.Name + ".SelectSkipAndTakeBy" + _fkColumn.Name + "(maximumRows, " + startRowIndex + ", out totalRowCount, sortByExpression, Ddl" + _fkTable.Name + end + ");");
                        sb.AppendLine("        }");
                    }
                    else
                    {
                        sb.AppendLine("        public " + _table.Name + MyConstants.WordCollection + " GetGridData(int maximumRows, int startRowIndex, out int totalRowCount, string sortByExpression)");
                        sb.AppendLine("        {");

                        if (_gridViewType == GridViewType.Totals)
                        {
                            sb.AppendLine("            " + _table.Name + MyConstants.WordCollection + " " + _table.VariableObjCollectionName + " = " + _table.Name + ".SelectSkipAndTake(maximumRows, " + startRowIndex + ", out totalRowCount, sortByExpression);");
                            // The "n0" format writes the total count with group separators and no
                            // decimals. For example, 1234 becomes "1,234" under an English
                            // culture.
                            sb.AppendLine("            LblNumberOfRecords.Text = totalRowCount.ToString(\"n0\");");
                            sb.AppendLine("");
                            sb.AppendLine("            foreach (" + _table.Name + " " + _table.VariableObjName + " in " + _table.VariableObjCollectionName + ")");
                            sb.AppendLine("            {");

                            foreach (Column column in _table.Columns)
                            {
                                // Only decimal, money and smallmoney columns are summed into their
                                // _total<Column> members. For nullable columns the emitted code
                                // adds only rows where HasValue is true, so nulls are skipped
                                // rather than counted as zero.
                                if (column.SQLDataType == SQLType.decimalnumber || column.SQLDataType == SQLType.money || column.SQLDataType == SQLType.smallmoney)
                                {
                                    if (column.IsNullable)
                                    {
                                        sb.AppendLine("                if (" + _table.VariableObjName + "." + column.Name + ".HasValue)");
                                        sb.AppendLine("                    _total" + column.Name + " += " + _table.VariableObjName + "." + column.Name + ".Value;");
                                    }
                                    else
                                    {
                                        sb.AppendLine("                _total" + column.Name + " += " + _table.VariableObjName + "." + column.Name + ";");
                                    }
                                }
                            }

                            sb.AppendLine("            }");
                            sb.AppendLine(" ");
                            sb.AppendLine("            return " + _table.VariableObjCollectionName + ";");
                        }
                        else
                        {
                            sb.AppendLine("            return " + _table.Name + ".SelectSkipAndTake(maximumRows, " + startRowIndex + ", out totalRowCount, sortByExpression);");
                        }

                        sb.AppendLine("        }");
                    }

                    // These helpers are called only inside the ASP.NET 4.5 branch. Inline and
                    // AddEdit pages for other targets get no row-updated event or drop-down
                    // model-binding members from here.
                    if (_gridViewType == GridViewType.Inline)
                    {
                        AppendGridViewRowUpdatedEvent(sb);
                    }

                    if (_gridViewType == GridViewType.AddEdit || _gridViewType == GridViewType.Inline)
                    {
                        AppendDropDownListDataModelBinding(sb);
                    }
                }

                // The delete event is appended for Redirect, AddEdit and Inline regardless of the
                // application type.
                if (_gridViewType == GridViewType.Redirect || _gridViewType == GridViewType.AddEdit || _gridViewType == GridViewType.Inline)
                {
                    AppendObjectDataSourceDeletedEvent(sb);
                }

                if (_gridViewType == GridViewType.AddEdit)
                {
                    AppendAddEditOperations(sb);
                }

                if (_gridViewType == GridViewType.MoreInfoOnly)
                {
                    AppendMoreInfoOperations(sb);
                }

                // Totals pages not targeting ASP.NET 4.5 get no GetGridData above, so their totals
                // members come from AppendTotalsOperations instead.
                if (_gridViewType == GridViewType.Totals && _appType != ApplicationType.ASPNET45)
                {
                    AppendTotalsOperations(sb);
                }

                if (_gridViewType == GridViewType.Inline)
                {
                    AppendUpdateItemMethod(sb);
                    AppendAddNewRecordButtonEvents(sb);
                    AppendCheckImageButtonClickEvent(sb);
                    AppendAddNewRecordPrivateMethods(sb);
                }

                // Search adds its sorting, deleting, search-button and private members after the
                // shared ones. It also adds drop-down model binding, which here is not limited to
                // ASP.NET 4.5.
                if (_gridViewType == GridViewType.Search)
                {
                    AppendGridViewSortingEvent(sb);
                    AppendGridViewRowDeletingEvent(sb);
                    AppendSearchButtonEvents(sb);
                    AppendSearchPrivateMethods(sb);
                    AppendDropDownListDataModelBinding(sb);
                }

                // Closes the generated class and then the namespace. The builder's full text is
                // then written to the file in one call.
                sb.AppendLine("    }");
                sb.AppendLine("}");

                sw.Write(sb.ToString());
            }
        }

        #endregion
       
        #endregion
    }
}
