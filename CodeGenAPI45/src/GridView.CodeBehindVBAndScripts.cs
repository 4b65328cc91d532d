/*
 * Generates the Visual Basic code-behind for a grid page, plus client script and markup blocks for
 * its .aspx page, choosing what to emit from _gridViewType, _appType and flags held by the partial
 * class. GenerateCodeVB builds the whole class in one StringBuilder in a fixed order and writes it
 * to disk only at the end: Imports, class header, per-type fields and Page_Load, row events,
 * GetGridData for ASP.NET 4.5, then per-type helper groups. The other methods each append one
 * script or markup block to a caller's StringBuilder. They walk _table.Columns and resolve foreign
 * tables through Functions.GetForeignTable against _selectedTables, and column flags decide which
 * control id and which value conversion each emitted line uses.
 */
using System;
using System.IO;
using System.Text;

namespace CodeGenAPI45
{
    public partial class GridView
    {
        #region Visual Basic Files

        /// <summary>
        /// Builds the code-behind text in a fixed order, because VB needs the Imports before the
        /// Namespace and the class body between "Partial Public Class" and "End Class". Each
        /// GridViewType branch adds only the members that type's page uses. The Append*VB helpers
        /// are called near the end, so their output always lands inside the class, just before "End
        /// Class".
        /// </summary>
        private void GenerateCodeVB()
        {
            // A StreamWriter opened on this path creates the file or overwrites an existing one.
            string fullPath = _fileName + _fileExtension;
            string fileNameOnly = _fileNameOnly;
            // This is VB expression text, not a number. It is spliced into the SelectSkipAndTake
            // calls emitted in GetGridData, so the generated method passes either its own
            // startRowIndex or that value plus one.
            string startRowIndex = "startRowIndex";

            // When the flag is false, the business layer receives a value one higher: a
            // model-binding startRowIndex of 20 is passed as 21.
            if (!_isSqlVersion2012OrHigher)
                startRowIndex = "startRowIndex + 1";

            // Nothing reaches the file until sw.Write at the end. A failure while building the
            // text leaves an empty file, because the writer has already created or truncated it.
            using (StreamWriter sw = new StreamWriter(fullPath))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Imports System");

                // Imports depend on the grid type. FilterBy and ReadOnly add the BusinessObject
                // namespace only for ASPNET45, and any other type or combination gets just System
                // and the InteropServices import below.
                if (_gridViewType == GridViewType.Redirect || _gridViewType == GridViewType.AddEdit || _gridViewType == GridViewType.MoreInfoOnly)
                {
                    sb.AppendLine("Imports System.Web.UI");
                    sb.AppendLine("Imports " + _nameSpace + ".BusinessObject");
                    sb.AppendLine("Imports System.Web.Services");
                }
                else if (_gridViewType == GridViewType.Totals)
                {
                    sb.AppendLine("Imports " + _nameSpace + ".BusinessObject");
                    sb.AppendLine("Imports System.Web.UI.WebControls");
                }
                else if (_gridViewType == GridViewType.FilterBy)
                {
                    if (_appType == ApplicationType.ASPNET45)
                    {
                        sb.AppendLine("Imports System.Web.ModelBinding");
                        sb.AppendLine("Imports " + _nameSpace + ".BusinessObject");
                    }
                }
                else if (_gridViewType == GridViewType.ReadOnly)
                {
                    if (_appType == ApplicationType.ASPNET45)
                        sb.AppendLine("Imports " + _nameSpace + ".BusinessObject");
                }
                else if (_gridViewType == GridViewType.Inline)
                {
                    sb.AppendLine("Imports System.Collections.Generic");
                    sb.AppendLine("Imports System.ComponentModel.DataAnnotations");
                    sb.AppendLine("Imports System.Text");
                    sb.AppendLine("Imports System.Web.UI.WebControls");
                    sb.AppendLine("Imports " + _nameSpace + ".BusinessObject");
                }
                else if (_gridViewType == GridViewType.Search)
                {
                    sb.AppendLine("Imports System.Text"); //StringBuilder
                    sb.AppendLine("Imports System.Web.UI");
                    sb.AppendLine("Imports System.Web.UI.WebControls");
                    sb.AppendLine("Imports " + _nameSpace + ".BusinessObject");
                }

                // Always imported, because the GetGridData signatures emitted later use the
                // <Out()> attribute, which is defined in System.Runtime.InteropServices.
                sb.AppendLine("Imports System.Runtime.InteropServices");
                sb.AppendLine("");

                sb.AppendLine("Namespace " + _nameSpace);
                sb.AppendLine("    Partial Public Class " + fileNameOnly);
                sb.AppendLine("        Inherits System.Web.UI.Page");
                sb.AppendLine("");

                // Chooses the class-level members that come before the row events: total fields
                // for Totals, a Page_Load that binds dropdowns for FilterBy and AddEdit on
                // ASPNET45, and the full paging and sorting machinery for Search.
                if (_gridViewType == GridViewType.Totals)
                {
                    AppendTotalVariablesVB(sb);
                }
                else if (_gridViewType == GridViewType.FilterBy || _gridViewType == GridViewType.AddEdit)
                {
                    if (_appType == ApplicationType.ASPNET45)
                    {
                        sb.AppendLine("");
                        sb.AppendLine("        Protected Sub Page_Load(ByVal sender As Object, ByVal e As System.EventArgs) Handles Me.Load");
                        sb.AppendLine("            If Not IsPostBack Then");

                        if (_gridViewType == GridViewType.FilterBy)
                        {
                            // The FilterBy page filters on a single dropdown named "Ddl" plus the
                            // foreign table's name. The GetGridData parameter emitted later uses
                            // the same name, so model binding can read the selected value.
                            sb.AppendLine("                Ddl" + _fkTable.Name + ".DataSource = " + _fkTable.Name + ".Select" + _fkTable.Name + MyConstants.WordDropDownListData +"()");
                            sb.AppendLine("                Ddl" + _fkTable.Name + ".DataBind()");
                        }

                        if (_gridViewType == GridViewType.AddEdit)
                        {
                            // Only foreign-key columns whose foreign table is among
                            // _selectedTables and has exactly one primary key get a bound
                            // dropdown. Unresolved or composite-key foreign tables get no binding
                            // here; the add/edit script uses a Txt text box for them instead.
                            foreach (Column column in _table.Columns)
                            {
                                if (column.IsForeignKey)
                                {
                                    Table fkTable = Functions.GetForeignTable(_table, column, _selectedTables);

                                    if (fkTable != null && fkTable.PrimaryKeyCount == 1)
                                    {
                                        sb.AppendLine("                Ddl" + column.Name + ".DataSource = " + fkTable.Name + ".Select" + fkTable.Name + MyConstants.WordDropDownListData + "()");
                                        sb.AppendLine("                Ddl" + column.Name + ".DataBind()");
                                        sb.AppendLine("");
                                    }
                                }
                            }
                        }

                        sb.AppendLine("            End If");
                        sb.AppendLine("        End Sub");
                        sb.AppendLine("");
                    }
                }
                else if (_gridViewType == GridViewType.Search)
                {
                    // Search and Inline pages both declare this field; the helper methods appended
                    // for those types later can collect validation messages in it.
                    sb.AppendLine("        Private _validationErrors As String = [String].Empty");
                    sb.AppendLine("");
                    sb.AppendLine("        Protected Sub Page_Load(ByVal sender As Object, ByVal e As System.EventArgs) Handles Me.Load");
                    // On a GridView postback, __EVENTARGUMENT carries strings such as "Sort$Name"
                    // or "Page$3". SetSortImage and SetPaging each act only when their own prefix
                    // is present.
                    sb.AppendLine("            Dim parameter As String = Request(\"__EVENTARGUMENT\")");
                    sb.AppendLine("");
                    sb.AppendLine("            SetSortImage(parameter)");
                    sb.AppendLine("            SetPaging(parameter)");
                    sb.AppendLine("        End Sub");
                    sb.AppendLine("");
                    sb.AppendLine("        Private Sub SetSortImage(parameter As String)");
                    sb.AppendLine("            If Not [String].IsNullOrEmpty(parameter) AndAlso parameter.Contains(\"Sort$\") Then");
                    // For "Sort$Name", LitSortExpression becomes "Name" and the direction is
                    // cleared, ready for the If/ElseIf chain below to fill in.
                    sb.AppendLine("                LitSortExpression.Text = parameter.Replace(\"Sort$\", \"\")");
                    sb.AppendLine("                LitSortDirection.Text = [String].Empty");
                    sb.AppendLine("");
                    
                    // isSortFirstIfStatement and ifOrElseIf are passed by reference so that one If /
                    // ElseIf chain runs across both loops. Primary-key columns are emitted first,
                    // then every other column, and a single "End If" closes the chain after both
                    // loops.
                    bool isSortFirstIfStatement = true;
                    string ifOrElseIf = "If";
                    
                    foreach (Column column in _table.PrimaryKeyColumns)
                    {
                        AppendSearchSortDirection(sb, ref isSortFirstIfStatement, ref ifOrElseIf, column);
                    }

                    foreach (Column column in _table.Columns)
                    {
                        if (column.IsPrimaryKey == false)
                        {
                            AppendSearchSortDirection(sb, ref isSortFirstIfStatement, ref ifOrElseIf, column);
                        }
                    }
                    
                    sb.AppendLine("                End If");
                    sb.AppendLine("");
                    sb.AppendLine("                ' set all ImgSort images to spacer.gif");

                    // Resets the sort images in the same order as the chain above: primary-key
                    // columns first, then the rest.
                    foreach (Column column in _table.PrimaryKeyColumns)
                    {
                        AppendSearchSearchSortImageToSpacer(sb, column);
                    }

                    foreach (Column column in _table.Columns)
                    {
                        if (column.IsPrimaryKey == false)
                        {
                            AppendSearchSearchSortImageToSpacer(sb, column);
                        }
                    }

                    sb.AppendLine("            End If");
                    sb.AppendLine("        End Sub");
                    sb.AppendLine("");
                    sb.AppendLine("        Private Sub SetPaging(parameter As String)");
                    // For "Page$3", LitCurrentPage becomes "3". FillGridView and BuildPager then
                    // read the page number back from that literal.
                    sb.AppendLine("            If Not [String].IsNullOrEmpty(parameter) AndAlso parameter.Contains(\"Page$\") Then");
                    sb.AppendLine("                LitCurrentPage.Text = parameter.Replace(\"Page$\", \"\")");
                    sb.AppendLine("            End If");
                    sb.AppendLine("");
                    // The grid is refilled only when the argument differs from the one stored in
                    // ListLastParam, or when there is none. While IBtnCancelSearch is visible a
                    // search is active, so the search fill runs instead of the plain page fill.
                    sb.AppendLine("            If parameter Is Nothing Or parameter <> ListLastParam.Text Then");
                    sb.AppendLine("                If IBtnCancelSearch.Visible Then");
                    sb.AppendLine("                    FillGridViewDataSourceUsingSearch()");
                    sb.AppendLine("                Else");
                    sb.AppendLine("                    FillGridView((LitSortExpression.Text + \" \" + LitSortDirection.Text).Trim())");
                    sb.AppendLine("                    ListLastParam.Text = parameter");
                    sb.AppendLine("");
                    // VB "\" is integer division. For 95 records and PageSize 10, (94 \ 10) + 1 =
                    // 10 pages; for 100 records it is also 10; for 0 records, -1 \ 10 is 0, which
                    // gives 1 page.
                    sb.AppendLine("                    Dim pageCount As Integer = (" + _table.Name + ".GetRecordCount() - 1) \\ GridView1.PageSize + 1");
                    sb.AppendLine("                    BuildPager(pageCount)");
                    sb.AppendLine("                End If");
                    sb.AppendLine("            End If");
                    sb.AppendLine("        End Sub");
                    sb.AppendLine("");
                    sb.AppendLine("        Private Sub BuildPager(pageCount As Integer)");
                    sb.AppendLine("            Dim currentPage As Integer = Convert.ToInt32(LitCurrentPage.Text)");
                    // The pager shows blocks of ten page numbers ending at nearestTen. With
                    // nearestTen = 30 the loop below lists pages 21 to 30.
                    sb.AppendLine("            Dim nearestTen As Integer = Functions.RoundToNearestTens(currentPage)");
                    sb.AppendLine("");
                    sb.AppendLine("            Dim pager As New StringBuilder()");
                    sb.AppendLine("            pager.Append(\"<table><tr>\")");
                    sb.AppendLine("");
                    // "First" and a "..." link to the previous block appear only past the first
                    // block. For nearestTen = 30, previousPage is 20.
                    sb.AppendLine("            If nearestTen > 10 Then");
                    sb.AppendLine("                Dim previousPage As Integer = nearestTen - 10");
                    // Every pager link posts back to the control id ctl00$MainContent$GridView1
                    // with a "Page$n" argument, which Page_Load then hands to SetPaging.
                    sb.AppendLine("                pager.Append(\"<td><a href='javascript:__doPostBack(&#39;ctl00$MainContent$GridView1&#39;,&#39;Page$1&#39;)' style='color:#333333;'>< First</a></td>\")");
                    sb.AppendLine("                pager.Append(\"<td><a href='javascript:__doPostBack(&#39;ctl00$MainContent$GridView1&#39;,&#39;Page$\" & previousPage & \"&#39;)' style='color:#333333;'>...</a></td>\")");
                    sb.AppendLine("            End If");
                    sb.AppendLine("");
                    sb.AppendLine("            For i As Integer = (nearestTen - 9) To nearestTen");
                    sb.AppendLine("                If i = currentPage Then");
                    // The current page is drawn as plain text; every other page number in the
                    // block is a link.
                    sb.AppendLine("                    pager.Append(\"<td><span style='font-size:12px;'>\" & i & \"</span></td>\")");
                    sb.AppendLine("                Else");
                    sb.AppendLine("                    pager.Append(\"<td><a href='javascript:__doPostBack(&#39;ctl00$MainContent$GridView1&#39;,&#39;Page$\" & i & \"&#39;)' style='color:#333333;'>\" & i & \"</a></td>\")");
                    sb.AppendLine("                End If");
                    sb.AppendLine("");
                    // Stops the block at the last real page. With pageCount 25 and nearestTen 30,
                    // the loop ends after 25 instead of listing 26 to 30.
                    sb.AppendLine("                If nearestTen > pageCount AndAlso i = pageCount Then");
                    sb.AppendLine("                    Exit For");
                    sb.AppendLine("                End If");
                    sb.AppendLine("            Next");
                    sb.AppendLine("");
                    // For pageCount 45 and nearestTen 30, a "..." link to page 31 and a "Last >"
                    // link to page 45 are added.
                    sb.AppendLine("            If pageCount > nearestTen Then");
                    sb.AppendLine("                Dim nextPage As Integer = nearestTen + 1");
                    sb.AppendLine("                pager.Append(\"<td><a href='javascript:__doPostBack(&#39;ctl00$MainContent$GridView1&#39;,&#39;Page$\" & nextPage & \"&#39;)' style='color:#333333;'>...</a></td>\")");
                    sb.AppendLine("                pager.Append(\"<td><a href='javascript:__doPostBack(&#39;ctl00$MainContent$GridView1&#39;,&#39;Page$\" & pageCount & \"&#39;)' style='color:#333333;'>Last ></a></td>\")");
                    sb.AppendLine("            End If");
                    sb.AppendLine("");
                    sb.AppendLine("            pager.Append(\"</tr></table>\")");
                    sb.AppendLine("            LitPager.Text = pager.ToString()");
                    sb.AppendLine("        End Sub");
                    sb.AppendLine("");
                    sb.AppendLine("        Private Sub FillGridView(sortExpression As String)");
                    // Computes its own zero-based index rather than using the startRowIndex text
                    // chosen above: page 3 with PageSize 10 starts at row 20.
                    sb.AppendLine("            Dim startRowIndex As Integer = (Convert.ToInt32(LitCurrentPage.Text) - 1) * GridView1.PageSize");
                    sb.AppendLine("            GridView1.DataSource = " + _table.Name + ".SelectSkipAndTake(GridView1.PageSize, startRowIndex, sortExpression)");
                    sb.AppendLine("            GridView1.DataBind()");
                    sb.AppendLine("        End Sub");
                    sb.AppendLine("");
                }
                else if (_gridViewType == GridViewType.Inline)
                {
                    sb.AppendLine("        Private _validationErrors As String = [String].Empty");
                    sb.AppendLine("");
                }

                // Every grid type gets a RowDataBound handler. Totals adds its footer logic inside
                // it before "End Sub".
                sb.AppendLine("        Protected Sub GridView1_RowDataBound(sender As Object, e As System.Web.UI.WebControls.GridViewRowEventArgs)");
                sb.AppendLine("            Functions.GridViewRowDataBound(sender, e, 1)");

                if (_gridViewType == GridViewType.Totals)
                {
                    AppendTotalRowDataBoundVB(sb);
                }

                sb.AppendLine("        End Sub");

                // Search pages get no RowCreated handler. ReadOnly, Totals and FilterBy pass 0 as
                // the last argument, and every other type passes 1.
                if (_gridViewType != GridViewType.Search)
                {
                    sb.AppendLine("");
                    sb.AppendLine("        Protected Sub GridView1_RowCreated(sender As Object, e As System.Web.UI.WebControls.GridViewRowEventArgs)");

                    if (_gridViewType == GridViewType.ReadOnly || _gridViewType == GridViewType.Totals || _gridViewType == GridViewType.FilterBy)
                        sb.AppendLine("            Functions.GridViewRowCreated(sender, e, 0)");
                    else
                        sb.AppendLine("            Functions.GridViewRowCreated(sender, e, 1)");

                    sb.AppendLine("        End Sub");
                }

                // ASP.NET 4.5 pages other than Search get a GetGridData method whose parameters
                // (maximumRows, startRowIndex, totalRowCount by reference, sortByExpression)
                // follow the shape used by GridView model-binding select methods.
                if (_appType == ApplicationType.ASPNET45 && _gridViewType != GridViewType.Search)
                {
                    sb.AppendLine("");

                    if (_gridViewType == GridViewType.FilterBy)
                    {
                        string value = string.Empty;
                        string nullableSign = string.Empty;

                        // Value-type keys become nullable so an unselected dropdown can bind as
                        // Nothing. An Integer key yields "Integer?" here and "DdlX.Value" in the
                        // call; string, Binary, object and XElement keys keep their type and pass
                        // the parameter directly. Only the "string" comparison ignores case.
                        if (_fkColumn.SystemType.ToLower() != "string" && _fkColumn.SystemType != "System.Data.Linq.Binary" && _fkColumn.SystemType != "object" && _fkColumn.SystemType != "System.Xml.Linq.XElement")
                        {
                            nullableSign = "?";
                            value = ".Value";
                        }

                        // The <Control> attribute tells model binding to fill this parameter from
                        // the control whose id matches the parameter name, which is the Ddl
                        // control bound in Page_Load.
                        sb.AppendLine("        Public Function GetGridData(<Control> Ddl" + _fkTable.Name + " As " + _fkColumn.SystemType + nullableSign + ", maximumRows As Integer, startRowIndex As Integer, <Out()> ByRef totalRowCount As integer, sortByExpression As String) As " + _table.Name + MyConstants.WordCollection);
                        sb.AppendLine("            Return " + _table.Name + ".SelectSkipAndTakeBy" + _fkColumn.Name + "(maximumRows, " + startRowIndex + ", totalRowCount, sortByExpression, Ddl" + _fkTable.Name + value + ")");
                        sb.AppendLine("        End Function");
                    }
                    else
                    {
                        sb.AppendLine("        Public Function GetGridData(maximumRows As Integer, startRowIndex As Integer, <Out()> ByRef totalRowCount As Integer, sortByExpression As String) As " + _table.Name + MyConstants.WordCollection);

                        if (_gridViewType == GridViewType.Totals)
                        {
                            // Totals keeps the fetched page in a local so it can sum the rows
                            // before returning them. It also shows totalRowCount, which
                            // SelectSkipAndTake sets through the ByRef parameter.
                            sb.AppendLine("            Dim " + _table.VariableObjCollectionName + " As " + _table.Name + MyConstants.WordCollection + " = " + _table.Name + ".SelectSkipAndTake(maximumRows, " + startRowIndex + ", totalRowCount, sortByExpression)");
                            // The "n0" format prints the count with group separators and no
                            // decimals, for example 12345 as "12,345" in an English culture.
                            sb.AppendLine("            LblNumberOfRecords.Text = totalRowCount.ToString(\"n0\")");
                            sb.AppendLine("");
                            sb.AppendLine("            For Each " + _table.VariableObjName + " As " + _table.Name + " In " + _table.VariableObjCollectionName);

                            foreach (Column column in _table.Columns)
                            {
                                // Only decimal, money and smallmoney columns are summed, into
                                // fields named "_total" plus the column name, which the generated
                                // class must declare. Nullable columns add only rows whose
                                // HasValue is true, so Nothing values are skipped rather than
                                // added.
                                if (column.SQLDataType == SQLType.decimalnumber || column.SQLDataType == SQLType.money || column.SQLDataType == SQLType.smallmoney)
                                {
                                    if (column.IsNullable)
                                    {
                                        sb.AppendLine("                If " + _table.VariableObjName + "." + column.Name + ".HasValue Then");
                                        sb.AppendLine("                    _total" + column.Name + " += " + _table.VariableObjName + "." + column.Name + ".Value");
                                        sb.AppendLine("                End If ");
                                        sb.AppendLine("");
                                    }
                                    else
                                    {
                                        sb.AppendLine("                _total" + column.Name + " += " + _table.VariableObjName + "." + column.Name);
                                    }
                                }
                            }

                            sb.AppendLine("            Next");

                            sb.AppendLine(" ");
                            sb.AppendLine("            Return " + _table.VariableObjCollectionName);
                        }
                        else
                        {
                            sb.AppendLine("            Return " + _table.Name + ".SelectSkipAndTake(maximumRows, " + startRowIndex + ", totalRowCount, sortByExpression)");
                        }

                        sb.AppendLine("        End Function");
                    }

                    // Inline, AddEdit and Search pages use dropdown data from model binding.
                    // AddEdit and Inline receive it here only on ASPNET45, while Search receives
                    // it unconditionally in its own group below.
                    if (_gridViewType == GridViewType.Inline)
                        AppendGridViewRowUpdatedEventVB(sb);

                    if (_gridViewType == GridViewType.AddEdit || _gridViewType == GridViewType.Inline)
                        AppendDropDownListDataModelBindingVB(sb);
                }

                // The ObjectDataSource deleted handler is added for Redirect, AddEdit and Inline
                // whatever the application type.
                if (_gridViewType == GridViewType.Redirect || _gridViewType == GridViewType.AddEdit || _gridViewType == GridViewType.Inline)
                    AppendObjectDataSourceDeletedEventVB(sb);

                // Picks at most one group of type-specific members. Totals gets its group only
                // when the application is not ASPNET45; on ASPNET45 its totals come from
                // GetGridData above.
                if (_gridViewType == GridViewType.AddEdit)
                    AppendAddEditOperationsVB(sb);
                else if (_gridViewType == GridViewType.MoreInfoOnly)
                    AppendMoreInfoOperationsVB(sb);
                else if (_gridViewType == GridViewType.Totals && _appType != ApplicationType.ASPNET45)
                    AppendTotalsOperations(sb);
                else if (_gridViewType == GridViewType.Inline)
                {
                    AppendUpdateItemMethodVB(sb);
                    AppendAddNewRecordButtonEventsVB(sb);
                    AppendCheckImageButtonClickEventVB(sb);
                    AppendAddNewRecordPrivateMethodsVB(sb);
                }
                else if (_gridViewType == GridViewType.Search)
                {
                    AppendGridViewSortingEventVB(sb);
                    AppendGridViewRowDeletingEventVB(sb);
                    AppendSearchButtonEventsVB(sb);
                    AppendSearchPrivateMethodsVB(sb);
                    AppendDropDownListDataModelBindingVB(sb);
                }

                sb.AppendLine("    End Class");
                sb.AppendLine("End Namespace");
                // The complete text is written in one call, and disposing the writer in the using
                // block flushes and closes the file.
                sw.Write(sb.ToString());
            }
        }

