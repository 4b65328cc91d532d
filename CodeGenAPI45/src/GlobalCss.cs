using System.IO;
using System.Text;

namespace CodeGenAPI45
{
    /// <summary>
    /// Writes Styles\global.css in the constructor: the chosen jQuery UI theme, the classes the
    /// generated pages and the skin file name (gridviewGridLines, gridviewPagerStyle,
    /// gridviewFixed, inlineGridViewItemStyle, tag, gridViewToolTip), the row hover class of the
    /// master page's script, and, with jQuery validation, the look of its messages.
    /// </summary>
    public class GlobalCss
    {
        private string _fullFileNamePath;
        private string _jQueryUITheme;
        private bool _isUseJQueryValidation;

        /// <summary>
        /// Writes fullFileNamePath at once, replacing any file there. jQueryUITheme is a theme
        /// name in lower case, e.g. "smoothness". The file is the same for every version and
        /// application type.
        /// </summary>
        public GlobalCss(string fullFileNamePath, string jQueryUITheme, bool isUseJQueryValidation, string appVersion, ApplicationType appType)
        {
            _fullFileNamePath = fullFileNamePath;
            _jQueryUITheme = jQueryUITheme;
            _isUseJQueryValidation = isUseJQueryValidation;

            Generate();
        }

        private void Generate()
        {
            StringBuilder sb = new StringBuilder();

            // The theme comes from the CDN at the version of jQuery UI that packages.config names,
            // so any gallery theme works without local theme files. @import must come first.
            sb.AppendLine("@import url(\"https://ajax.googleapis.com/ajax/libs/jqueryui/1.9.2/themes/" + _jQueryUITheme + "/jquery-ui.css\");");
            sb.AppendLine("");
            sb.AppendLine("body { font-family: Verdana, Arial, Helvetica, sans-serif; font-size: 0.8em; margin: 10px; }");
            sb.AppendLine("#header h1 { font-size: 1.6em; }");
            sb.AppendLine("#header h1 a { text-decoration: none; color: #333333; }");
            sb.AppendLine("");
            sb.AppendLine("/* grids */");
            sb.AppendLine(".gridviewGridLines { border-collapse: collapse; }");
            sb.AppendLine(".gridviewFixed { table-layout: fixed; }");
            sb.AppendLine(".gridviewPagerStyle td { padding: 0px 4px; }");
            sb.AppendLine(".gridviewRowHover td { background-color: #FFFFCC; }");
            sb.AppendLine(".inlineGridViewItemStyle { width: 100px; overflow: hidden; }");
            sb.AppendLine("");
            sb.AppendLine("/* foreign key tooltips: the div after the link holds the tooltip text */");
            sb.AppendLine(".tag { position: relative; }");
            sb.AppendLine(".gridViewToolTip { text-decoration: underline; cursor: pointer; }");

            // jQuery validation marks both the invalid control and its message label with the
            // class "error". The ASP.NET validators of the other kind colour themselves.
            if (_isUseJQueryValidation)
            {
                sb.AppendLine("");
                sb.AppendLine("/* validation */");
                sb.AppendLine("label.error { color: Red; padding-left: 4px; }");
                sb.AppendLine("input.error, select.error, textarea.error { border: 1px solid Red; }");
            }

            using (StreamWriter sw = new StreamWriter(_fullFileNamePath))
            {
                sw.Write(sb.ToString());
            }
        }
    }
}
