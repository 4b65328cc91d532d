/*
 * Writes master-detail web forms for one parent table: a page and a C# or VB code-behind for each
 * table in _selectedTables that references it by a foreign key. The constructor does all the work
 * by calling Generate. Generate reads the foreign key rows from _referencedTables and keeps those
 * that point at this table. For each referencing table found, it sets _referencingTable and calls
 * GenerateWebForm, then GenerateCodeCS or GenerateCodeVB. GenerateWebForm must run first, since it
 * sets _fileName and _fileNameOnly, which the code-behind methods read. Each page lists the parent
 * rows in a jQuery accordion, and each panel holds a GridView of child rows. These are bound by
 * model binding for ApplicationType.ASPNET45 and through an ObjectDataSource otherwise.
 */
using System;
using System.Text;
using System.Data;
using System.IO;
using CodeGenAPI45.Enum;

namespace CodeGenAPI45
{
    public class GridViewAccordion
    {
        private Table _table;
        private Tables _selectedTables;
        private DataTable _referencedTables;
        private string _fileExtension;
        private string _nameSpace;
        private string _directory;
        private CodeGenAPI45.Enum.Language _language;
        private string _languageAbbreviation;
        private GridViewStyle _gridViewStyle;
        private string _gridViewSkinId;

        /// <summary>
        /// The child table of the page being written; Generate resets it to null before each
        /// foreign key row and sets it when the row is used.
        /// </summary>
        private Table _referencingTable;
        private string _referencingColumnName;
        private bool _isOrganizeGeneratedWebForms;
        private string _fileName;
        private string _fileNameOnly;
        private OrganizeWebForm _organizeWebForm;
        private ApplicationType _appType;
        private string _masterPageName;
        private string _headContentPlaceHolderName;
        private string _mainContentPlaceHolderName;
        StringBuilder _delimitedForeignKeyTableNames = new StringBuilder();
        /// <summary>
        /// Prefix of the script path on pages without ASPNET45. It stays ../ when
        /// _isOrganizeGeneratedWebForms is set and becomes empty otherwise, so the script is looked
        /// for in a Scripts folder one level above the page, or beside it.
        /// </summary>
        private string _dotDotSlash = "../";

        public GridViewAccordion() { }

        /// <summary>
        /// Stores the settings and picks master page and placeholder names for the application
        /// type, then generates and writes every page at once. A backslash is appended to path, so
        /// file names are joined straight onto it. _gridViewSkinId is GridView followed by the
        /// style's name.
        /// </summary>
        public GridViewAccordion(GridViewStyle gridViewStyle, Table table, Tables selectedTables, DataTable referencedTables, string fileExtension, string nameSpace, Enum.Language language, string languageAbbreviation, string path, OrganizeWebForm organizeWebForm, bool isOrganizeGeneratedWebForms, ApplicationType appType)
        {
            _gridViewStyle = gridViewStyle;
            _gridViewSkinId = "GridView" + _gridViewStyle.ToString();
            _table = table;
            _selectedTables = selectedTables;
            _referencedTables = referencedTables;
            _fileExtension = fileExtension;
            _nameSpace = nameSpace;
            _directory = path + "\\";
            _language = language;
            _languageAbbreviation = languageAbbreviation;
            _referencingTable = null;
            _isOrganizeGeneratedWebForms = isOrganizeGeneratedWebForms;
            _organizeWebForm = organizeWebForm;
            _appType = appType;
            _masterPageName = "MasterPage";
            _headContentPlaceHolderName = "head";
            _mainContentPlaceHolderName = "ContentPlaceHolder1";
            // These names must match the master page's placeholders, since each asp:Content is
            // tied to one by ContentPlaceHolderID.
            if (_appType == ApplicationType.ASPNET45)
            {
                _masterPageName = "Site";
                _headContentPlaceHolderName = "HeadContent";
                _mainContentPlaceHolderName = "MainContent";
            }
            Generate();
        }