        /// <summary>
        /// Emits a delete-confirmation initializer only for non-ASPNET45 applications; for ASPNET45
        /// nothing is appended.
        /// </summary>
        private void AppendJavaScriptForAdminOnly(StringBuilder sb)
        {
            if (_appType != ApplicationType.ASPNET45)
            {
                sb.AppendLine("    <script type=\"text/javascript\">");
                sb.AppendLine("        $(function () {");
                sb.AppendLine("            InitializeDeleteConfirmation();");
                sb.AppendLine("        });");
                sb.AppendLine("    </script>");
            }
        }

        private void AppendJavaScriptForAddEdit(StringBuilder sb)
        {
            // isDateFound is computed only when jQuery validation is off, and the later check uses
            // it to decide whether date pickers are needed.
            bool isDateFound = false;
            // The default web-method address is the table's web page plus "/Get" and the table
            // name; the script posts to it when loading a record for editing.
            string urlAndMethod = _table.Name + MyConstants.WordWeb + MyConstants.WordDotAspx + "/Get" + _table.Name;

            if (_isUseJQueryValidation == false)
            {
                foreach (Column column in _table.Columns)
                {
                    if (column.SystemTypeNative == "DateTime")
                    {
                        isDateFound = true;
                        break;
                    }
                }
            }

            // When the flag is false, the address is rebuilt with the add/edit prefix from
            // _organizeWebForm instead of the default web page name.
            if (_isOrganizeGeneratedWebForms == false)
            {
                urlAndMethod = _organizeWebForm.PrefixForCheckedWebFormGridViewAddEdit + _table.Name + MyConstants.WordDotAspx + "/Get" + _table.Name;
            }

            sb.AppendLine("    <script type=\"text/javascript\">");
            // GetNameWithSpaces turns the table name into the dialog title shown by the add/edit
            // script.
            sb.AppendLine("        var addEditTitle = \"" + Functions.GetNameWithSpaces(_table.Name) + "\";");
            sb.AppendLine("        var urlAndMethod = \"" + urlAndMethod + "\";");
            sb.AppendLine("");
            sb.AppendLine("        $(function () {");

            // Either way the result is one InitializeDatePicker call per DateTime column, matched
            // by an id ending in that column's WebControlID.
            if ((_isUseJQueryValidation == false && isDateFound != false) || _isUseJQueryValidation)
            {
                foreach (Column column in _table.Columns)
                {
                    if (column.SystemTypeNative == "DateTime")
                    {
                        sb.AppendLine("            InitializeDatePicker(\"input[id$=" + column.WebControlID + "]\");");
                    }
                }
            }

            if (_appType != ApplicationType.ASPNET45)
                sb.AppendLine("            InitializeDeleteConfirmation();");

            sb.AppendLine("            InitializeAddEditRecord();");
            sb.AppendLine("            InitializeToolTip();");

            if (_isUseJQueryValidation)
                sb.AppendLine("            InitializeValidation();");

            sb.AppendLine("        });");


            sb.AppendLine("");
            // clearFields resets the form before a new record is added. It undoes what
            // assignRetrievedItems does for editing, re-enabling the primary-key inputs that the
            // edit path disables.
            sb.AppendLine("        function clearFields() {");

            Table fkTable;

            foreach (Column column in _table.Columns)
            {
                fkTable = null;

                // fkTable is reset for each column, so a non-foreign-key column never sees the
                // previous column's foreign table.
                if (column.IsForeignKey)
                    fkTable = Functions.GetForeignTable(_table, column, _selectedTables);

                // Primary-key inputs are re-enabled so a new record's key can be typed. A key that
                // is also a foreign key uses its WebControlID control when the foreign table has
                // one primary key, and the Txt text box otherwise, matching the Page_Load dropdown
                // binding rule.
                if (column.IsPrimaryKey)
                {
                    if (column.IsForeignKey)
                    {
                        if (fkTable != null && fkTable.PrimaryKeyCount == 1)
                            sb.AppendLine("\t        $(\"#<%=" + column.WebControlID + ".ClientID %>\").attr('disabled', false);");
                        else
                            sb.AppendLine("\t        $(\"#<%=Txt" + column.Name + ".ClientID %>\").attr('disabled', false);");
                    }
                    else
                    {
                        sb.AppendLine("\t        $(\"#<%=" + column.WebControlID + ".ClientID %>\").attr('disabled', false);");
                    }
                }

                // Foreign keys are always cleared and bit columns unchecked unless computed. Other
                // columns are cleared unless flagged IsIdentity, IsComputed, IsUniqueIdWithNewId
                // or IsDateWithGetDate, so those inputs keep their value.
                if (column.IsForeignKey)
                {
                    if (fkTable != null && fkTable.PrimaryKeyCount == 1)
                        sb.AppendLine("            $(\"#<%=" + column.WebControlID + ".ClientID %>\").val('');");
                    else
                        sb.AppendLine("            $(\"#<%=Txt" + column.Name + ".ClientID %>\").val('');");
                }
                else if (column.SQLDataType == SQLType.bit && !column.IsComputed)
                    sb.AppendLine("            $(\"#<%=" + column.WebControlID + ".ClientID %>\").attr('checked', false);");
                else if (!column.IsIdentity && !column.IsComputed && !column.IsUniqueIdWithNewId && !column.IsDateWithGetDate)
                    sb.AppendLine("            $(\"#<%=" + column.WebControlID + ".ClientID %>\").val('');");
            }

            sb.AppendLine("        }");

            sb.AppendLine("");
            // assignRetrievedItems copies the fields of msg.d, the object returned by the Get web
            // method, into the form controls.
            sb.AppendLine("        function assignRetrievedItems(msg) {");

            Table fkTable2;

            foreach (Column column in _table.Columns)
            {
                fkTable2 = null;

                if (column.IsForeignKey)
                    fkTable2 = Functions.GetForeignTable(_table, column, _selectedTables);

                // Each primary key is kept in a hidden Hfld field and its visible input is
                // disabled, so editing cannot change which record is saved.
                if (column.IsPrimaryKey)
                {
                    sb.AppendLine("\t        $(\"#<%=Hfld" + column.Name + ".ClientID %>\").val(msg.d." + column.Name + ");");

                    if (column.IsForeignKey)
                    {
                        if (fkTable2 != null && fkTable2.PrimaryKeyCount == 1)
                            sb.AppendLine("\t        $(\"#<%=" + column.WebControlID + ".ClientID %>\").attr('disabled', true);");
                        else
                            sb.AppendLine("\t        $(\"#<%=Txt" + column.Name + ".ClientID %>\").attr('disabled', true);");
                    }
                    else
                    {
                        sb.AppendLine("\t        $(\"#<%=" + column.WebControlID + ".ClientID %>\").attr('disabled', true);");
                    }
                }

                // The branch order matters. A DateTime foreign key must hit this test first,
                // because the plain foreign-key branch would skip ConvertToDate.
                if (column.IsForeignKey && (column.SystemTypeNative.ToLower() == "datetime"))
                {
                    sb.AppendLine("            $(\"#<%=" + column.WebControlID + ".ClientID %>\").val(ConvertToDate(msg.d." + column.Name + "));");
                }
                else if (column.IsForeignKey)
                {
                    if (fkTable2 != null && fkTable2.PrimaryKeyCount == 1)
                        sb.AppendLine("            $(\"#<%=" + column.WebControlID + ".ClientID %>\").val(ConvertNullToString(msg.d." + column.Name + "));");
                    else
                        sb.AppendLine("            $(\"#<%=Txt" + column.Name + ".ClientID %>\").val(ConvertNullToString(msg.d." + column.Name + "));");
                }
                else if (column.IsDateOrTimeField && !column.IsComputed && !column.IsDateWithGetDate)
                {
                    sb.AppendLine("            $(\"#<%=" + column.WebControlID + ".ClientID %>\").val(ConvertToDate(msg.d." + column.Name + "));");
                }
                else if (column.SQLDataType == SQLType.bit && !column.IsComputed)
                {
                    // Bit columns set the checked state; ConvertNullToFalse keeps a null bit from
                    // being passed as the checked value.
                    sb.AppendLine("            $(\"#<%=" + column.WebControlID + ".ClientID %>\").attr('checked', ConvertNullToFalse(msg.d." + column.Name + "));");
                }
                else if (!column.IsIdentity || column.IsPrimaryKey)
                {
                    if (column.IsIdentity && column.IsPrimaryKey)
                    {
                        sb.AppendLine("            $(\"#<%=" + column.WebControlID + ".ClientID %>\").val(ConvertNullToString(msg.d." + column.Name + "));");
                    }
                    else if (!column.IsIdentity && !column.IsComputed && !column.IsUniqueIdWithNewId && !column.IsDateWithGetDate)
                    {
                        sb.AppendLine("            $(\"#<%=" + column.WebControlID + ".ClientID %>\").val(ConvertNullToString(msg.d." + column.Name + "));");
                    }
                }
            }

            sb.AppendLine("        }");

            sb.AppendLine("    </script>");
        }

