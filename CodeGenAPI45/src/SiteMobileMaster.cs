using System.IO;
using System.Text;
using CodeGenAPI45.Enum;

namespace CodeGenAPI45
{
    /// <summary>
    /// Writes Site.Mobile.master in the constructor. With friendly URLs on, mobile browsers get
    /// the pages through this master instead of Site.master, so it has the same content
    /// placeholders, scripts and page-called functions, a ScriptManager for the pages'
    /// UpdatePanels, and the ViewSwitcher control. It has no server code, so no code-behind is
    /// written.
    /// </summary>
    public class SiteMobileMaster
    {
        private string _fullFileNamePath;
        private Language _language;

        /// <summary>
        /// Writes fullFileNamePath at once, replacing any file there.
        /// </summary>
        public SiteMobileMaster(string fullFileNamePath, Language language, string fileExtension)
        {
            _fullFileNamePath = fullFileNamePath;
            _language = language;

            Generate();
        }

        private void Generate()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("<%@ Master Language=\"" + (_language == Language.CSharp ? "C#" : "VB") + "\" AutoEventWireup=\"true\" %>");
            sb.AppendLine("<%@ Register Src=\"~/" + MyConstants.WordViewSwitcherDotAscx + "\" TagPrefix=\"friendlyUrls\" TagName=\"ViewSwitcher\" %>");
            sb.AppendLine("");
            sb.AppendLine("<!DOCTYPE html>");
            sb.AppendLine("<html lang=\"en\">");
            sb.AppendLine("<head runat=\"server\">");
            sb.AppendLine("    <meta name=\"viewport\" content=\"width=device-width\" />");
            sb.AppendLine("    <title></title>");
            sb.AppendLine("    <asp:PlaceHolder runat=\"server\">");
            sb.AppendLine("        <%: Scripts.Render(\"~/Scripts/jquery-1.8.3.min.js\", \"~/Scripts/jquery-ui-1.9.2.min.js\") %>");
            sb.AppendLine("    </asp:PlaceHolder>");
            sb.AppendLine("    <webopt:BundleReference runat=\"server\" Path=\"~/Styles/css\" />");
            sb.AppendLine("    <script type=\"text/javascript\">");
            sb.AppendLine("        function ShowError(message, title) { $(\"<div></div>\").text(message).dialog({ title: title || \"An error occured!\", modal: true }); }");
            sb.AppendLine("        function ShowHtmlError(message, title) { $(\"<div></div>\").html(message).dialog({ title: title || \"An error occured!\", modal: true }); }");
            sb.AppendLine("        function SetGridViewHoverOn(row) { $(row).addClass(\"gridviewRowHover\"); }");
            sb.AppendLine("        function SetGridViewHoverOff(row) { $(row).removeClass(\"gridviewRowHover\"); }");
            sb.AppendLine("    </script>");
            sb.AppendLine("    <asp:ContentPlaceHolder ID=\"HeadContent\" runat=\"server\" />");
            sb.AppendLine("</head>");
            sb.AppendLine("<body>");
            sb.AppendLine("    <form runat=\"server\">");
            sb.AppendLine("    <asp:ScriptManager runat=\"server\" />");
            sb.AppendLine("    <asp:ContentPlaceHolder ID=\"MainContent\" runat=\"server\" />");
            sb.AppendLine("    <friendlyUrls:ViewSwitcher runat=\"server\" />");
            sb.AppendLine("    </form>");
            sb.AppendLine("</body>");
            sb.AppendLine("</html>");

            using (StreamWriter sw = new StreamWriter(_fullFileNamePath))
            {
                sw.Write(sb.ToString());
            }
        }
    }
}