        private void Generate()
        {
            // Only a table with exactly one primary key column gets pages, because the generated
            // code passes that single key, FirstPrimaryKeyName, from the hidden field to the child
            // query. Any other count writes nothing.
            if (_table.PrimaryKeyCount == 1)
            {
                StringBuilder tablesCheckedInCaseTablesHasMultipleForeignKeysToOneTable = new StringBuilder();

                if (_referencedTables != null)
                {
                    if (_referencedTables.Rows.Count > 0)
                    {
                        string referencingTableOwner;
                        string referencingTableName;
                        string referencingColumnName;

                        foreach (DataRow row in _referencedTables.Rows)
                        {
                            _referencingTable = null;
                            // Each row describes one foreign key by column index. Columns 4 and 5
                            // must equal this table's OwnerOriginal and NameOriginal. Columns 1, 2
                            // and 3 give the referencing owner, table and column, converted to
                            // Pascal case before the lookup.
                            if (_table.OwnerOriginal == row[4].ToString() && _table.NameOriginal == row[5].ToString())
                            {
                                referencingTableOwner = Functions.ConvertToPascal(row[1].ToString());
                                referencingTableName = Functions.ConvertToPascal(row[2].ToString());
                                referencingColumnName = Functions.ConvertToPascal(row[3].ToString());

                                // The page name depends only on the referencing table and this
                                // table, so a second foreign key from the same referencing table
                                // would write to the same files. Only the first such key gets a
                                // page. Names are recorded with a trailing comma in one plain
                                // string, and compared whole, so Suppliers is not taken for the
                                // PreferredSuppliers already recorded.
                                if (!Functions.IsInCommaDelimitedList(tablesCheckedInCaseTablesHasMultipleForeignKeysToOneTable, referencingTableName))
                                {
                                    // A referencing table that is not among the selected tables
                                    // yields null and gets no page. It is not recorded either, so
                                    // a later row for it is looked up again.
                                    _referencingTable = Functions.GetTableFromSelectedTables(referencingTableOwner, referencingTableName, _selectedTables);
                                    if (_referencingTable != null)
                                    {
                                        _referencingColumnName = referencingColumnName;
                                        GenerateWebForm();
                                        if (_language == Enum.Language.CSharp)
                                        {
                                            GenerateCodeCS();
                                        }
                                        else
                                        {
                                            GenerateCodeVB();
                                        }
                                        tablesCheckedInCaseTablesHasMultipleForeignKeysToOneTable.Append(referencingTableName + ",");
                                    }

                                }
                            }

                        }
                    }
                }

            }
        }

        /// <summary>
        /// Sets _fileName, the page's full path, and _fileNameOnly, the class name used in the page
        /// directive and by the code-behind. Example: child Products and parent Categories give
        /// ProductsByCategories plus MyConstants.WordWeb when _isOrganizeGeneratedWebForms is set.
        /// Otherwise they give PrefixForCheckedWebFormGridViewGrouping plus ProductsByCategories.
        /// In both cases the file name adds MyConstants.WordDotAspx.
        /// </summary>
        private void GenerateWebForm()
        {
            if (_isOrganizeGeneratedWebForms)
            {
                _fileName = _directory + _referencingTable.Name + "By" + _table.Name + MyConstants.WordWeb + MyConstants.WordDotAspx;
                _fileNameOnly = _referencingTable.Name + "By" + _table.Name + MyConstants.WordWeb;
            }
            else
            {
                string prefix = _organizeWebForm.PrefixForCheckedWebFormGridViewGrouping;
                _fileName = _directory + prefix + _referencingTable.Name + "By" + _table.Name + MyConstants.WordDotAspx;
                _fileNameOnly = prefix + _referencingTable.Name + "By" + _table.Name;
                _dotDotSlash = string.Empty;
            }


            // StreamWriter creates the file or overwrites an existing one; the page is built in sb
            // and written in one call at the end.
            using (StreamWriter sw = new StreamWriter(_fileName))
            {
                StringBuilder sb = new StringBuilder();

                // CodeFile is _fileNameOnly + WordDotAspx + _fileExtension, which is the file that
                // GenerateCodeCS and GenerateCodeVB write. Inherits is _nameSpace plus
                // _fileNameOnly, the partial class they declare. Changing either side means
                // changing the other.
                sb.AppendLine("<%@ Page Title=\"" + _referencingTable.Name + " By " + _table.Name + "\" Language=\"" + _languageAbbreviation + "\" MasterPageFile=\"~/" + _masterPageName + ".master\" AutoEventWireup=\"true\" CodeFile=\"" + _fileNameOnly + MyConstants.WordDotAspx + _fileExtension + "\" Inherits=\"" + _nameSpace + "." + _fileNameOnly + "\" %>");
                sb.AppendLine("");
                sb.AppendLine("<asp:Content ID=\"Content1\" ContentPlaceHolderID=\"" + _headContentPlaceHolderName + "\" Runat=\"Server\">");
                // ASPNET45 pages load the accordion script through Scripts.Render with an app-root
                // path; other pages use a plain relative script tag built from _dotDotSlash.
                if (_appType == ApplicationType.ASPNET45)
                {
                    sb.AppendLine("    <%: Scripts.Render(\"~/Scripts/gridview-accordion-script.js\") %>");
                }
                else
                {
                    sb.AppendLine("    <script src=\"" + _dotDotSlash + "Scripts/gridview-accordion-script.js\" type=\"text/javascript\"></script>");
                }
                sb.AppendLine("    <script type=\"text/javascript\">");
                // On document ready, jQuery UI turns #divItems into an accordion. The repeater
                // writes an h3 and a div per parent row as its direct children, so each h3 becomes
                // a header and the div after it becomes its panel.
                sb.AppendLine("        $(function () {");
                sb.AppendLine("            $(\"#divItems\").accordion();");
                sb.AppendLine("        });");
                sb.AppendLine("    </script>");
                sb.AppendLine("</asp:Content>");
                sb.AppendLine("");
                sb.AppendLine("<asp:Content ID=\"Content2\" ContentPlaceHolderID=\"" + _mainContentPlaceHolderName + "\" Runat=\"Server\">");
                AppendMasterDetailGridViewContent(sb);
                sb.AppendLine("</asp:Content>");

                sw.Write(sb.ToString());
            }
        }

