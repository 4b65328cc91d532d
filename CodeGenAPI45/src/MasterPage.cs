using System.IO;
using System.Text;
using CodeGenAPI45.Enum;

namespace CodeGenAPI45
{
    /// <summary>
    /// Writes the master page Site.master and its code-behind in C# or VB in the constructor.
    /// The master page holds the content placeholders the pages of appType name, loads jQuery,
    /// jQuery UI, the modernizr bundle and the "~/Styles/css" bundle of Bundle.config, and defines
    /// the script functions every page may call: ShowError and ShowHtmlError (registered by the
    /// generated Functions class) and SetGridViewHoverOn/Off (set on every grid row). For
    /// ASPNET45 it also holds the ScriptManager, which those pages don't carry themselves.
    /// </summary>
    public class MasterPage
    {
        private string _fullFileNamePath;
        private string _fileExtension;
        private string _nameSpace;
        private Language _language;
        private string _languageAbbreviation;
        private ApplicationType _appType;
        private string _websiteName;

        /// <summary>
        /// Writes fullFileNamePath, and fullFileNamePath plus fileExtension for the code-behind,
        /// at once, replacing any files there. Both paths come from fullFileNamePath, so path
        /// (the site folder) adds nothing.
        /// </summary>
        public MasterPage(string fullFileNamePath, string fileExtension, string nameSpace, string path, Language language, string languageAbbreviation, ApplicationType appType, string websiteName)
        {
            _fullFileNamePath = fullFileNamePath;
            _fileExtension = fileExtension;
            _nameSpace = nameSpace;
            _language = language;
            _languageAbbreviation = languageAbbreviation;
            _appType = appType;
            _websiteName = websiteName;

            GenerateMasterPage();
            GenerateCode();
        }

        private void GenerateMasterPage()
        {
            // These must match the ContentPlaceHolderID values of GridView, GridViewAccordion,
            // AddEdit and Detail.
            string headContentPlaceHolderName = "head";
            string mainContentPlaceHolderName = "ContentPlaceHolder1";
            if (_appType == ApplicationType.ASPNET45)
            {
                headContentPlaceHolderName = "HeadContent";
                mainContentPlaceHolderName = "MainContent";
            }

            StringBuilder sb = new StringBuilder();

            sb.AppendLine("<%@ Master Language=\"" + _languageAbbreviation + "\" AutoEventWireup=\"true\" CodeFile=\"" + MyConstants.WordSite + MyConstants.WordDotMaster + _fileExtension + "\" Inherits=\"" + _nameSpace + ".SiteMaster\" %>");
            sb.AppendLine("");
            sb.AppendLine("<!DOCTYPE html>");
            sb.AppendLine("<html lang=\"en\">");
            sb.AppendLine("<head runat=\"server\">");
            sb.AppendLine("    <meta charset=\"utf-8\" />");
            sb.AppendLine("    <title></title>");
            // The code blocks sit in a PlaceHolder so the head's own controls can still change.
            // jQuery is loaded here, before the pages' head content, because the pages' scripts
            // there call it at once.
            sb.AppendLine("    <asp:PlaceHolder runat=\"server\">");
            sb.AppendLine("        <%: Scripts.Render(\"~/bundles/modernizr\") %>");
            sb.AppendLine("        <%: Scripts.Render(\"~/Scripts/jquery-1.8.3.min.js\", \"~/Scripts/jquery-ui-1.9.2.min.js\") %>");
            sb.AppendLine("    </asp:PlaceHolder>");
            sb.AppendLine("    <webopt:BundleReference runat=\"server\" Path=\"~/Styles/css\" />");
            sb.AppendLine("    <script type=\"text/javascript\">");
            sb.AppendLine("        function ShowError(message, title) {");
            sb.AppendLine("            $(\"<div></div>\").text(message).dialog({ title: title || \"An error occured!\", modal: true, buttons: { \"OK\": function () { $(this).dialog(\"close\"); } } });");
            sb.AppendLine("        }");
            sb.AppendLine("");
            sb.AppendLine("        function ShowHtmlError(message, title) {");
            sb.AppendLine("            $(\"<div></div>\").html(message).dialog({ title: title || \"An error occured!\", modal: true, width: 600, buttons: { \"OK\": function () { $(this).dialog(\"close\"); } } });");
            sb.AppendLine("        }");
            sb.AppendLine("");
            sb.AppendLine("        function SetGridViewHoverOn(row) {");
            sb.AppendLine("            $(row).addClass(\"gridviewRowHover\");");
            sb.AppendLine("        }");
            sb.AppendLine("");
            sb.AppendLine("        function SetGridViewHoverOff(row) {");
            sb.AppendLine("            $(row).removeClass(\"gridviewRowHover\");");
            sb.AppendLine("        }");
            sb.AppendLine("    </script>");
            sb.AppendLine("    <asp:ContentPlaceHolder ID=\"" + headContentPlaceHolderName + "\" runat=\"server\" />");
            sb.AppendLine("</head>");
            sb.AppendLine("<body>");
            sb.AppendLine("    <form runat=\"server\">");

            // Other application types put a ScriptManager on each page, and a page may have only
            // one.
            if (_appType == ApplicationType.ASPNET45)
            {
                AppendScriptManager(sb);
            }

            sb.AppendLine("    <div id=\"header\">");
            sb.AppendLine("        <h1><asp:HyperLink NavigateUrl=\"~/Default.htm\" Text=\"" + _websiteName + "\" runat=\"server\" /></h1>");
            sb.AppendLine("    </div>");
            sb.AppendLine("    <div id=\"main\">");
            sb.AppendLine("        <asp:ContentPlaceHolder ID=\"" + mainContentPlaceHolderName + "\" runat=\"server\" />");
            sb.AppendLine("    </div>");
            sb.AppendLine("    </form>");
            sb.AppendLine("</body>");
            sb.AppendLine("</html>");

            using (StreamWriter sw = new StreamWriter(_fullFileNamePath))
            {
                sw.Write(sb.ToString());
            }
        }

