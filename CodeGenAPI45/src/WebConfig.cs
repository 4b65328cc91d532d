using System.IO;
using System.Text;

namespace CodeGenAPI45
{
    /// <summary>
    /// Writes the site's web.config in the constructor. The generated pages rely on it for the
    /// theme that holds the skin IDs (Theme1), for Scripts.Render and Styles.Render
    /// (System.Web.Optimization), for the webopt:BundleReference tag of the master page, and for
    /// the ArrowUp and ArrowDown keys the generated Functions class reads.
    /// </summary>
    public class WebConfig
    {
        private string _fullFileNamePath;

        /// <summary>
        /// Writes fullFileNamePath at once, replacing any file there. The file is the same for
        /// every application type.
        /// </summary>
        public WebConfig(string fullFileNamePath, ApplicationType appType)
        {
            _fullFileNamePath = fullFileNamePath;

            Generate();
        }

        private void Generate()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            sb.AppendLine("<configuration>");
            sb.AppendLine("  <appSettings>");
            // Functions.GridViewRowCreated prefixes these with "~/" for the sort-direction image.
            sb.AppendLine("    <add key=\"ArrowUp\" value=\"Images/ArrowUp.png\" />");
            sb.AppendLine("    <add key=\"ArrowDown\" value=\"Images/ArrowDown.png\" />");
            sb.AppendLine("  </appSettings>");
            sb.AppendLine("  <system.web>");
            // The VB model maps binary columns to System.Data.Linq.Binary, and ASP.NET 4's root
            // web.config no longer lists System.Data.Linq among the assemblies it compiles with.
            sb.AppendLine("    <compilation debug=\"true\" targetFramework=\"4.5\">");
            sb.AppendLine("      <assemblies>");
            sb.AppendLine("        <add assembly=\"System.Data.Linq, Version=4.0.0.0, Culture=neutral, PublicKeyToken=B77A5C561934E089\" />");
            sb.AppendLine("      </assemblies>");
            sb.AppendLine("    </compilation>");
            sb.AppendLine("    <httpRuntime targetFramework=\"4.5\" />");
            // Without the theme the SkinID values in the pages have nothing to match. As a style
            // sheet theme its skins only give defaults, so what a page sets itself wins.
            sb.AppendLine("    <pages styleSheetTheme=\"Theme1\">");
            sb.AppendLine("      <namespaces>");
            sb.AppendLine("        <add namespace=\"System.Web.Optimization\" />");
            sb.AppendLine("      </namespaces>");
            sb.AppendLine("      <controls>");
            sb.AppendLine("        <add assembly=\"Microsoft.AspNet.Web.Optimization.WebForms\" namespace=\"Microsoft.AspNet.Web.Optimization.WebForms\" tagPrefix=\"webopt\" />");
            sb.AppendLine("      </controls>");
            sb.AppendLine("    </pages>");
            sb.AppendLine("  </system.web>");
            sb.AppendLine("</configuration>");

            using (StreamWriter sw = new StreamWriter(_fullFileNamePath))
            {
                sw.Write(sb.ToString());
            }
        }
    }
}