        /// <summary>
        /// Writes the code-behind at _fileName + _fileExtension, next to the page. GetRepeaterData
        /// feeds the repeater with every parent row, and GetGridData feeds each nested GridView
        /// with the children of one parent.
        /// </summary>
        private void GenerateCodeCS()
        {
            string fileName = _fileName + _fileExtension;
            string fileNameOnly = _fileNameOnly;
            using (StreamWriter sw = new StreamWriter(fileName))
            {
                StringBuilder sb = new StringBuilder();

                // The key parameter is made nullable so the bound value can arrive as null, in
                // which case GetGridData returns null instead of querying. A string key gets no ?
                // and is tested with IsNullOrEmpty instead of HasValue. Example: key CategoryId of
                // type Int32 gives the parameter Int32? HfCategoryId and the argument
                // (Int32)HfCategoryId.Value.
                string nullableDataType = "?";
                string gridViewKeyValue = "(" + _table.FirstPrimaryKeySystemType + ")Hf" + _table.FirstPrimaryKeyName + ".Value";
                string isParentKeyValid = "if (Hf" + _table.FirstPrimaryKeyName + ".HasValue)";
                if (_table.FirstPrimaryKeySystemType.ToLower() == "string")
                {
                    nullableDataType = string.Empty;
                    gridViewKeyValue = "Hf" + _table.FirstPrimaryKeyName;
                    isParentKeyValid = "if (!String.IsNullOrEmpty(Hf" + _table.FirstPrimaryKeyName + "))";
                }

                sb.AppendLine("using System;");
                sb.AppendLine("using System.Web.ModelBinding;");
                sb.AppendLine("using " + _nameSpace + ".BusinessObject;");
                sb.AppendLine("");
                sb.AppendLine("namespace " + _nameSpace);
                sb.AppendLine("{");
                sb.AppendLine("    public partial class " + fileNameOnly + " : System.Web.UI.Page");
                sb.AppendLine("    {");
                // Wired by the onrowdatabound attribute written in
                // AppendMasterDetailGridViewContent, so the handler names must match.
                sb.AppendLine("        protected void GridView1_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)");
                sb.AppendLine("        {");
                sb.AppendLine("            Functions.GridViewRowDataBound(sender, e, 1);");
                sb.AppendLine("        }");
                sb.AppendLine("");
                sb.AppendLine("        public " + _table.Name + MyConstants.WordCollection + " GetRepeaterData()");
                sb.AppendLine("        {");
                sb.AppendLine("            return " + _table.Name + ".SelectAll();");
                sb.AppendLine("        }");
                sb.AppendLine("");
                // [Control] with no ID binds the parameter to the control whose ID equals the
                // parameter name. That is why the parameter is Hf plus the key name, the ID of the
                // HiddenField that each repeater item writes.
                sb.AppendLine("        public " + _referencingTable.Name + MyConstants.WordCollection + " GetGridData([Control]" + _table.FirstPrimaryKeySystemType + nullableDataType + " Hf" + _table.FirstPrimaryKeyName + ")");
                sb.AppendLine("        {");
                sb.AppendLine("            " + isParentKeyValid);
                sb.AppendLine("                return " + _referencingTable.Name + ".Select" + _referencingTable.Name + MyConstants.WordCollection + "By" + _table.Name + "(" + gridViewKeyValue + ");");
                sb.AppendLine("            else");
                sb.AppendLine("                return null;");
                sb.AppendLine("        }");
                sb.AppendLine("    }");
                sb.AppendLine("}");

                sw.Write(sb.ToString());
            }
        }