        /// <summary>
        /// Builds the script for the read-only details panel that AppendMoreInfoOnRecord emits. The
        /// ids inpClose and divMoreInfo must match that markup.
        /// </summary>
        private void AppendJavaScriptForMoreInfo(StringBuilder sb)
        {
            sb.AppendLine("    <script type=\"text/javascript\">");
            sb.AppendLine("        $(function () {");
            sb.AppendLine("            InitializeToolTip();");
            sb.AppendLine("");
            sb.AppendLine("            $(\"#inpClose\").click(function () {");
            sb.AppendLine("                var options = {};");
            // jQuery UI's "blind" effect hides the panel over 300 milliseconds; returning false
            // stops the button's default action.
            sb.AppendLine("                $(\"#divMoreInfo\").hide('blind', options, 300);");
            sb.AppendLine("                return false;");
            sb.AppendLine("            });");
            sb.AppendLine("        });");

            sb.AppendLine("");
            sb.AppendLine("        function assignRetrievedItems(msg) {");

            string webControlID;

            // Unlike the add/edit script, every column is filled here, including identity,
            // computed and key columns, because the panel only displays values.
            foreach (Column column in _table.Columns)
            {
                if (column.IsForeignKey && (column.SystemTypeNative.ToLower() == "datetime"))
                {
                    // Foreign-key columns take their control id from Functions.GetWebControlID
                    // with true as the last argument, rather than from column.WebControlID.
                    webControlID = Functions.GetWebControlID(_table, column, _selectedTables, true);
                    sb.AppendLine("            $(\"#<%=" + webControlID + ".ClientID %>\").val(ConvertToDate(msg.d." + column.Name + "));");
                }
                else if (column.IsForeignKey)
                {
                    webControlID = Functions.GetWebControlID(_table, column, _selectedTables, true);
                    sb.AppendLine("            $(\"#<%=" + webControlID + ".ClientID %>\").val(ConvertNullToString(msg.d." + column.Name + "));");
                }
                else if (column.SystemTypeNative.ToLower() == "datetime")
                {
                    // Non-foreign-key DateTime columns are always addressed as Txt plus the column
                    // name, whatever their WebControlID is.
                    sb.AppendLine("            $(\"#<%=Txt" + column.Name + ".ClientID %>\").val(ConvertToDate(msg.d." + column.Name + "));");
                }
                else if (column.SQLDataType == SQLType.bit)
                {
                    sb.AppendLine("            $(\"#<%=" + column.WebControlID + ".ClientID %>\").attr('checked', ConvertNullToFalse(msg.d." + column.Name + "));");
                }
                else
                {
                    sb.AppendLine("            $(\"#<%=" + column.WebControlID + ".ClientID %>\").val(ConvertNullToString(msg.d." + column.Name + "));");
                }
            }

            sb.AppendLine("        }");

            sb.AppendLine("    </script>");
        }

