using System.IO;
using System.Text;
using CodeGenAPI45.Enum;

namespace CodeGenAPI45
{
    /// <summary>
    /// Writes the RouteConfig class in C# or VB in the constructor. Global.asax calls its
    /// RegisterRoutes when friendly URLs are on; it turns them on for the whole site. The class
    /// has no namespace, so Global.asax finds it without an import.
    /// </summary>
    public class RouteConfig
    {
        private string _fullFileNamePath;
        private Language _language;

        /// <summary>
        /// Writes fullFileNamePath at once, replacing any file there. Every language other than
        /// CSharp gives VB.
        /// </summary>
        public RouteConfig(string fullFileNamePath, Language language)
        {
            _fullFileNamePath = fullFileNamePath;
            _language = language;

            Generate();
        }

        private void Generate()
        {
            StringBuilder sb = new StringBuilder();

            // EnableFriendlyUrls keeps its default redirect mode (off), so the pages' page methods
            // (Page.aspx/GetX) and the .aspx links in Default.htm still reach the pages.
            if (_language == Language.CSharp)
            {
                sb.AppendLine("using System.Web.Routing;");
                sb.AppendLine("using Microsoft.AspNet.FriendlyUrls;");
                sb.AppendLine("");
                sb.AppendLine("public static class RouteConfig");
                sb.AppendLine("{");
                sb.AppendLine("    public static void RegisterRoutes(RouteCollection routes)");
                sb.AppendLine("    {");
                sb.AppendLine("        routes.EnableFriendlyUrls();");
                sb.AppendLine("    }");
                sb.AppendLine("}");
            }
            else
            {
                sb.AppendLine("Imports System.Web.Routing");
                sb.AppendLine("Imports Microsoft.AspNet.FriendlyUrls");
                sb.AppendLine("");
                sb.AppendLine("Public NotInheritable Class RouteConfig");
                sb.AppendLine("    Public Shared Sub RegisterRoutes(ByVal routes As RouteCollection)");
                sb.AppendLine("        routes.EnableFriendlyUrls()");
                sb.AppendLine("    End Sub");
                sb.AppendLine("End Class");
            }

            using (StreamWriter sw = new StreamWriter(_fullFileNamePath))
            {
                sw.Write(sb.ToString());
            }
        }
    }
}