        private void GenerateCodeVB()
        {
            string fileName = _fileName + _fileExtension;
            string fileNameOnly = _fileNameOnly;
            using (StreamWriter sw = new StreamWriter(fileName))
            {
                StringBuilder sb = new StringBuilder();

                string nullableDataType = "?";
                // VB converts the key with Convert.To plus FirstPrimaryKeySystemTypeNative instead
                // of a cast. For example, native type Int32 gives
                // Convert.ToInt32(HfCategoryId.Value).
                string gridViewKeyValue = "Convert.To" + _table.FirstPrimaryKeySystemTypeNative + "(Hf" + _table.FirstPrimaryKeyName + ".Value)";
                string isParentKeyValid = "If Hf" + _table.FirstPrimaryKeyName + ".HasValue Then";
                // Convert has no ToGuid, and the nullable Guid's value is a Guid already.
                if (_table.FirstPrimaryKeySystemTypeNative.ToLower() == "guid")
                {
                    gridViewKeyValue = "Hf" + _table.FirstPrimaryKeyName + ".Value";
                }
                if (_table.FirstPrimaryKeySystemType.ToLower() == "string")
                {
                    nullableDataType = string.Empty;
                    gridViewKeyValue = "Hf" + _table.FirstPrimaryKeyName;
                    isParentKeyValid = "If Not [String].IsNullOrEmpty(Hf" + _table.FirstPrimaryKeyName + ") Then";
                }

                sb.AppendLine("Imports System");
                sb.AppendLine("Imports System.Web.ModelBinding");
                sb.AppendLine("Imports " + _nameSpace + ".BusinessObject");
                sb.AppendLine("");
                sb.AppendLine("Namespace " + _nameSpace + "");
                sb.AppendLine("    Partial Public Class " + fileNameOnly + "");
                sb.AppendLine("        Inherits System.Web.UI.Page");
                sb.AppendLine("");
                sb.AppendLine("        Protected Sub GridView1_RowDataBound(sender As Object, e As System.Web.UI.WebControls.GridViewRowEventArgs)");
                sb.AppendLine("            Functions.GridViewRowDataBound(sender, e, 1)");
                sb.AppendLine("        End Sub");
                sb.AppendLine("");
                sb.AppendLine("        Public Function GetRepeaterData() As " + _table.Name + MyConstants.WordCollection + "");
                sb.AppendLine("            Return " + _table.Name + ".SelectAll()");
                sb.AppendLine("        End Function");
                sb.AppendLine("");
                sb.AppendLine("        Public Function GetGridData(<Control> Hf" + _table.FirstPrimaryKeyName + " As " + _table.FirstPrimaryKeySystemType + nullableDataType + ") As " + _referencingTable.Name + MyConstants.WordCollection + "");
                sb.AppendLine("            " + isParentKeyValid);
                sb.AppendLine("                Return " + _referencingTable.Name + ".Select" + _referencingTable.Name + MyConstants.WordCollection + "By" + _table.Name + "(" + gridViewKeyValue + ")");
                sb.AppendLine("            Else");
                sb.AppendLine("                Return Nothing");
                sb.AppendLine("            End If");
                sb.AppendLine("        End Function");
                sb.AppendLine("    End Class");
                sb.AppendLine("End Namespace");

                sw.Write(sb.ToString());
            }
        }

