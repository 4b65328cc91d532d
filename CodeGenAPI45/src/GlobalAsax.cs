/*
 * Builds the text of an ASP.NET Global.asax in a StringBuilder and writes it to disk during
 * construction, so creating the object does the whole job. The constructor only copies its
 * arguments into fields and then calls Generate, which reads nothing but those fields. The output
 * is three or four directives followed by a server script block. That block's Application_Start is
 * written in C# or VB, and the friendly-URL flag adds both a routing import and a route
 * registration call.
 */
using System.IO;
using System.Text;
using CodeGenAPI45.Enum;

namespace CodeGenAPI45
{
    /// <summary>
    /// Writes Global.asax in the constructor. Application_Start registers the script bundles of
    /// BundleConfig (namespace nameSpace) and, when friendly URLs are on, the routes of
    /// RouteConfig.
    /// </summary>
    public class GlobalAsax
    {
        private string _fullFileNamePath;
        private Language _language;
        private string _nameSpace;
        private string _languageAbbreviation;
        private bool _isUseFriendlyUrls;

        /// <summary>
        /// Writes fullFileNamePath at once, replacing any file there. The file is the same for
        /// every application type.
        /// </summary>
        public GlobalAsax(string fullFileNamePath, Language language, string nameSpace, string languageAbbreviation, ApplicationType appType, bool isUseFriendlyUrls)
        {
            _fullFileNamePath = fullFileNamePath;
            _language = language;
            _nameSpace = nameSpace;
            _languageAbbreviation = languageAbbreviation;
            _isUseFriendlyUrls = isUseFriendlyUrls;

            // Runs last because Generate reads every field set above.
            Generate();
        }

        private void Generate()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("<%@ Application Language=\"" + _languageAbbreviation + "\" %>");
            sb.AppendLine("<%@ Import Namespace=\"" + _nameSpace + "\" %>");
            sb.AppendLine("<%@ Import Namespace=\"System.Web.Optimization\" %>");
            if (_isUseFriendlyUrls)
            {
                // RouteTable below comes from this namespace, so this import and the
                // RegisterRoutes call share one flag and must change together.
                sb.AppendLine("<%@ Import Namespace=\"System.Web.Routing\" %>");
            }
            sb.AppendLine("");
            sb.AppendLine("<script runat=\"server\">");

            // Any Language value other than CSharp gets the VB form.
            if (_language == Language.CSharp)
            {
                sb.AppendLine("    void Application_Start(object sender, EventArgs e)");
                sb.AppendLine("    {");
                sb.AppendLine("        BundleConfig.RegisterBundles(BundleTable.Bundles);");
                if (_isUseFriendlyUrls)
                {
                    sb.AppendLine("        RouteConfig.RegisterRoutes(RouteTable.Routes);");
                }
                sb.AppendLine("    }");
            }
            else
            {
                sb.AppendLine("    Sub Application_Start(ByVal sender As Object, ByVal e As EventArgs)");
                sb.AppendLine("        BundleConfig.RegisterBundles(BundleTable.Bundles)");
                if (_isUseFriendlyUrls)
                {
                    sb.AppendLine("        RouteConfig.RegisterRoutes(RouteTable.Routes)");
                }
                sb.AppendLine("    End Sub");
            }

            sb.AppendLine("</script>");

            // Creates or truncates the file. Its folder must already exist, and the using block
            // closes the file even if Write throws.
            using (StreamWriter sw = new StreamWriter(_fullFileNamePath))
            {
                sw.Write(sb.ToString());
            }
        }
    }
}