        /// <summary>
        /// The read-only page only initializes tooltips and exposes urlAndMethod. It always uses
        /// the default web page name, without the _organizeWebForm prefix used by the add/edit
        /// script.
        /// </summary>
        private void AppendJavaScriptForReadOnly(StringBuilder sb)
        {
            sb.AppendLine("    <script type=\"text/javascript\">");
            sb.AppendLine("        var urlAndMethod = \"" + _table.Name + MyConstants.WordWeb + MyConstants.WordDotAspx + "/Get" + _table.Name + "\";");
            sb.AppendLine("");
            sb.AppendLine("        $(function () {");
            sb.AppendLine("            InitializeToolTip();");
            sb.AppendLine("        });");
            sb.AppendLine("    </script>");
        }

        /// <summary>
        /// Totals and FilterBy pages only need tooltips initialized.
        /// </summary>
        private void AppendJavaScriptForTotalsAndFilterBy(StringBuilder sb)
        {
            sb.AppendLine("    <script type=\"text/javascript\">");
            sb.AppendLine("        $(function () {");
            sb.AppendLine("            InitializeToolTip();");
            sb.AppendLine("        });");
            sb.AppendLine("    </script>");
        }

        /// <summary>
        /// Emits the hidden details panel filled by assignRetrievedItems from
        /// AppendJavaScriptForMoreInfo. It starts with display: none and is hidden again by the
        /// inpClose handler.
        /// </summary>
        private void AppendMoreInfoOnRecord(StringBuilder sb)
        {
            sb.AppendLine("    <div id=\"divMoreInfo\" class=\"ui-widget-content\" style=\"display: none; width: 600px; padding: 0px 10px 20px 10px;\">");
            sb.AppendLine("        <h3 id=\"h3MoreInfo\" class=\"ui-widget-header\">" + _table.Name + " Details</h3>");
            sb.AppendLine("        <table>");

            // One three-cell row per column: the spaced name, an empty spacer cell, and the
            // column's read-only control.
            foreach (Column column in _table.Columns)
            {
                sb.AppendLine("\t        <tr>");
                sb.AppendLine("\t\t        <td>" + column.NameWithSpaces + ":</td>");
                sb.AppendLine("                <td></td>");
                sb.AppendLine("\t\t        <td>" + column.WebControlReadOnly + "</td>");
                sb.AppendLine("\t        </tr>");
            }

            sb.AppendLine("\t        <tr>");
            sb.AppendLine("\t\t        <td colspan=\"2\"></td>");
            // The colspan of 2 lines the Close button up under the third cell, the one holding the
            // controls.
            sb.AppendLine("\t\t        <td><input id=\"inpClose\" type=\"button\" value=\"Close\" /></td>");
            sb.AppendLine("\t        </tr>");

            sb.AppendLine("        </table> ");
            sb.AppendLine("    </div>");
            sb.AppendLine("    <br />");
        }

        #endregion
    }
}
