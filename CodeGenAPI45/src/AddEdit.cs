/*
 * Generates an add/edit ASP.NET Web Forms page for one database table: an .aspx markup file and a
 * matching C# or VB code-behind file, both written to disk while the full constructor runs. The
 * constructor stores its settings and picks master page and placeholder names by application type.
 * It then calls GenerateWebForm, which fixes the shared _fileName, _fileNameOnly and _dotDotSlash,
 * and only after that the language-specific code-behind writer, which reuses those names so the
 * CodeFile and Inherits attributes match the emitted file and class. Each writer builds its text
 * in a StringBuilder and writes it in one call through a StreamWriter. Friendly URLs, jQuery
 * validation, organized folders and unbound forms switch which fragments are emitted, and
 * Functions helpers supply the form markup and the per-column assignment lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using CodeGenAPI45.Enum;

namespace CodeGenAPI45
{
    /// <summary>
    /// Holds one table's generation settings for the length of a single constructor call; an
    /// instance built with the full constructor writes the markup file and one code-behind file and
    /// keeps nothing else.
    /// </summary>
    public class AddEdit
    {
        // declaration section
        private Table _table;
        /// <summary>
        /// Passed to every foreign-key lookup; drop-down data sources or bindings are emitted only
        /// when a lookup returns a table whose primary key has exactly one column.
        /// </summary>
        private Tables _selectedTables;
        private DataTable _referencedTables;
        /// <summary>
        /// Appended both to the markup path to form the code-behind path and to the CodeFile
        /// attribute in the Page directive, so the two names always agree.
        /// </summary>
        private string _fileExtension;
        /// <summary>
        /// Used as the generated namespace, as the prefix of the Inherits attribute and as the root
        /// of the BusinessObject type names, so all three must resolve to the same namespace in the
        /// target project.
        /// </summary>
        private string _nameSpace;
        /// <summary>
        /// Output folder with a backslash appended in the constructor, so file names are joined to
        /// it by plain concatenation.
        /// </summary>
        private string _directory;
        private Language _language;
        /// <summary>
        /// Written verbatim into the Page directive's Language attribute; it is separate from
        /// _language, which only chooses the code-behind writer.
        /// </summary>
        private string _languageAbbreviation;
        /// <summary>
        /// When set, the head script block is always emitted and ends with InitializeValidation;
        /// when clear, the block appears only for tables that have a DateTime column.
        /// </summary>
        private bool _isUseJQueryValidation;
        /// <summary>
        /// Chooses folder-style naming (table name plus the WordWeb suffix, keeping the "../"
        /// script prefix) over prefix-style naming from _organizeWebForm, and also decides the grid
        /// view page that saves redirect to.
        /// </summary>
        private bool _isOrganizeGeneratedWebForms;
        /// <summary>
        /// Full path of the markup file, set by GenerateWebForm; the code-behind writers append
        /// _fileExtension to it, so they must run after that method.
        /// </summary>
        private string _fileName;
        /// <summary>
        /// Page name without folder or extension; it becomes the generated class name and the
        /// suffix of the Inherits attribute.
        /// </summary>
        private string _fileNameOnly;
        /// <summary>
        /// Unbound forms get their own file-name prefix and script, no drop-down data sources, and
        /// empty event handler stubs instead of load and save logic.
        /// </summary>
        private bool _isUnboundWebForm;
        /// <summary>
        /// Supplies the file-name prefixes and the grid view folder; it is read only to build
        /// names, never for page content.
        /// </summary>
        private OrganizeWebForm _organizeWebForm;
        private ApplicationVersion _appVersion;
        /// <summary>
        /// ASPNET45 switches the master page names, script loading through Scripts.Render,
        /// drop-down binding in Page_Load instead of ObjectDataSource markup, and a try/catch
        /// around the save.
        /// </summary>
        private ApplicationType _appType;

        /// <summary>
        /// Defaults set in the constructor and replaced for ASPNET45 projects; the Page directive
        /// and both Content blocks are built from these names, so the target master page must
        /// define them.
        /// </summary>
        private string _masterPageName;
        private string _headContentPlaceHolderName;
        private string _mainContentPlaceHolderName;
        /// <summary>
        /// Switches page parameters from request values to URL segments, adds the FriendlyUrls
        /// import and calendar image variable, and, in ASPNET45 projects, removes the WordDotAspx
        /// suffix from the redirect target.
        /// </summary>
        private bool _isUseFriendlyUrls;

        /// <summary>
        /// Relative prefix for the non-ASPNET45 script tag; it stays "../" for organized forms and
        /// is cleared in GenerateWebForm otherwise, so its value is settled only after that method
        /// runs.
        /// </summary>
        private string _dotDotSlash = "../";

        // constructor/s

        public AddEdit()
        { }

        /// <summary>
        /// Does all the work: besides storing the settings it writes both output files, so
        /// constructing an instance has file-system side effects and any IO exception from
        /// StreamWriter surfaces from this constructor.
        /// </summary>
        public AddEdit(Table table,
            Tables selectedTables,
            DataTable referencedTables,
            string fileExtension,
            string nameSpace,
            Language language,
            string languageAbbreviation,
            bool isUseJQueryValidation,
            string path,            
            bool isOrganizeGeneratedWebForms,
            OrganizeWebForm organizeWebForm,
            ApplicationVersion appVersion,
            ApplicationType appType,
            bool isUnboundWebForm = false,
            bool isUseFriendlyUrls = false)
        {
            _table = table;
            _selectedTables = selectedTables;
            _referencedTables = referencedTables;
            _fileExtension = fileExtension;
            _nameSpace = nameSpace;
            _directory = path + @"\";
            _language = language;
            _languageAbbreviation = languageAbbreviation;
            _isOrganizeGeneratedWebForms = isOrganizeGeneratedWebForms;
            _isUseJQueryValidation = isUseJQueryValidation;
            _isUnboundWebForm = isUnboundWebForm;
            _organizeWebForm = organizeWebForm;
            _appVersion = appVersion;
            _appType = appType;
            
            // Non-ASPNET45 defaults; the block below replaces all three names for ASPNET45
            // projects.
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

            // GenerateWebForm must come first because it sets _fileName and _fileNameOnly; in the
            // other order the code-behind path would be just the extension (null plus a string in
            // C#) and the class name empty.
            GenerateWebForm();

            // Any language value other than CSharp falls through to the VB writer.
            if (_language == Language.CSharp)
                GenerateCodeCS();
            else
                GenerateCodeVB();
        }

        /// <summary>
        /// Writes the markup: an optional FriendlyUrls import, the Page directive, a head Content
        /// block with scripts, and a main Content block holding the form fields and, for older
        /// bound forms, the drop-down data sources. It also fixes the file names the code-behind
        /// writers reuse.
        /// </summary>
        private void GenerateWebForm()
        {
            if (_isOrganizeGeneratedWebForms)
            {
                // Folder-style naming: for table "Order" the page name is "Order" plus the WordWeb
                // suffix, and the file is that name plus WordDotAspx inside _directory.
                _fileName = _directory + _table.Name + MyConstants.WordWeb + MyConstants.WordDotAspx;
                _fileNameOnly = _table.Name + MyConstants.WordWeb;
            }
            else
            {
                // Prefix-style naming uses the add/edit prefix unless the form is unbound; e.g. a
                // prefix "AddEdit" and table "Order" give the page name "AddEditOrder".
                string prefix = _organizeWebForm.PrefixForCheckedWebFormAddEdit;
                if (_isUnboundWebForm)
                {
                    prefix = _organizeWebForm.PrefixForCheckedWebFormUnbound;
                }
                _fileName = _directory + prefix + _table.Name + MyConstants.WordDotAspx;
                _fileNameOnly = prefix + _table.Name;
                // Without organized folders the script tag path is used with no "../" in front.
                _dotDotSlash = string.Empty;
            }

            // StreamWriter with a path creates the file or overwrites an existing one; the text is
            // collected in memory first and written once at the end.
            using (StreamWriter outFile = new StreamWriter(_fileName))
            {
                StringBuilder sb = new StringBuilder();
                if (_isUseFriendlyUrls)
                {
                    // The import lets the markup call FriendlyUrl.Href, which the date-picker
                    // script emits to resolve the calendar image path.
                    sb.AppendLine("<%@ Import Namespace=\"Microsoft.AspNet.FriendlyUrls\" %>");
                }
                // CodeFile is built from the same name and extension as the code-behind path, and
                // Inherits from the namespace plus _fileNameOnly, the class name the code-behind
                // writers declare; changing one side alone breaks page compilation.
                // AutoEventWireup="true" lets the C# Page_Load attach by name.
                sb.AppendLine("<%@ Page Title=\"" + _table.Name + "\" Language=\"" + _languageAbbreviation + "\" MasterPageFile=\"~/" + _masterPageName + ".master\" AutoEventWireup=\"true\" CodeFile=\"" + _fileNameOnly + MyConstants.WordDotAspx + _fileExtension + "\" Inherits=\"" + _nameSpace + "." + _fileNameOnly + "\" %>");
                sb.AppendLine("");
                // Head placeholder, filled by AppendJavaScriptForAddEdit, which may add nothing at
                // all.
                sb.AppendLine("<asp:Content ID=\"Content1\" ContentPlaceHolderID=\"" + _headContentPlaceHolderName + "\" Runat=\"Server\">");
                AppendJavaScriptForAddEdit(sb);
                sb.AppendLine("</asp:Content>");
                sb.AppendLine("");
                sb.AppendLine("<asp:Content ID=\"Content2\" ContentPlaceHolderID=\"" + _mainContentPlaceHolderName + "\" Runat=\"Server\">");

                // Form markup comes from a shared helper told this is an AddEdit record, with all
                // current options; the control IDs the code-behind uses (LblTitle, BtnAddRecord,
                // BtnUpdateRecord, PnlPrimaryKey, the Ddl controls and each column's WebControlID)
                // have to exist in that markup.
                Functions.AppendAddEditRecord(sb, 
                    _table, 
                    _selectedTables, 
                    AppendAddEditRecordType.AddEdit, 
                    _isUseJQueryValidation, 
                    _isOrganizeGeneratedWebForms, 
                    _organizeWebForm, 
                    _appVersion,
                    _isUnboundWebForm,
                    _appType,
                    _isUseFriendlyUrls);

                // Bound pages in non-ASPNET45 projects feed their drop-downs from declarative
                // ObjectDataSources; ASPNET45 pages bind them in Page_Load instead, and unbound
                // pages get neither.
                if (!_isUnboundWebForm && _appType != ApplicationType.ASPNET45)
                {
                    AppendDropDownListDataSource(sb);
                }
                // Closes the main Content block after the optional data sources, so they sit
                // inside the placeholder.
                sb.AppendLine("</asp:Content>");
                outFile.Write(sb.ToString());
            }
        }

        /// <summary>
        /// Writes the C# code-behind next to the markup, named by appending _fileExtension to the
        /// markup path, and declares a partial Page class named _fileNameOnly.
        /// </summary>
        private void GenerateCodeCS()
        {
            string fileName = _fileName + _fileExtension;
            string fileNameOnly = _fileNameOnly;

            using (StreamWriter outFile = new StreamWriter(fileName))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("using System;");

                // Unbound stubs need only System; bound pages also import the BusinessObject
                // namespace for the table classes, and friendly URLs add IList and the
                // GetFriendlyUrlSegments extension.
                if (!_isUnboundWebForm)
                {
                    sb.AppendLine("using System.Web.UI;");
                    sb.AppendLine("using " + _nameSpace + ".BusinessObject;");
                    sb.AppendLine("using System.Web.Services;");
                    if (_isUseFriendlyUrls)
                    {
                        sb.AppendLine("using System.Collections.Generic;");
                        sb.AppendLine("using Microsoft.AspNet.FriendlyUrls;");
                    }
                }

                sb.AppendLine("");
                sb.AppendLine("namespace " + _nameSpace);
                sb.AppendLine("{");
                // The class name must equal the Inherits suffix in the Page directive.
                sb.AppendLine("    public partial class " + fileNameOnly + " : System.Web.UI.Page");
                sb.AppendLine("    {");

                // The class body is either empty stubs or the full load and save logic; nothing
                // else is emitted between the braces.
                if (_isUnboundWebForm)
                {                    
                    AppendUnboundWebFormOperations(sb);
                }
                else
                {                    
                    AppendAddEditOperations(sb);
                }

                sb.AppendLine("    }");
                sb.AppendLine("}");
                outFile.Write(sb.ToString());
            }
        }

        /// <summary>
        /// Same layout as GenerateCodeCS in VB syntax: Imports instead of using, Inherits on its
        /// own line, and End Class and End Namespace to close.
        /// </summary>
        private void GenerateCodeVB()
        {
            string fileName = _fileName + _fileExtension;
            string fileNameOnly = _fileNameOnly;

            using (StreamWriter outFile = new StreamWriter(fileName))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Imports System");

                if (!_isUnboundWebForm)
                {
                    sb.AppendLine("Imports System.Web.UI");
                    sb.AppendLine("Imports " + _nameSpace + ".BusinessObject");
                    sb.AppendLine("Imports System.Web.Services");
                    if (_isUseFriendlyUrls)
                    {
                        sb.AppendLine("Imports System.Collections.Generic");
                        sb.AppendLine("Imports Microsoft.AspNet.FriendlyUrls");
                    }
                }

                sb.AppendLine("");
                sb.AppendLine("Namespace " + _nameSpace);
                // VB puts the base class on a separate Inherits line; the class name again matches
                // the Page directive.
                sb.AppendLine("    Partial Public Class " + fileNameOnly);
                sb.AppendLine("        Inherits System.Web.UI.Page");
                sb.AppendLine("");

                if (_isUnboundWebForm)
                {
                    AppendUnboundWebFormOperationsVB(sb);
                }
                else
                {
                    AppendAddEditOperationsVB(sb);
                }

                sb.AppendLine("    End Class");
                sb.AppendLine("End Namespace");
                outFile.Write(sb.ToString());
            }
        }

        /// <summary>
        /// Emits the head scripts: script references, then a jQuery ready function that turns each
        /// DateTime column's input into a date picker and, with jQuery validation on, starts
        /// validation. Nothing is emitted when validation is off and the table has no DateTime
        /// column.
        /// </summary>
        private void AppendJavaScriptForAddEdit(StringBuilder sb)
        {
            bool isTableHasDateTime = false;

            // The scan matters only when validation is off, since validation alone already
            // requires the script block; it stops at the first match.
            if (!_isUseJQueryValidation)
            {
                foreach (Column column in _table.Columns)
                {
                    // The native type name is lowercased, so the match ignores casing.
                    if(column.SystemTypeNative.ToLower() == "datetime")
                    {
                        isTableHasDateTime = true;
                        break;
                    }
                }
            }

            // Reduces to: validation is on, or the table has a DateTime column.
            if ((!_isUseJQueryValidation && isTableHasDateTime == true)
                || _isUseJQueryValidation == true)
            {
                // ASPNET45 pages load jquery.validate and jquery.metadata through Scripts.Render
                // and pick the unbound or bound add-record script; older pages get one plain
                // script tag whose path depends on _dotDotSlash.
                if (_appType == ApplicationType.ASPNET45)
                {
                    sb.AppendLine("    <%: Scripts.Render(\"~/Scripts/jquery.validate.min.js\") %>");
                    sb.AppendLine("    <%: Scripts.Render(\"~/Scripts/jquery.metadata.min.js\") %>");
                    if (_isUnboundWebForm)
                    {
                        sb.AppendLine("    <%: Scripts.Render(\"~/Scripts/unbound-addrecord-script.js\") %>");
                    }
                    else
                    {
                        sb.AppendLine("    <%: Scripts.Render(\"~/Scripts/addrecord-script.js\") %>");
                    }
                }
                else
                {
                    // Only the bound add-record script is referenced here, whatever the value of
                    // _isUnboundWebForm.
                    sb.AppendLine("    <script src=\"" + _dotDotSlash + "Scripts/addrecord-script.js\" type=\"text/javascript\"></script>");
                }                

                // Everything inside the jQuery ready function runs after the page DOM has loaded,
                // so the inputs it selects exist by then.
                sb.AppendLine("    <script type=\"text/javascript\">");
                sb.AppendLine("        $(function () {");

                // With friendly URLs on a bound form, the calendar image path is resolved on the
                // server with FriendlyUrl.Href into a JavaScript variable that every date-picker
                // call then receives; other forms use the one-argument call.
                if (_isUseFriendlyUrls && !_isUnboundWebForm)
                {
                    sb.AppendLine("            var calendarImage = '<%: FriendlyUrl.Href(\"~/Images/Calendar.png\", \"\") %>';");
                }

                foreach (Column column in _table.Columns)
                {
                    if (column.SystemTypeNative == "DateTime")
                    {
                        if (_isUseFriendlyUrls && !_isUnboundWebForm)
                        {
                            // The selector input[id$=...] matches by ID suffix, because a server
                            // control inside a content placeholder renders with a longer client ID
                            // that ends in its server ID.
                            sb.AppendLine("            InitializeDatePicker(\"input[id$=" + column.WebControlID + "]\", calendarImage);");
                        }
                        else
                        {
                            sb.AppendLine("            InitializeDatePicker(\"input[id$=" + column.WebControlID + "]\");");
                        }
                    }
                }

                if (_isUseJQueryValidation)
                {
                    // Validation starts after the date pickers are set up and only when jQuery
                    // validation is on.
                    sb.AppendLine("            InitializeValidation();");
                }

                sb.AppendLine("        });");
                sb.AppendLine("    </script>");
            }
        }

        /// <summary>
        /// Adds one ObjectDataSource per referenced table for the drop-downs of foreign-key
        /// columns, each calling that table's Select...DropDownListData method on its
        /// BusinessObject class. Only foreign tables found with a single-column primary key
        /// qualify.
        /// </summary>
        private void AppendDropDownListDataSource(StringBuilder sb)
        {
            // Comma-terminated list of IDs already emitted, used as a set: if BillingCountryId and
            // ShippingCountryId both reference Country, the second column finds "OdsCountry" plus
            // the suffix and a comma already present, so no duplicate control ID is written.
            StringBuilder sbOdsAlreadyAdded = new StringBuilder();

            foreach (Column column in _table.Columns)
            {
                if (column.IsForeignKey)
                {
                    Table foreignTable = Functions.GetForeignTable(_table, column, _selectedTables);

                    if (foreignTable != null && foreignTable.PrimaryKeyCount == 1)
                    {
                        // The ID is "Ods", the referenced table name and the WordDropDownListData
                        // suffix.
                        string strOdsLists = "Ods" + column.ForeignKeyTableName + MyConstants.WordDropDownListData;
                        if (!sbOdsAlreadyAdded.ToString().Contains(strOdsLists + ","))
                        {
                            sb.AppendLine("");
                            // TypeName points at the referenced table's BusinessObject class in
                            // the target namespace, and SelectMethod at its drop-down data method.
                            sb.AppendLine("    <asp:ObjectDataSource ID=\"" + strOdsLists + "\" runat=\"server\"");
                            sb.AppendLine("        SelectMethod=\"Select" + column.ForeignKeyTableName + "DropDownListData\"");
                            sb.AppendLine("        TypeName=\"" + _nameSpace + ".BusinessObject." + column.ForeignKeyTableName + "\"");
                            sb.AppendLine("        OldValuesParameterFormatString=\"original_{0}\" />");

                            sbOdsAlreadyAdded.Append(strOdsLists + ",");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Emits the bound C# code-behind: a Page_Load that chooses edit or add mode and fills the
        /// controls from the stored record, two button handlers sharing AddOrUpdateRecord, and that
        /// method, which copies control values into a business object, saves it and redirects to
        /// the table's grid view page.
        /// </summary>
        private void AppendAddEditOperations(StringBuilder sb)
        {
            // ctr first numbers the primary-key columns to index URL segments and build the key
            // check, then is reset and reused in the save section to count directly assigned
            // columns.
            int ctr = 0;
            string conditionPH = string.Empty;

            // Initialization runs only on the first request, not on postbacks, so values the user
            // entered are not overwritten when a button posts back.
            sb.AppendLine("        protected void Page_Load(object sender, EventArgs e)");
            sb.AppendLine("        {");
            sb.AppendLine("            if (!IsPostBack)");
            sb.AppendLine("            {");

            // Friendly URLs read the operation and keys from URL segments; otherwise they come
            // from the "operation" request value and one request value per key column.
            if (_isUseFriendlyUrls)
            {
                // In ASPNET45 projects the drop-downs are bound here, before the segment check, so
                // they are filled on every first load, including plain add pages.
                if (_appType == ApplicationType.ASPNET45)
                {
                    foreach (Column column in _table.Columns)
                    {
                        if (column.IsForeignKey)
                        {
                            Table foreignTable = Functions.GetForeignTable(_table, column, _selectedTables);

                            if (foreignTable != null && foreignTable.PrimaryKeyCount == 1)
                            {
                                // Each qualifying foreign-key column binds the control named Ddl
                                // plus the column name to the referenced class's drop-down data
                                // method.
                                sb.AppendLine("                Ddl" + column.Name + ".DataSource = " + foreignTable.Name + ".Select" + foreignTable.Name + MyConstants.WordDropDownListData + "();");
                                sb.AppendLine("                Ddl" + column.Name + ".DataBind();");
                                sb.AppendLine("");
                            }
                        }
                    }
                }

                sb.AppendLine("                IList<string> queryStrings = Request.GetFriendlyUrlSegments();");
                sb.AppendLine("");
                // Segment 0 is the operation and segments 1 to N are the key values, so the count
                // must be the key count plus one; a two-column key expects three segments such as
                // update/5/7, and any other count falls to the add-mode else below.
                sb.AppendLine("                if (queryStrings.Count == " + (_table.PrimaryKeyCount + 1) + ")");
                sb.AppendLine("                {");
                sb.AppendLine("                    string operation = queryStrings[0];");
                sb.AppendLine("");
            }
            else
            {
                // An empty or missing operation skips the whole block, leaving every control as
                // the markup defines it.
                sb.AppendLine("                string operation = (string)Request[\"operation\"];");
                sb.AppendLine("");
                sb.AppendLine("                if (!String.IsNullOrEmpty(operation))");
                sb.AppendLine("                {");

                // Here the drop-down binding sits inside the operation check, so it runs only when
                // an operation is supplied.
                if (_appType == ApplicationType.ASPNET45)
                {
                    foreach (Column column in _table.Columns)
                    {
                        if (column.IsForeignKey)
                        {
                            Table foreignTable = Functions.GetForeignTable(_table, column, _selectedTables);

                            if (foreignTable != null && foreignTable.PrimaryKeyCount == 1)
                            {
                                sb.AppendLine("                    Ddl" + column.Name + ".DataSource = " + foreignTable.Name + ".Select" + foreignTable.Name + MyConstants.WordDropDownListData + "();");
                                sb.AppendLine("                    Ddl" + column.Name + ".DataBind();");
                                sb.AppendLine("");
                            }
                        }
                    }
                }
            }

            // Any operation other than "update" selects add mode.
            sb.AppendLine("                    if (operation == \"update\")");
            sb.AppendLine("                    {");
            sb.AppendLine("                        LblTitle.Text = \"Edit " + _table.Name + "\";");
            sb.AppendLine("                        BtnUpdateRecord.Visible = true;");
            sb.AppendLine("                        BtnAddRecord.Visible = false;");
            sb.AppendLine("");
            sb.AppendLine("                        // retrieve id(s) to be updated");

            // ctr is incremented before use, so the first key column reads segment 1, matching the
            // segment layout above.
            foreach (Column pkColumn in _table.PrimaryKeyColumns)
            {
                ctr++;

                if (_isUseFriendlyUrls)
                {
                    sb.AppendLine("                        string " + pkColumn.NameCamelStyle + " = queryStrings[" + ctr + "];");
                }
                else
                {
                    // Request keys use the lowercased column name, e.g. column OrderId is read
                    // from Request["orderid"].
                    sb.AppendLine("                        string " + pkColumn.NameCamelStyle + " = (string)Request[\"" + pkColumn.Name.ToLower() + "\"];");
                }

                // A single key gives just that key's check; composite keys are joined with &&,
                // e.g. orderId and productId give "!String.IsNullOrEmpty(orderId) &&
                // !String.IsNullOrEmpty(productId)".
                if (_table.PrimaryKeyCount == 1)
                    conditionPH = "!String.IsNullOrEmpty(" + pkColumn.NameCamelStyle + ")";
                else
                {
                    if (ctr > 1)
                        conditionPH = conditionPH + " && ";

                    conditionPH = conditionPH + "!String.IsNullOrEmpty(" + pkColumn.NameCamelStyle + ")";
                }
            }

            sb.AppendLine("");
            sb.AppendLine("                        if (" + conditionPH + ")");
            sb.AppendLine("                        {");
            sb.AppendLine("                            // retrieve record to be updated");
            // The record is loaded after converting the string key variables through a helper; if
            // any key is missing, the block is skipped and the page shows edit mode with empty
            // controls.
            sb.AppendLine("                            " + _table.Name + " " + _table.VariableObjName + " = " + _nameSpace + "." + MyConstants.WordBusinessObject + "." + _table.Name + ".SelectByPrimaryKey(" + Functions.GetCommaDelimitedPrimaryKeyVariablesWithConvert(_table, _language, true) + ");");
            sb.AppendLine("");
            sb.AppendLine("                            if (" + _table.VariableObjName + " != null)");
            sb.AppendLine("                            {");

            string returnValue;

            // Fills controls from the loaded object: key controls are disabled so the key cannot
            // change on update, foreign-key columns use a helper that sets the drop-down, and
            // other columns are set here only when non-nullable or string, always for keys, never
            // for non-key columns flagged IsIdentity, IsComputed, IsUniqueIdWithNewId or
            // IsDateWithGetDate.
            foreach (Column column in _table.Columns)
            {
                if (column.IsPrimaryKey)
                {
                    sb.AppendLine("                                " + column.WebControlID + ".Enabled = false;");
                }

                if (column.IsForeignKey)
                {
                    returnValue = Functions.GetWebControlFieldAssignmentReverse(_table, column, _selectedTables, _language);
                    sb.AppendLine("                                " + returnValue);
                }
                else
                {
                    if (column.IsNullable == false  || column.IsStringField == true)
                    {
                        if (column.IsPrimaryKey ||
                            (!column.IsIdentity && !column.IsComputed && !column.IsUniqueIdWithNewId && !column.IsDateWithGetDate))
                        {
                            sb.AppendLine("                                " + column.WebControlFieldAssignmentReverse);
                        }
                    }
                }
            }

            // Nullable non-string columns that are neither key nor foreign key are handled apart
            // from the loop above, and each assignment is wrapped in a null check, so it runs only
            // when the property has a value.
            foreach (Column column in _table.Columns)
            {
                if (column.IsPrimaryKey == false
                    && column.IsForeignKey == false 
                    && column.IsNullable == true 
                    && column.IsStringField == false
                    && !column.IsIdentity 
                    && !column.IsComputed 
                    && !column.IsUniqueIdWithNewId 
                    && !column.IsDateWithGetDate)
                {
                    sb.AppendLine("");
                    sb.AppendLine("                                if(" + _table.VariableObjName + "." + column.Name + " != null)");
                    sb.AppendLine("                                    " + column.WebControlFieldAssignmentReverse);
                }
            }

            sb.AppendLine("                            }");
            sb.AppendLine("                        }");
            sb.AppendLine("                    }");
            sb.AppendLine("                    else");
            sb.AppendLine("                    {");
            sb.AppendLine("                        // add a record");       

            // In add mode the key panel is hidden once if any key column is flagged
            // IsPrimaryKeyUnique; the break keeps the line from repeating for composite keys.
            foreach (Column column in _table.PrimaryKeyColumns)
            {
                if (column.IsPrimaryKeyUnique)
                {
                    sb.AppendLine("                        PnlPrimaryKey.Visible = false;");
                    break;
                }
            }

            // In add mode only the add button stays visible.
            sb.AppendLine("                        BtnUpdateRecord.Visible = false;");
            sb.AppendLine("                    }");
            sb.AppendLine("                }");

            // The else attached to the segment-count check makes any other segment count, none
            // included, open the page in add mode with the same panel and button rules.
            if (_isUseFriendlyUrls)
            {
                sb.AppendLine("                else");
                sb.AppendLine("                {");
                sb.AppendLine("                    // no query strings, add a record");
                foreach (Column column in _table.PrimaryKeyColumns)
                {
                    if (column.IsPrimaryKeyUnique)
                    {
                        sb.AppendLine("                    PnlPrimaryKey.Visible = false;");
                        break;
                    }
                }
                sb.AppendLine("                    BtnUpdateRecord.Visible = false;");
                sb.AppendLine("                }");
            }

            sb.AppendLine("            }");
            sb.AppendLine("        }");
            sb.AppendLine("");
            // Both buttons route to one method with an operation string; the update path reloads
            // the record from the key controls that Page_Load filled and disabled.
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
            // IsValid reflects the page validators; when it is false nothing is saved and no
            // redirect happens.
            sb.AppendLine("            if (IsValid)");
            sb.AppendLine("            {");
            sb.AppendLine("                " + _table.Name + " " + _table.VariableObjName + ";");
            sb.AppendLine("");
            sb.AppendLine("                if (operation == \"update\")");
            // Update re-reads the stored record from the key controls and then overwrites its
            // fields below; add starts from a new object.
            sb.AppendLine("                    " + _table.VariableObjName + " = " + _nameSpace + "." + MyConstants.WordBusinessObject + "." + _table.Name + ".SelectByPrimaryKey(" + Functions.GetCommaDelimitedPrimaryKeyWebControlsWithConvert(_table, _selectedTables, _language) + ");");
            sb.AppendLine("                else");
            sb.AppendLine("                {");
            sb.AppendLine("                    " + _table.VariableObjName + " = new " + _table.Name + "();");

            foreach (Column column in _table.PrimaryKeyColumns)
            {
                // On insert, key columns flagged IsPrimaryKeyUnique are never read from controls,
                // matching the key panel hidden in add mode; the other key columns come from user
                // input.
                if (column.IsPrimaryKeyUnique == false)
                {
                    if (column.IsForeignKey)
                    {
                        returnValue = Functions.GetWebControlFieldAssignment(_table, column, _selectedTables, _language);
                        sb.AppendLine("                    " + returnValue);
                    }
                    else
                        sb.AppendLine("                    " + column.WebControlFieldAssignment);
                }
            }

            sb.AppendLine("                }");
            sb.AppendLine("");

            // Non-nullable columns and every bit column are assigned directly, skipping keys and
            // the generated-value flags; ctr only decides whether a blank separator line follows.
            ctr = 0;
            string webControlValue;

            foreach (Column column in _table.Columns)
            {
                if (!column.IsNullable || column.SQLDataType == SQLType.bit)
                {
                    if (!column.IsPrimaryKey &&
                        !column.IsIdentity &&
                        !column.IsComputed &&
                        !column.IsUniqueIdWithNewId &&
                        !column.IsDateWithGetDate)
                    {
                        if (column.IsForeignKey)
                        {
                            returnValue = Functions.GetWebControlFieldAssignment(_table, column, _selectedTables, _language);
                            sb.AppendLine("                " + returnValue);
                        }
                        else
                            sb.AppendLine("                " + column.WebControlFieldAssignment);

                        ctr++;
                    }
                }
            }

            if (ctr > 0)
                sb.AppendLine("");

            // Remaining nullable non-bit columns become null when their control value is empty;
            // otherwise the converted value is assigned, with the helper supplying the expression
            // that reads the control.
            foreach (Column column in _table.Columns)
            {
                if (column.IsNullable && column.SQLDataType != SQLType.bit &&
                    !column.IsIdentity &&
                    !column.IsComputed &&
                    !column.IsUniqueIdWithNewId &&
                    !column.IsDateWithGetDate)
                {
                    webControlValue = Functions.GetWebControllValue(_table, column, _selectedTables);
                    sb.AppendLine("                if (String.IsNullOrEmpty(" + webControlValue + "))");
                    sb.AppendLine("                    " + _table.VariableObjName + "." + column.Name + " = null;");
                    sb.AppendLine("                else");

                    if (column.IsForeignKey)
                    {
                        returnValue = Functions.GetWebControlFieldAssignment(_table, column, _selectedTables, _language);
                        sb.AppendLine("                    " + returnValue);
                    }
                    else
                        sb.AppendLine("                    " + column.WebControlFieldAssignment);

                    sb.AppendLine("");
                }
            }

            // The variable is declared only for single-key tables, the only case where Insert's
            // result is captured below.
            if (_table.PrimaryKeyCount == 1)
            {
                sb.AppendLine("                // the insert method returns the newly created primary key");
                sb.AppendLine("                " + _table.FirstPrimaryKeySystemType + " newlyCreatedPrimaryKey;");
                sb.AppendLine("");
            }

            // ASPNET45 pages wrap the save in try/catch, report failures through
            // Functions.ShowModalError and redirect only when no exception occurred; older pages
            // save and redirect with no catch, so exceptions leave the method.
            if (_appType == ApplicationType.ASPNET45)
            {
                // Redirect target: the grid view page in its folder, with the WordWeb suffix, when
                // forms are organized, otherwise the grid view prefix plus table name; a prefix
                // "List" and table "Order" give "~/ListOrder" plus WordDotAspx.
                string gridViewWebFormName = _organizeWebForm.PrefixForCheckedWebFormGridView + _table.Name + MyConstants.WordDotAspx;
                if (_isOrganizeGeneratedWebForms)
                {
                    gridViewWebFormName = _organizeWebForm.FolderForCheckedWebFormGridView + "/" + _table.Name + MyConstants.WordWeb + MyConstants.WordDotAspx;
                }

                // The flag stays true unless the catch block runs, and the redirect below depends
                // on it.
                sb.AppendLine("                bool isNoErrors = true;");
                sb.AppendLine("");
                sb.AppendLine("                try");
                sb.AppendLine("                {");
                sb.AppendLine("                    if (operation == \"update\")");
                sb.AppendLine("                        " + _table.VariableObjName + ".Update();");
                sb.AppendLine("                    else");

                if (_table.PrimaryKeyCount == 1)
                    sb.AppendLine("                        newlyCreatedPrimaryKey = " + _table.VariableObjName + ".Insert();");
                else
                    sb.AppendLine("                        " + _table.VariableObjName + ".Insert();");

                sb.AppendLine("");
                sb.AppendLine("                }");
                sb.AppendLine("                catch (Exception ex)");
                sb.AppendLine("                {");
                sb.AppendLine("                    if (operation == \"update\")");
                sb.AppendLine("                        Functions.ShowModalError(ex, this, \"An rror occured on item update!\");");
                sb.AppendLine("                    else");
                sb.AppendLine("                        Functions.ShowModalError(ex, this, \"An error occured on item insertion!\");");
                sb.AppendLine("");
                sb.AppendLine("                    isNoErrors = false;");
                sb.AppendLine("                }");
                sb.AppendLine("");
                sb.AppendLine("                if(isNoErrors)");
                
                if (_isUseFriendlyUrls)
                {
                    // Friendly URLs redirect to the path without the WordDotAspx suffix.
                    sb.AppendLine("                    Response.Redirect(\"~/" + gridViewWebFormName.Replace(MyConstants.WordDotAspx,"") + "\");");
                }
                else
                {
                    sb.AppendLine("                    Response.Redirect(\"~/" + gridViewWebFormName + "\");");
                }
            }
            else
            {
                sb.AppendLine("                if (operation == \"update\")");
                sb.AppendLine("                    " + _table.VariableObjName + ".Update();");
                sb.AppendLine("                else");

                if (_table.PrimaryKeyCount == 1)
                    sb.AppendLine("                    newlyCreatedPrimaryKey = " + _table.VariableObjName + ".Insert();");
                else
                    sb.AppendLine("                    " + _table.VariableObjName + ".Insert();");

                sb.AppendLine("");

                // Same target naming as the ASPNET45 branch, but always with the suffix kept.
                string gridViewWebFormName = _organizeWebForm.PrefixForCheckedWebFormGridView + _table.Name + MyConstants.WordDotAspx;
                if (_isOrganizeGeneratedWebForms)
                {
                    gridViewWebFormName = _organizeWebForm.FolderForCheckedWebFormGridView + "/" + _table.Name + MyConstants.WordWeb + MyConstants.WordDotAspx;
                }

                // Reached only if Update or Insert returned without throwing.
                sb.AppendLine("                Response.Redirect(\"~/" + gridViewWebFormName + "\");");
            }

            sb.AppendLine("            }");
            sb.AppendLine("        }");
        }

        /// <summary>
        /// Emits the same logic as AppendAddEditOperations in VB syntax, with event handlers
        /// attached through Handles clauses; both methods have to change together to keep C# and VB
        /// pages alike.
        /// </summary>
        private void AppendAddEditOperationsVB(StringBuilder sb)
        {
            int ctr = 0;
            string conditionPH = string.Empty;

            sb.AppendLine("        Protected Sub Page_Load(ByVal sender As Object, ByVal e As System.EventArgs) Handles Me.Load");
            // Each If opened here closes with a matching End If later: IsPostBack, then the
            // operation or segment-count check, then the update or add choice; the friendly Else
            // sits between the last two closings.
            sb.AppendLine("            If Not IsPostBack Then");
            sb.AppendLine("");

            if (_isUseFriendlyUrls)
            {
                if (_appType == ApplicationType.ASPNET45)
                {
                    foreach (Column column in _table.Columns)
                    {
                        if (column.IsForeignKey)
                        {
                            Table foreignTable = Functions.GetForeignTable(_table, column, _selectedTables);

                            if (foreignTable != null && foreignTable.PrimaryKeyCount == 1)
                            {
                                // ASPNET45 friendly pages bind each qualifying drop-down before
                                // the segment check, as in C#.
                                sb.AppendLine("                Ddl" + column.Name + ".DataSource = " + foreignTable.Name + ".Select" + foreignTable.Name + MyConstants.WordDropDownListData + "()");
                                sb.AppendLine("                Ddl" + column.Name + ".DataBind()");
                                sb.AppendLine("");
                            }
                        }
                    }
                }

                sb.AppendLine("                Dim queryStrings As IList(Of String) = Request.GetFriendlyUrlSegments()");
                sb.AppendLine("");
                // Same segment rule as C#: key count plus one, with segment 0 as the operation.
                sb.AppendLine("                If queryStrings.Count = " + (_table.PrimaryKeyCount + 1) + " Then");
                sb.AppendLine("                    Dim operation As String = queryStrings(0)");
                sb.AppendLine("");
            }
            else
            {
                // DirectCast mirrors the C# cast; the bracketed [String] in the check below names
                // the same String type.
                sb.AppendLine("                Dim operation As String = DirectCast(Request(\"operation\"), String)");
                sb.AppendLine("");
                sb.AppendLine("                If Not [String].IsNullOrEmpty(operation) Then");

                if (_appType == ApplicationType.ASPNET45)
                {
                    foreach (Column column in _table.Columns)
                    {
                        if (column.IsForeignKey)
                        {
                            Table foreignTable = Functions.GetForeignTable(_table, column, _selectedTables);

                            if (foreignTable != null && foreignTable.PrimaryKeyCount == 1)
                            {
                                // Here the binding runs only when an operation value is present.
                                sb.AppendLine("                    Ddl" + column.Name + ".DataSource = " + foreignTable.Name + ".Select" + foreignTable.Name + MyConstants.WordDropDownListData + "()");
                                sb.AppendLine("                    Ddl" + column.Name + ".DataBind()");
                                sb.AppendLine("");
                            }
                        }
                    }
                }
            }

            // Edit mode sets the title and shows only the update button.
            sb.AppendLine("                    If operation = \"update\" Then");
            sb.AppendLine("                        LblTitle.Text = \"Edit " + _table.Name + "\"");
            sb.AppendLine("                        BtnUpdateRecord.Visible = True");
            sb.AppendLine("                        BtnAddRecord.Visible = False");
            sb.AppendLine("");
            sb.AppendLine("                        ' retrieve id(s) to be updated");

            foreach (Column pkColumn in _table.PrimaryKeyColumns)
            {
                // ctr starts at 1 for the first key, so keys read queryStrings(1) onward.
                ctr++;                

                if (_isUseFriendlyUrls)
                {
                    sb.AppendLine("                        Dim " + pkColumn.NameCamelStyle + " As String = queryStrings(" + ctr + ")");
                }
                else
                {
                    // Keys are read under the lowercased column name, as in C#.
                    sb.AppendLine("                        Dim " + pkColumn.NameCamelStyle + " As String = DirectCast(Request(\"" + pkColumn.Name.ToLower() + "\"), String)");
                }

                // A single key gives only its own check; composite keys are joined with And.
                if (_table.PrimaryKeyCount == 1)
                    conditionPH = "Not String.IsNullOrEmpty(" + pkColumn.NameCamelStyle + ")";
                else
                {
                    if (ctr > 1)
                        conditionPH = conditionPH + " And ";

                    conditionPH = conditionPH + "Not [String].IsNullOrEmpty(" + pkColumn.NameCamelStyle + ")";
                }
            }

            sb.AppendLine("");
            sb.AppendLine("                        If " + conditionPH + " Then");
            sb.AppendLine("                            ' retrieve record to be updated");
            // Same key conversion helper as C#, asked for VB output through _language.
            sb.AppendLine("                            Dim " + _table.VariableObjName + " As " + _table.Name + " = " + _nameSpace + "." + MyConstants.WordBusinessObject + "." + _table.Name + ".SelectByPrimaryKey(" + Functions.GetCommaDelimitedPrimaryKeyVariablesWithConvert(_table, _language, true) + ")");
            sb.AppendLine("");
            sb.AppendLine("                            If " + _table.VariableObjName + " IsNot Nothing Then");

            string returnValue;

            // Same fill rules as C#: keys disabled, foreign keys through the helper, other columns
            // only when non-nullable or string and not flagged as generated.
            foreach (Column column in _table.Columns)
            {
                if (column.IsPrimaryKey)
                {
                    sb.AppendLine("                                " + column.WebControlID + ".Enabled = False");
                }

                if (column.IsForeignKey)
                {
                    returnValue = Functions.GetWebControlFieldAssignmentReverse(_table, column, _selectedTables, _language);
                    sb.AppendLine("                                " + returnValue);
                }
                else
                {
                    if (column.IsNullable == false || column.IsStringField == true)
                    {
                        if (column.IsPrimaryKey ||
                            (!column.IsIdentity && !column.IsComputed && !column.IsUniqueIdWithNewId && !column.IsDateWithGetDate))
                        {
                            sb.AppendLine("                                " + column.WebControlFieldAssignmentReverse);
                        }
                    }
                }
            }

            // Nullable value columns get an If ... IsNot Nothing guard around their control
            // assignment.
            foreach (Column column in _table.Columns)
            {
                if (column.IsPrimaryKey == false 
                    && column.IsForeignKey == false 
                    && column.IsNullable == true 
                    && column.IsStringField == false
                    && !column.IsIdentity 
                    && !column.IsComputed 
                    && !column.IsUniqueIdWithNewId 
                    && !column.IsDateWithGetDate)
                {
                    sb.AppendLine("");
                    sb.AppendLine("                                If " + _table.VariableObjName + "." + column.Name + " IsNot Nothing Then ");
                    sb.AppendLine("                                    " + column.WebControlFieldAssignmentReverse);
                    sb.AppendLine("                                End If ");
                }
            }

            sb.AppendLine("                            End If");
            sb.AppendLine("                        End If");
            sb.AppendLine("                    Else");
            sb.AppendLine("                        ' add a record");

            // Hides the key panel once when any key column is flagged IsPrimaryKeyUnique, as in
            // C#.
            foreach (Column pkColumn in _table.PrimaryKeyColumns)
            {
                if (pkColumn.IsPrimaryKeyUnique)
                {
                    sb.AppendLine("                        PnlPrimaryKey.Visible = False");
                    break;
                }
            }

            // Add mode hides the update button.
            sb.AppendLine("                        BtnUpdateRecord.Visible = False");
            sb.AppendLine("                    End If");

            // This Else pairs with the segment-count check, as in the C# version, so the plain add
            // page with no segments opens in add mode too.
            if (_isUseFriendlyUrls)
            {
                sb.AppendLine("                Else");
                sb.AppendLine("                    ' no query strings, add a record");
                foreach (Column pkColumn in _table.PrimaryKeyColumns)
                {
                    if (pkColumn.IsPrimaryKeyUnique)
                    {
                        sb.AppendLine("                    PnlPrimaryKey.Visible = False");
                        break;
                    }
                }
                // The friendly else branch repeats the add-mode button rule for pages reached
                // without a matching segment count.
                sb.AppendLine("                    BtnUpdateRecord.Visible = False");
            }

            sb.AppendLine("                End If");
            sb.AppendLine("            End If");
            sb.AppendLine("        End Sub");
            sb.AppendLine("");
            // Both handlers pass a fixed operation string to one shared save routine.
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
            // The object variable is declared empty and is set in both branches below before it is
            // used.
            sb.AppendLine("                Dim " + _table.VariableObjName + " As " + _table.Name + "");
            sb.AppendLine("");
            sb.AppendLine("                If operation = \"update\" Then");
            sb.AppendLine("                    " + _table.VariableObjName + " = " + _nameSpace + "." + MyConstants.WordBusinessObject + "." + _table.Name + ".SelectByPrimaryKey(" + Functions.GetCommaDelimitedPrimaryKeyWebControlsWithConvert(_table, _selectedTables, _language) + ")");
            sb.AppendLine("                Else");
            sb.AppendLine("                    " + _table.VariableObjName + " = New " + _table.Name + "()");

            // Key columns not flagged IsPrimaryKeyUnique are copied from controls only for new
            // records.
            foreach (Column column in _table.PrimaryKeyColumns)
            {
                if (column.IsPrimaryKeyUnique == false)
                {
                    if (column.IsForeignKey)
                    {
                        returnValue = Functions.GetWebControlFieldAssignment(_table, column, _selectedTables, _language);
                        sb.AppendLine("                    " + returnValue);
                    }
                    else
                        sb.AppendLine("                    " + column.WebControlFieldAssignment);
                }
            }

            sb.AppendLine("                End If");
            sb.AppendLine("");

            ctr = 0;
            string webControlValue;

            // Direct assignments for non-nullable and bit columns, with the same exclusions as C#.
            foreach (Column column in _table.Columns)
            {
                if (!column.IsNullable || column.SQLDataType == SQLType.bit)
                {
                    if (!column.IsPrimaryKey &&
                        !column.IsIdentity &&
                        !column.IsComputed &&
                        !column.IsUniqueIdWithNewId &&
                        !column.IsDateWithGetDate)
                    {
                        if (column.IsForeignKey)
                        {
                            returnValue = Functions.GetWebControlFieldAssignment(_table, column, _selectedTables, _language);
                            sb.AppendLine("                " + returnValue);
                        }
                        else
                            sb.AppendLine("                " + column.WebControlFieldAssignment);

                        ctr++;
                    }
                }
            }

            // The blank separator follows only when at least one direct assignment was written.
            if (ctr > 0)
                sb.AppendLine("");

            foreach (Column column in _table.Columns)
            {
                if (column.IsNullable &&
                    column.SQLDataType != SQLType.bit &&
                    !column.IsIdentity &&
                    !column.IsComputed &&
                    !column.IsUniqueIdWithNewId &&
                    !column.IsDateWithGetDate)
                {
                    // An empty control value sets the property to Nothing; otherwise the converted
                    // value is assigned.
                    webControlValue = Functions.GetWebControllValue(_table, column, _selectedTables);
                    sb.AppendLine("                If String.IsNullOrEmpty(" + webControlValue + ") Then");
                    sb.AppendLine("                    " + _table.VariableObjName + "." + column.Name + " = Nothing");
                    sb.AppendLine("                Else");

                    if (column.IsForeignKey)
                    {
                        returnValue = Functions.GetWebControlFieldAssignment(_table, column, _selectedTables, _language);
                        sb.AppendLine("                    " + returnValue);
                    }
                    else
                        sb.AppendLine("                    " + column.WebControlFieldAssignment);

                    sb.AppendLine("                End If");
                    sb.AppendLine("");
                }
            }

            if (_table.PrimaryKeyCount == 1)
            {
                sb.AppendLine("                ' the insert method returns the newly created primary key");
                // Declared only for single-key tables, where Insert's result is captured.
                sb.AppendLine("                Dim newlyCreatedPrimaryKey As " + _table.FirstPrimaryKeySystemType);
                sb.AppendLine("");
            }

            // ASPNET45 pages wrap the save in Try/Catch and redirect only while isNoErrors stays
            // True.
            if (_appType == ApplicationType.ASPNET45)
            {
                string gridViewWebFormName = _organizeWebForm.PrefixForCheckedWebFormGridView + _table.Name + MyConstants.WordDotAspx;
                if (_isOrganizeGeneratedWebForms)
                {
                    gridViewWebFormName = _organizeWebForm.FolderForCheckedWebFormGridView + "/" + _table.Name + MyConstants.WordWeb + MyConstants.WordDotAspx;
                }

                sb.AppendLine("                Dim isNoErrors As Boolean = True");
                sb.AppendLine("");
                sb.AppendLine("                Try");
                sb.AppendLine("                    If operation = \"update\" Then");
                sb.AppendLine("                        " + _table.VariableObjName + ".Update()");
                sb.AppendLine("                    Else");

                if (_table.PrimaryKeyCount == 1)
                    sb.AppendLine("                        newlyCreatedPrimaryKey = " + _table.VariableObjName + ".Insert()");
                else
                    sb.AppendLine("                        " + _table.VariableObjName + ".Insert()");

                sb.AppendLine("                    End If");
                sb.AppendLine("");
                sb.AppendLine("                Catch ex As Exception");
                sb.AppendLine("                    If operation = \"update\" Then");
                sb.AppendLine("                        Functions.ShowModalError(ex, Me, \"An rror occured on item update!\")");
                sb.AppendLine("                    Else");
                sb.AppendLine("                        Functions.ShowModalError(ex, Me, \"An error occured on item insertion!\")");
                sb.AppendLine("                    End If");
                sb.AppendLine("");
                sb.AppendLine("                    isNoErrors = False");
                sb.AppendLine("                End Try");
                sb.AppendLine("");
                sb.AppendLine("                If isNoErrors Then");
                
                if (_isUseFriendlyUrls)
                {
                    // Friendly URLs drop the WordDotAspx suffix from the redirect path.
                    sb.AppendLine("                    Response.Redirect(\"~/" + gridViewWebFormName.Replace(MyConstants.WordDotAspx,"") + "\")");
                }
                else
                {
                    sb.AppendLine("                    Response.Redirect(\"~/" + gridViewWebFormName + "\")");
                }

                sb.AppendLine("                End If");
            }
            else
            {
                // Older VB pages save and redirect with no error handling, so exceptions leave the
                // method.
                sb.AppendLine("                If operation = \"update\" Then");
                sb.AppendLine("                    " + _table.VariableObjName + ".Update()");
                sb.AppendLine("                Else");

                if (_table.PrimaryKeyCount == 1)
                    sb.AppendLine("                    newlyCreatedPrimaryKey = " + _table.VariableObjName + ".Insert()");
                else
                    sb.AppendLine("                    " + _table.VariableObjName + ".Insert()");

                sb.AppendLine("                End If");
                sb.AppendLine("");

                // Same grid view naming as the ASPNET45 branch.
                string gridViewWebFormName = _organizeWebForm.PrefixForCheckedWebFormGridView + _table.Name + MyConstants.WordDotAspx;
                if (_isOrganizeGeneratedWebForms)
                {
                    gridViewWebFormName = _organizeWebForm.FolderForCheckedWebFormGridView + "/" + _table.Name + MyConstants.WordWeb + MyConstants.WordDotAspx;
                }

                sb.AppendLine("                Response.Redirect(\"~/" + gridViewWebFormName + "\")");
            }

            sb.AppendLine("            End If");
            sb.AppendLine("        End Sub");
        }

        // this method is needed if we want to display more than one table in the addedit web form 
        // with a relationship to each other
        private void AppendUnboundWebFormOperations(StringBuilder sb)
        {
            // Emits only empty Page_Load and button handler bodies; the generated code neither
            // reads nor saves any record.
            sb.AppendLine("        protected void Page_Load(object sender, EventArgs e)");
            sb.AppendLine("        {");
            sb.AppendLine("        }");
            sb.AppendLine("");
            sb.AppendLine("        protected void BtnAddRecord_Click(object sender, EventArgs e)");
            sb.AppendLine("        {");
            sb.AppendLine("        }");
            sb.AppendLine("");
            sb.AppendLine("        protected void BtnUpdateRecord_Click(object sender, EventArgs e)");
            sb.AppendLine("        {");
            sb.AppendLine("        }");
        }

        // this method is needed if we want to display more than one table in the addedit web form 
        // with a relationship to each other
        private void AppendUnboundWebFormOperationsVB(StringBuilder sb)
        {
            // The VB stubs carry Handles clauses, so they are attached to the page and buttons
            // even while empty.
            sb.AppendLine("        Protected Sub Page_Load(ByVal sender As Object, ByVal e As System.EventArgs) Handles Me.Load");
            sb.AppendLine("        End Sub");
            sb.AppendLine("");
            sb.AppendLine("        Protected Sub BtnAddRecord_Click(sender As Object, e As EventArgs) Handles BtnAddRecord.Click");
            sb.AppendLine("        End Sub");
            sb.AppendLine("");
            sb.AppendLine("        Protected Sub BtnUpdateRecord_Click(sender As Object, e As EventArgs) Handles BtnUpdateRecord.Click");
            sb.AppendLine("        End Sub");
        }
    }
}
