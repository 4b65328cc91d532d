using System.IO;
using System.Text;

namespace CodeGenAPI45
{
    /// <summary>
    /// Writes Bundle.config in the constructor: the style bundle "~/Styles/css" holding
    /// Styles/global.css, which the master pages load through webopt:BundleReference. The script
    /// bundles are registered in code by BundleConfig.
    /// </summary>
    public class BundleDotConfigFile
    {
        private string _fullFileNamePath;

        /// <summary>
        /// Writes fullFileNamePath at once, replacing any file there.
        /// </summary>
        public BundleDotConfigFile(string fullFileNamePath)
        {
            _fullFileNamePath = fullFileNamePath;

            Generate();
        }

        private void Generate()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            sb.AppendLine("<bundles version=\"1.0\">");
            sb.AppendLine("  <styleBundle path=\"~/Styles/css\">");
            sb.AppendLine("    <include path=\"~/Styles/global.css\" />");
            sb.AppendLine("  </styleBundle>");
            sb.AppendLine("</bundles>");

            using (StreamWriter sw = new StreamWriter(_fullFileNamePath))
            {
                sw.Write(sb.ToString());
            }
        }
    }
}