        /// <summary>
        /// Writes the main content: a div with id divItems, matched by the accordion script,
        /// holding a repeater of parent rows with a GridView of child rows in each item. The header
        /// shows the column returned by Functions.GetNextNonPrimaryKeyColumnForDesc, then the child
        /// count in brackets.
        /// </summary>
        private void AppendMasterDetailGridViewContent(StringBuilder sb)
        {
            Column picklistColumn = Functions.GetNextNonPrimaryKeyColumnForDesc(_table);
            string cellPadding = "4";
            // ASPNET45 uses model binding: the repeater is typed by ItemType and filled by
            // GetRepeaterData. Each item's HiddenField carries the parent key to GetGridData
            // through its [Control] parameter. The <%#: form HTML-encodes what it writes.
            if (_appType == ApplicationType.ASPNET45)
            {
                cellPadding = "8";
                sb.AppendLine("    <div id=\"divItems\">");
                sb.AppendLine("        <asp:Repeater ID=\"Repeater1\" ItemType=\"" + _nameSpace + "." + MyConstants.WordBusinessObject + "." + _table.Name + "\" SelectMethod=\"GetRepeaterData\" runat=\"server\">");
                sb.AppendLine("            <ItemTemplate>");
                sb.AppendLine("                <h3><a href=\"#\">" + picklistColumn.NameWithSpaces + ": <%#: Item." + picklistColumn.Name + " %> (<%#: Item." + _referencingTable.Name + MyConstants.WordCollection + ".Value.Count %>)</a><asp:HiddenField ID=\"Hf" + _table.FirstPrimaryKeyName + "\" Value=\"<%#: Item." + _table.FirstPrimaryKeyName + " %>\" runat=\"server\" /></h3>");
                sb.AppendLine("                <div>");
                sb.AppendLine("                   <asp:GridView ID=\"GridView1\" runat=\"server\" SelectMethod=\"GetGridData\"");
                sb.AppendLine("                        AutoGenerateColumns=\"False\" SkinID=\"" + _gridViewSkinId + "NoPagingNoSorting\"");
                sb.AppendLine("                        CellPadding=\"" + cellPadding + "\" ForeColor=\"Black\" GridLines=\"Both\" CssClass=\"gridviewGridLines\"");
                sb.AppendLine("                        onrowdatabound=\"GridView1_RowDataBound\">");
                sb.AppendLine("                        <Columns>");
                // One field per child column, taken as ready-made markup from
                // GridViewColumnFieldNoSortNoHyperLink.
                foreach (Column column in _referencingTable.Columns)
                {
                    sb.AppendLine("                            " + column.GridViewColumnFieldNoSortNoHyperLink);
                }
                sb.AppendLine("                        </Columns>");
                sb.AppendLine("                    </asp:GridView>");
                sb.AppendLine("                </div>");
                sb.AppendLine("            </ItemTemplate>");
                sb.AppendLine("        </asp:Repeater>");
                sb.AppendLine("    </div>");
            }
            else
            {
                // Here the repeater is bound to ObjectDataSource1, which calls SelectAll on the
                // parent business object. Each nested GridView takes its rows from Eval of the
                // item's child collection Value, so no code-behind query runs per parent. Paging
                // and sorting are switched off in the markup, the SkinID has no suffix, and the
                // cell padding stays 4.
                sb.AppendLine("    <div id=\"divItems\">");
                sb.AppendLine("        <asp:Repeater ID=\"Repeater1\" DataSourceID=\"ObjectDataSource1\" runat=\"server\">");
                sb.AppendLine("            <ItemTemplate>");
                sb.AppendLine("                <h3><a href=\"#\">" + picklistColumn.NameWithSpaces + ": <%# Eval(\"" + picklistColumn.Name + "\") %> (<%# Eval(\"" + _referencingTable.Name + MyConstants.WordCollection + ".Value.Count\") %>)</a></h3>");
                sb.AppendLine("                <div>");
                sb.AppendLine("                   <asp:GridView ID=\"GridView1\" runat=\"server\" DataSource='<%# Eval(\"" + _referencingTable.Name + MyConstants.WordCollection + ".Value\") %>'");
                sb.AppendLine("                        AllowPaging=\"False\" AllowSorting=\"False\" AutoGenerateColumns=\"False\" SkinID=\"" + _gridViewSkinId + "\"");
                sb.AppendLine("                        CellPadding=\"" + cellPadding + "\" ForeColor=\"Black\" GridLines=\"Both\" CssClass=\"gridviewGridLines\"");
                sb.AppendLine("                        onrowdatabound=\"GridView1_RowDataBound\">");
                sb.AppendLine("                        <Columns>");
                foreach (Column column in _referencingTable.Columns)
                {
                    sb.AppendLine("                            " + column.GridViewColumnFieldNoSortNoHyperLink);
                }
                sb.AppendLine("                        </Columns>");
                sb.AppendLine("                    </asp:GridView>");
                sb.AppendLine("                </div>");
                sb.AppendLine("            </ItemTemplate>");
                sb.AppendLine("        </asp:Repeater>");
                sb.AppendLine("    </div>");
                sb.AppendLine("");
                // Its ID is the repeater's DataSourceID, so the two must match.
                sb.AppendLine("\t<asp:ObjectDataSource ID=\"ObjectDataSource1\" runat=\"server\"");
                sb.AppendLine("\t\tTypeName=\"" + _nameSpace + ".BusinessObject." + _table.Name + "\"");
                sb.AppendLine("\t\tSelectMethod=\"SelectAll\">");
                sb.AppendLine("\t</asp:ObjectDataSource>");
            }
        }
    }
}
