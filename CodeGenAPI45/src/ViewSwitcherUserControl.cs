/*
 * Builds the text of a view-switching user control in memory and saves it to one file during
 * construction. Generate picks the directive language and the inline script block from the stored
 * language, then appends markup shared by both languages. Because of that shared markup, the C#
 * and VB branches must declare the same three properties the markup reads. Nothing is written
 * until the whole text is built.
 */
using System.IO;
using System.Text;
using CodeGenAPI45.Enum;

namespace CodeGenAPI45
{
    /// <summary>
    /// Writes ViewSwitcher.ascx in the constructor: the link Site.Mobile.master shows to switch
    /// between the mobile and the desktop view through the friendly URL switch route. Its code is
    /// inline, in C# or VB, so no code-behind is written. It hides itself when friendly URLs are
    /// off.
    /// </summary>
    public class ViewSwitcherUserControl
    {
        private string _fullFileNamePath;
        private Language _language;

        /// <summary>
        /// Writes fullFileNamePath at once, replacing any file there. Every language other than
        /// CSharp gives VB.
        /// </summary>
        public ViewSwitcherUserControl(string fullFileNamePath, Language language, string fileExtension)
        {
            // Both fields must be set before Generate runs, since it reads them instead of taking
            // parameters.
            _fullFileNamePath = fullFileNamePath;
            _language = language;

            Generate();
        }

        private void Generate()
        {
            StringBuilder sb = new StringBuilder();

            // The directive and the branch below test the same condition, so the declared page
            // language always matches the script the control holds.
            sb.AppendLine("<%@ Control Language=\"" + (_language == Language.CSharp ? "C#" : "VB") + "\" AutoEventWireup=\"true\" %>");
            sb.AppendLine("<%@ Import Namespace=\"System.Web.Routing\" %>");
            sb.AppendLine("<%@ Import Namespace=\"Microsoft.AspNet.FriendlyUrls.Resolvers\" %>");
            sb.AppendLine("");
            sb.AppendLine("<script runat=\"server\">");

            if (_language == Language.CSharp)
            {
                sb.AppendLine("    protected string CurrentView { get; private set; }");
                sb.AppendLine("    protected string AlternateView { get; private set; }");
                sb.AppendLine("    protected string SwitchUrl { get; private set; }");
                sb.AppendLine("");
                sb.AppendLine("    protected void Page_Load(object sender, EventArgs e)");
                sb.AppendLine("    {");
                // CurrentView and AlternateView come from one flag, so they are always opposite; a
                // mobile request renders "Mobile view | Switch to Desktop".
                sb.AppendLine("        bool isMobile = WebFormsFriendlyUrlResolver.IsMobileView(new HttpContextWrapper(Context));");
                sb.AppendLine("        CurrentView = isMobile ? \"Mobile\" : \"Desktop\";");
                sb.AppendLine("        AlternateView = isMobile ? \"Desktop\" : \"Mobile\";");
                sb.AppendLine("");
                sb.AppendLine("        string switchViewRouteName = \"AspNet.FriendlyUrls.SwitchView\";");
                // Returning early leaves SwitchUrl unset, but hiding the control keeps the link
                // without a target from rendering.
                sb.AppendLine("        if (RouteTable.Routes[switchViewRouteName] == null)");
                sb.AppendLine("        {");
                sb.AppendLine("            Visible = false;");
                sb.AppendLine("            return;");
                sb.AppendLine("        }");
                sb.AppendLine("");
                // The route values pick the target view. The current raw URL is URL-encoded so
                // that its own query string stays inside the single ReturnUrl parameter; for
                // example, /Products?id=5 becomes %2fProducts%3fid%3d5.
                sb.AppendLine("        SwitchUrl = GetRouteUrl(switchViewRouteName, new { view = AlternateView, __FriendlyUrls_SwitchViews = true }) + \"?ReturnUrl=\" + HttpUtility.UrlEncode(Request.RawUrl);");
                sb.AppendLine("    }");
            }
            else
            {
                sb.AppendLine("    Protected Property CurrentView As String");
                sb.AppendLine("    Protected Property AlternateView As String");
                sb.AppendLine("    Protected Property SwitchUrl As String");
                sb.AppendLine("");
                sb.AppendLine("    Protected Sub Page_Load(ByVal sender As Object, ByVal e As EventArgs)");
                sb.AppendLine("        Dim isMobile As Boolean = WebFormsFriendlyUrlResolver.IsMobileView(New HttpContextWrapper(Context))");
                sb.AppendLine("        CurrentView = If(isMobile, \"Mobile\", \"Desktop\")");
                sb.AppendLine("        AlternateView = If(isMobile, \"Desktop\", \"Mobile\")");
                sb.AppendLine("");
                sb.AppendLine("        Dim switchViewRouteName As String = \"AspNet.FriendlyUrls.SwitchView\"");
                sb.AppendLine("        If RouteTable.Routes(switchViewRouteName) Is Nothing Then");
                sb.AppendLine("            Visible = False");
                sb.AppendLine("            Return");
                sb.AppendLine("        End If");
                sb.AppendLine("");
                // Same logic as the C# line, written with & for concatenation and an anonymous
                // type with dot-prefixed members; a change to one branch needs the same change in
                // the other.
                sb.AppendLine("        SwitchUrl = GetRouteUrl(switchViewRouteName, New With {.view = AlternateView, .__FriendlyUrls_SwitchViews = True}) & \"?ReturnUrl=\" & HttpUtility.UrlEncode(Request.RawUrl)");
                sb.AppendLine("    End Sub");
            }

            sb.AppendLine("</script>");
            sb.AppendLine("");
            sb.AppendLine("<div id=\"viewSwitcher\">");
            // The <%: %> blocks HTML-encode the values they write.
            sb.AppendLine("    <%: CurrentView %> view | <a href=\"<%: SwitchUrl %>\" data-ajax=\"false\">Switch to <%: AlternateView %></a>");
            sb.AppendLine("</div>");

            // A StreamWriter opened on a path creates or truncates the file and writes UTF-8.
            // Disposing it in the using block flushes it, so the file is complete when the
            // constructor returns.
            using (StreamWriter sw = new StreamWriter(_fullFileNamePath))
            {
                sw.Write(sb.ToString());
            }
        }
    }
}
