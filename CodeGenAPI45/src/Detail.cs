/*
 * Writes two files for one database table: an ASP.NET Web Forms page that shows one record's
 * fields as labels, and a code-behind page class in C# or VB that loads that record by its primary
 * key and fills the labels. All the work happens in the constructor. It stores the settings, picks
 * master-page and placeholder names from the application type, chooses row styles, writes the
 * markup, and then writes the code-behind. The code-behind step reads the _fileName and
 * _fileNameOnly that the markup step sets, so that order must be kept. Primary keys come from
 * query-string values, or from friendly-URL segments when that option is on and the language is
 * C#.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using CodeGenAPI45.Enum;

namespace CodeGenAPI45
{
    /// <summary>
    /// Building an instance is what writes the files. The parameterless constructor leaves every
    /// field at its default and creates no files.
    /// </summary>
    public class Detail
    {
        private Table _table;
        private Tables _selectedTables;
        private DataTable _referencedTables;
        /// <summary>
        /// Appended after the page's file name to form the code-behind file name. The same value is
        /// used in the page directive's CodeFile attribute, so both must agree.
        /// </summary>
        private string _fileExtension;
        private string _nameSpace;
        /// <summary>
        /// Always ends in a backslash, because the constructor appends one to the given path. The
        /// file names are built by plain concatenation onto it.
        /// </summary>
        private string _directory;
        private Language _language;
        private string _languageAbbreviation;
        private GridViewStyle _gridViewStyle;
        /// <summary>
        /// Inline style attributes set by GetTrStyle. ViewRecord alternates between _trStyle and
        /// _trAlternateStyle row by row.
        /// </summary>
        private string _trStyle;
        private string _trAlternateStyle;
        private bool _isOrganizeGeneratedWebForms;
        /// <summary>
        /// Full path of the generated page. The code-behind path is this value plus _fileExtension.
        /// </summary>
        private string _fileName;
        /// <summary>
        /// Page name without directory or extension. It is used as the generated class name and in
        /// the Inherits attribute, so the markup and the class line up.
        /// </summary>
        private string _fileNameOnly;
        private OrganizeWebForm _organizeWebForm;

        private ApplicationType _appType;

        private string _masterPageName;
        private string _headContentPlaceHolderName;
        private string _mainContentPlaceHolderName;

        /// <summary>
        /// Only the C# code-behind reacts to this flag. The VB generator always reads keys from the
        /// query string.
        /// </summary>
        private bool _isUseFriendlyUrls;

        public Detail() { }

        public Detail(Table table, Tables selectedTables, DataTable referencedTables, string fileExtension,
                        string nameSpace, Language language, string languageAbbreviation, string path, GridViewStyle gridViewStyle,
                        bool isOrganizeGeneratedWebForms, OrganizeWebForm organizeWebForm, ApplicationType appType, bool isUseFriendlyUrls = false)
        {
            _table = table;
            _selectedTables = selectedTables;
            _referencedTables = referencedTables;
            _fileExtension = fileExtension;
            _nameSpace = nameSpace;
            // The path must not already end in a separator, or the generated file names will
            // contain a doubled backslash.
            _directory = path + @"\";
            _language = language;
            _languageAbbreviation = languageAbbreviation;
            _gridViewStyle = gridViewStyle;
            _isOrganizeGeneratedWebForms = isOrganizeGeneratedWebForms;
            _organizeWebForm = organizeWebForm;
            _appType = appType;

            // These names apply to every application type except ASPNET45, which overrides all
            // three just below.
            _masterPageName = "MasterPage";
            _headContentPlaceHolderName = "head";
            _mainContentPlaceHolderName = "ContentPlaceHolder1";

            _isUseFriendlyUrls = isUseFriendlyUrls;

            if (_appType == ApplicationType.ASPNET45)
            {
                _masterPageName = "Site";
                _headContentPlaceHolderName = "HeadContent";
                _mainContentPlaceHolderName = "MainContent";
            }
            
            // GetTrStyle must run before GenerateWebForm, because ViewRecord reads the row styles
            // while writing the markup. GenerateWebForm must run before the code-behind
            // generators, because it sets the file name fields they use.
            GetTrStyle();
            GenerateWebForm();

            // Any language value other than CSharp produces VB code-behind.
            if (_language == Language.CSharp)
                GenerateCodeCS();
            else
                GenerateCodeVB();
        }

        private void GenerateWebForm()
        {
            // With organizing on, the page is named table name plus MyConstants.WordWeb; otherwise
            // the configured prefix is put in front of the table name. For example, table
            // "Products" with prefix "Det" gives _fileNameOnly "DetProducts" and a path of
            // directory + "DetProducts" + MyConstants.WordDotAspx.
            if (_isOrganizeGeneratedWebForms)
            {
                _fileName = _directory + _table.Name + MyConstants.WordWeb + MyConstants.WordDotAspx;
                _fileNameOnly = _table.Name + MyConstants.WordWeb;
            }
            else
            {
                string prefix = _organizeWebForm.PrefixForCheckedWebFormRecordDetails;
                _fileName = _directory + prefix + _table.Name + MyConstants.WordDotAspx;
                _fileNameOnly = prefix + _table.Name;
            }

            // StreamWriter with only a path overwrites any existing file. The page is assembled in
            // memory and written in one call at the end.
            using (StreamWriter sw = new StreamWriter(_fileName))
            {
                StringBuilder sb = new StringBuilder();

                // CodeFile is built from the same parts as the code-behind path (_fileNameOnly +
                // WordDotAspx + _fileExtension), and Inherits names _nameSpace.ClassName. This
                // matches the partial class that GenerateCodeCS or GenerateCodeVB emits.
                sb.AppendLine("<%@ Page Title=\"" + _table.Name + "\" Language=\"" + _languageAbbreviation + "\" MasterPageFile=\"~/" + _masterPageName + ".master\" AutoEventWireup=\"true\" CodeFile=\"" + _fileNameOnly + MyConstants.WordDotAspx + _fileExtension + "\" Inherits=\"" + _nameSpace + "." + _fileNameOnly + "\" %>");
                sb.AppendLine("");

                // The head placeholder is emitted empty. The record view goes only into the main
                // placeholder.
                sb.AppendLine("<asp:Content ID=\"Content1\" ContentPlaceHolderID=\"" + _headContentPlaceHolderName + "\" Runat=\"Server\">");
                sb.AppendLine("");
                sb.AppendLine("</asp:Content>");
                sb.AppendLine("");

                sb.AppendLine("<asp:Content ID=\"Content2\" ContentPlaceHolderID=\"" + _mainContentPlaceHolderName + "\" Runat=\"Server\">");
                // Fills the main content area with the label table and back link that the
                // code-behind populates.
                ViewRecord(sb, _table, _selectedTables, AppendAddEditRecordType.AddEdit);
                sb.AppendLine("</asp:Content>");

                sw.Write(sb.ToString());
            }
        }

        /// <summary>
        /// Emits a partial page class named _fileNameOnly in _nameSpace, with Page_Load supplied by
        /// AppendDetails. The friendly-URL using directives are added only when the flag is set,
        /// matching the IList and GetFriendlyUrlSegments calls AppendDetails then emits.
        /// </summary>
        private void GenerateCodeCS()
        {
            string fileName = _fileName + _fileExtension;
            string fileNameOnly = _fileNameOnly;

            using (StreamWriter sw = new StreamWriter(fileName))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("using System;");
                sb.AppendLine("using System.Web.UI;");
                sb.AppendLine("using " + _nameSpace + ".BusinessObject;");
                sb.AppendLine("using System.Web.Services;");
                if (_isUseFriendlyUrls)
                {
                    sb.AppendLine("using System.Collections.Generic;");
                    sb.AppendLine("using Microsoft.AspNet.FriendlyUrls;");
                }
                
                sb.AppendLine("");

                sb.AppendLine("namespace " + _nameSpace);
                sb.AppendLine("{");

                sb.AppendLine("    public partial class " + fileNameOnly + " : System.Web.UI.Page");
                sb.AppendLine("    {");

                AppendDetails(sb);

                sb.AppendLine("    }");
                sb.AppendLine("}");

                sw.Write(sb.ToString());
            }
        }

        /// <summary>
        /// VB counterpart of GenerateCodeCS. It has no friendly-URL imports because AppendDetailsVB
        /// never emits friendly-URL code.
        /// </summary>
        private void GenerateCodeVB()
        {
            string fileName = _fileName + _fileExtension;
            string fileNameOnly = _fileNameOnly;

            using (StreamWriter sw = new StreamWriter(fileName))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Imports System");
                sb.AppendLine("Imports System.Web.UI");
                sb.AppendLine("Imports " + _nameSpace + ".BusinessObject");
                sb.AppendLine("Imports System.Web.Services");
                sb.AppendLine("");

                sb.AppendLine("Namespace " + _nameSpace);

                // The class name must match the Inherits attribute in the page directive, which is
                // also built from _fileNameOnly.
                sb.AppendLine("    Partial Public Class " + fileNameOnly);
                sb.AppendLine("        Inherits System.Web.UI.Page");
                sb.AppendLine("");

                AppendDetailsVB(sb);

                sb.AppendLine("    End Class");
                sb.AppendLine("End Namespace");

                sw.Write(sb.ToString());
            }
        }

        /// <summary>
        /// Appends markup to the caller's builder and writes no file. It emits a heading, a
        /// two-cell row per column with a bold caption and an empty Label whose ID is "Lbl" +
        /// column.Name, and a back link. A table with no columns still yields the heading, an empty
        /// table and the link.
        /// </summary>
        public void ViewRecord(StringBuilder sb, Table table, Tables selectedTables, AppendAddEditRecordType appendAddEditRecordType)
        {
            // Toggles after each row, so with three columns the rows get _trStyle,
            // _trAlternateStyle, _trStyle. If GetTrStyle has not run, both styles are null and the
            // rows get no style.
            bool isAlternateRow = false;
            sb.AppendLine("    <h3 id=\"h3AddEditRecord\" class=\"ui-widget-header\"><asp:Label ID=\"LblDetailsTitle\" Text=\"" + table.Name + " Details\" runat=\"server\" /></h3>");
            sb.AppendLine("    <table class=\"gridviewGridLines\" cellspacing=\"0\" cellpadding=\"6\" rules=\"all\" border=\"1\" style=\"color: Black; border-collapse: collapse;\">");
            foreach (Column column in table.Columns)
            {
                // apply alternating styles
                if (isAlternateRow)
                {
                    sb.AppendLine(@"	    <tr " + _trAlternateStyle + ">");
                    isAlternateRow = false;
                }
                else
                {
                    sb.AppendLine(@"	    <tr " + _trStyle + ">");
                    isAlternateRow = true;
                }
                sb.AppendLine(@"		    <td><b>" + column.NameWithSpaces + ":</b>&nbsp;</td>");
                // The ID uses the raw column name. A code-behind line that assigns this label must
                // use the same "Lbl" + name form.
                sb.AppendLine(@"		    <td><asp:Label ID=""Lbl" + column.Name + @""" runat=""server"" /></td>");
                sb.AppendLine(@"	    </tr>");
            }
            sb.AppendLine("    </table> ");
            sb.AppendLine("    <br /><br />");
            // NavigateUrl is left empty here. The generated Page_Load sets it to the referring
            // page when there is one.
            sb.AppendLine("    <asp:HyperLink ID=\"HlnkBack\" Text=\"<-- Go Back\" runat=\"server\" />");
        }

        /// <summary>
        /// Maps the selected grid style to a pair of row style attributes. Unmatched values fall to
        /// default, which uses the same pair as Professional. Several styles assign identical
        /// strings to both fields, so their rows look the same and do not visibly alternate.
        /// </summary>
        private void GetTrStyle()
        {
            switch (_gridViewStyle)
            {
                case GridViewStyle.Slate:
                    _trStyle = "style=\"color:#4A3C8C; background-color:#E7E7FF;\"";
                    _trAlternateStyle = "style=\"color:#4A3C8C; background-color:#F7F7F7;\"";
                    break;

                case GridViewStyle.Colorful:
                    _trStyle = "style=\"color: #333333; background-color: #FFFBD6;\"";
                    _trAlternateStyle = "style=\"color: #333333; background-color: White;\"";
                    break;

                case GridViewStyle.Classic:
                    _trStyle = "style=\"background-color: #EFF3FB;\"";
                    _trAlternateStyle = "style=\"background-color: White;\"";
                    break;

                case GridViewStyle.Simple:
                    _trStyle = "style=\"background-color: #E3EAEB;\"";
                    _trAlternateStyle = "style=\"background-color: White;\"";
                    break;

                case GridViewStyle.Professional:
                    _trStyle = "style=\"color: #333333; background-color: #F7F6F3;\"";
                    _trAlternateStyle = "style=\"color: #284775; background-color: White;\"";
                    break;

                case GridViewStyle.Autumn:
                    _trStyle = "style=\"color: #330099; background-color: White;\"";
                    _trAlternateStyle = "style=\"color: #330099; background-color: White;\"";
                    break;

                case GridViewStyle.Oceanica:
                    _trStyle = "style=\"color: #003399; background-color: White;\"";
                    _trAlternateStyle = "style=\"color: #003399; background-color: White;\"";
                    break;

                case GridViewStyle.BrownSugar:
                    _trStyle = "style=\"color: #8C4510; background-color: #FFF7E7;\"";
                    _trAlternateStyle = "style=\"color: #8C4510; background-color: #FFF7E7;\"";
                    break;

                case GridViewStyle.SandAndSky:
                    _trStyle = "style=\"background-color: LightGoldenrodYellow;\"";
                    _trAlternateStyle = "style=\"background-color: PaleGoldenrod;\"";
                    break;

                case GridViewStyle.RainyDay:
                    _trStyle = "style=\"background-color: #EEEEEE;\"";
                    _trAlternateStyle = "style=\"background-color: #DCDCDC;\"";
                    break;

                case GridViewStyle.SnowPine:
                    _trStyle = "style=\"color: #000066;\"";
                    _trAlternateStyle = "style=\"color: #000066;\"";
                    break;

                case GridViewStyle.LilacsInMist:
                    _trStyle = "style=\"background-color: #DEDFDE;\"";
                    _trAlternateStyle = "style=\"background-color: #DEDFDE;\"";
                    break;

                case GridViewStyle.BlackAndBlue:
                    _trStyle = "style=\"background-color: White;\"";
                    _trAlternateStyle = "style=\"background-color: #CCCCCC;\"";
                    break;

                case GridViewStyle.CloverField:
                    _trStyle = "style=\"color: #333333; background-color: White;\"";
                    _trAlternateStyle = "style=\"color: #333333; background-color: White;\"";
                    break;

                case GridViewStyle.AppleOrchard:
                    _trStyle = "style=\"background-color: White;\"";
                    _trAlternateStyle = "style=\"background-color: White;\"";
                    break;

                case GridViewStyle.Mocha:
                    _trStyle = "style=\"background-color: #F7F7DE;\"";
                    _trAlternateStyle = "style=\"background-color: White;\"";
                    break;

                default:
                    _trStyle = "style=\"color: #333333; background-color: #F7F6F3;\"";
                    _trAlternateStyle = "style=\"color: #284775; background-color: White;\"";
                    break;
            }
        }

        /// <summary>
        /// Emits the C# Page_Load. On first load it points the back link at the referrer, reads the
        /// key values, fetches the record with SelectByPrimaryKey, and copies its fields into the
        /// labels. Keys come either from named query-string values or from friendly-URL segments by
        /// position. The local counter and condition string are only used while emitting the code.
        /// </summary>
        private void AppendDetails(StringBuilder sb)
        {
            int primaryKeyNumber = 0;
            string primaryKeysChecker = string.Empty;

            sb.AppendLine("        protected void Page_Load(object sender, EventArgs e)");
            sb.AppendLine("        {");
            sb.AppendLine("            if (!IsPostBack)");
            sb.AppendLine("            {");
            sb.AppendLine("                if (Request.UrlReferrer != null)");
            sb.AppendLine("                {");
            // In friendly-URL mode ".aspx" is stripped from the referrer so the back link uses the
            // extensionless form.
            if (_isUseFriendlyUrls)
                sb.AppendLine("                    string referrer = Request.UrlReferrer.OriginalString.Replace(\".aspx\", \"\");");
            else
                sb.AppendLine("                    string referrer = Request.UrlReferrer.OriginalString;");

            sb.AppendLine("                    HlnkBack.NavigateUrl = referrer;");
            sb.AppendLine("                }");
            sb.AppendLine("");

            if (_isUseFriendlyUrls)
                sb.AppendLine("                IList<string> queryStrings = Request.GetFriendlyUrlSegments();");
            else
            {
                sb.AppendLine("                // retrieve id(s) to view");
                // Each key is read from the request under the column name lowercased, so a column
                // "OrderId" becomes Request["orderid"]. Both branches emit the same declaration;
                // they differ only in how the guard condition is built.
                foreach (Column column in _table.PrimaryKeyColumns)
                {
                    primaryKeyNumber++;
                    if (_table.PrimaryKeyCount == 1)
                    {
                        sb.AppendLine("                string " + column.NameCamelStyle + " = (string)Request[\"" + column.Name.ToLower() + "\"];");
                        primaryKeysChecker = "!String.IsNullOrEmpty(" + column.NameCamelStyle + ")";
                    }
                    else
                    {
                        sb.AppendLine("                string " + column.NameCamelStyle + " = (string)Request[\"" + column.Name.ToLower() + "\"];");
                        // Joins the checks with " && " from the second key on. For two keys with
                        // camel names a and b, the condition becomes "!String.IsNullOrEmpty(a) &&
                        // !String.IsNullOrEmpty(b)".
                        if (primaryKeyNumber > 1)
                            primaryKeysChecker = primaryKeysChecker + " && ";
                        primaryKeysChecker = primaryKeysChecker + "!String.IsNullOrEmpty(" + column.NameCamelStyle + ")";
                    }
                }
            }

            sb.AppendLine("");

            // In friendly-URL mode the record loads only when the number of segments equals the
            // number of key columns. Any other count skips the lookup and leaves the labels empty.
            if (_isUseFriendlyUrls)
                sb.AppendLine("                if (queryStrings.Count == " + _table.PrimaryKeyCount + ")");
            else
                sb.AppendLine("                if (" + primaryKeysChecker + ")");
            sb.AppendLine("                {");

            if (_isUseFriendlyUrls)
            {
                // retrieve id(s) to view
                primaryKeyNumber = 0;
                sb.AppendLine("                    // retrieve id(s) to view");
                foreach (Column column in _table.PrimaryKeyColumns)
                {
                    sb.AppendLine("                    string " + column.NameCamelStyle + " = queryStrings[" + primaryKeyNumber + "];");
                    primaryKeyNumber++;
                }
                sb.AppendLine("");
            }

            // The type is fully qualified through the namespace and
            // MyConstants.WordBusinessObject. The argument list comes from
            // Functions.GetCommaDelimitedPrimaryKeyVariablesWithConvert over the same key columns
            // whose string variables were declared above.
            sb.AppendLine("                    " + _table.Name + " " + _table.VariableObjName + " = " + _nameSpace + "." + MyConstants.WordBusinessObject + "." + _table.Name + ".SelectByPrimaryKey(" + Functions.GetCommaDelimitedPrimaryKeyVariablesWithConvert(_table, Language.CSharp, true) + ");");
            sb.AppendLine("");

            sb.AppendLine("                    if (" + _table.VariableObjName + " != null)");
            sb.AppendLine("                    {");
            // Assignments are emitted in two passes. Non-nullable columns and string columns are
            // assigned unconditionally first. Nullable non-string columns follow, each wrapped in
            // a null check. The emitted order is therefore grouped by this rule, not strictly by
            // column order. The type name is compared to "string" case-insensitively.
            foreach (Column column in _table.Columns)
            {
                if (!column.IsNullable || column.SystemTypeNative.ToLower() == "string")
                    sb.AppendLine("                        " + column.WebControlFieldAssignmentLabelReverse);
            }
            foreach (Column column in _table.Columns)
            {
                if (column.IsNullable && column.SystemTypeNative.ToLower() != "string")
                {
                    sb.AppendLine("");
                    sb.AppendLine("                        if(" + _table.VariableObjName + "." + column.Name + " != null)");
                    sb.AppendLine("                            " + column.WebControlFieldAssignmentLabelReverse);
                }
            }
            sb.AppendLine("                    }");
            sb.AppendLine("                }");
            sb.AppendLine("            }");
            sb.AppendLine("        }");
            sb.AppendLine("");
        }

        /// <summary>
        /// Emits the VB Page_Load with the same steps as the C# version, but keys always come from
        /// the query string and the referrer is used unchanged. The guard joins the checks with "
        /// And ". This evaluates every operand, which is harmless here because IsNullOrEmpty has no
        /// side effects. The method is wired through "Handles Me.Load".
        /// </summary>
        private void AppendDetailsVB(StringBuilder sb)
        {
            int primaryKeyNumber = 0;
            string primaryKeysChecker = string.Empty;

            sb.AppendLine("        Protected Sub Page_Load(ByVal sender As Object, ByVal e As System.EventArgs) Handles Me.Load");
            sb.AppendLine("            If Not IsPostBack Then");
            sb.AppendLine("                If Request.UrlReferrer IsNot Nothing Then");
            sb.AppendLine("                    Dim referrer As String = Request.UrlReferrer.OriginalString");
            sb.AppendLine("                    HlnkBack.NavigateUrl = referrer");
            sb.AppendLine("                End If");
            sb.AppendLine("");

            sb.AppendLine("                ' retrieve id(s) to view");
            // Key values are read with the column name lowercased, matching the query-string names
            // the C# generator uses.
            foreach (Column column in _table.PrimaryKeyColumns)
            {
                primaryKeyNumber++;
                if (_table.PrimaryKeyCount == 1)
                {
                    sb.AppendLine("                Dim " + column.NameCamelStyle + " As String = Request(\"" + column.Name.ToLower() + "\")");
                    primaryKeysChecker = "Not String.IsNullOrEmpty(" + column.NameCamelStyle + ")";
                }
                else
                {
                    sb.AppendLine("                Dim " + column.NameCamelStyle + " As String = Request(\"" + column.Name.ToLower() + "\")");
                    if (primaryKeyNumber > 1)
                        primaryKeysChecker = primaryKeysChecker + " And ";
                    primaryKeysChecker = primaryKeysChecker + "Not String.IsNullOrEmpty(" + column.NameCamelStyle + ")";
                }
            }

            sb.AppendLine("");
            sb.AppendLine("                If " + primaryKeysChecker + " Then");
            sb.AppendLine("                    Dim " + _table.VariableObjName + " As " + _table.Name + " = " + _nameSpace + "." + MyConstants.WordBusinessObject + "." + _table.Name + ".SelectByPrimaryKey(" + Functions.GetCommaDelimitedPrimaryKeyVariablesWithConvert(_table, Language.VB, true) + ")");
            sb.AppendLine("");
            sb.AppendLine("                    If " + _table.VariableObjName + " IsNot Nothing Then");
            // Uses the same two-pass split as the C# version. Nullable non-string columns get an
            // If ... IsNot Nothing block, so their labels are set only when the record has a
            // value.
            foreach (Column column in _table.Columns)
            {
                if (!column.IsNullable || column.SystemTypeNative.ToLower() == "string")
                    sb.AppendLine("                        " + column.WebControlFieldAssignmentLabelReverse);
            }
            foreach (Column column in _table.Columns)
            {
                if (column.IsNullable && column.SystemTypeNative.ToLower() != "string")
                {
                    sb.AppendLine("");
                    sb.AppendLine("                        If " + _table.VariableObjName + "." + column.Name + " IsNot Nothing Then");
                    sb.AppendLine("                            " + column.WebControlFieldAssignmentLabelReverse);
                    sb.AppendLine("                        End If");
                }
            }
            sb.AppendLine("                    End If");
            sb.AppendLine("                End If");
            sb.AppendLine("            End If");
            sb.AppendLine("        End Sub");
            sb.AppendLine("");
        }
    }
}