        /// <summary>
        /// MsAjaxBundle and WebFormsBundle are the names the ScriptManager packages give to the
        /// BundleConfig bundles "~/bundles/MsAjaxJs" and "~/bundles/WebFormsJs". The System.Web
        /// scripts are listed with the paths of the WebFormsJs bundle so they load only once.
        /// </summary>
        private static void AppendScriptManager(StringBuilder sb)
        {
            sb.AppendLine("    <asp:ScriptManager runat=\"server\">");
            sb.AppendLine("        <Scripts>");
            sb.AppendLine("            <asp:ScriptReference Name=\"MsAjaxBundle\" />");

            foreach (string script in new string[] { "WebForms.js", "WebUIValidation.js", "MenuStandards.js", "Focus.js", "GridView.js", "DetailsView.js", "TreeView.js", "WebParts.js" })
            {
                sb.AppendLine("            <asp:ScriptReference Name=\"" + script + "\" Assembly=\"System.Web\" Path=\"~/Scripts/WebForms/" + script + "\" />");
            }

            sb.AppendLine("            <asp:ScriptReference Name=\"WebFormsBundle\" />");
            sb.AppendLine("        </Scripts>");
            sb.AppendLine("    </asp:ScriptManager>");
        }

        private void GenerateCode()
        {
            StringBuilder sb = new StringBuilder();

            if (_language == Language.CSharp)
            {
                sb.AppendLine("namespace " + _nameSpace);
                sb.AppendLine("{");
                sb.AppendLine("    public partial class SiteMaster : System.Web.UI.MasterPage");
                sb.AppendLine("    {");
                sb.AppendLine("    }");
                sb.AppendLine("}");
            }
            else
            {
                sb.AppendLine("Namespace " + _nameSpace);
                sb.AppendLine("    Partial Public Class SiteMaster");
                sb.AppendLine("        Inherits System.Web.UI.MasterPage");
                sb.AppendLine("    End Class");
                sb.AppendLine("End Namespace");
            }

            using (StreamWriter sw = new StreamWriter(_fullFileNamePath + _fileExtension))
            {
                sw.Write(sb.ToString());
            }
        }
    }
}
