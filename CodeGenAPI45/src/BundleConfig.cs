/*
 * Writes a bundle-registration source file for an ASP.NET Web Forms site to disk, in C# or Visual
 * Basic, as a side effect of construction. The three-argument constructor stores the output path,
 * target namespace and language in fields, then calls one of two private generators. Each
 * generator builds the whole file text in a StringBuilder and writes it in one call through a
 * StreamWriter. Both emit the same three script bundles with identical file lists and differ only
 * in language syntax and comments.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using CodeGenAPI45.Enum;

namespace CodeGenAPI45
{
    public class BundleConfig
    {
        /// <summary>
        /// These fields are set only by the three-argument constructor, and the generators read
        /// them, so all three must be assigned before either generator runs.
        /// </summary>
        private string _fullFileNamePath;
        private string _nameSpace;
        private Language _language;

        /// <summary>
        /// Leaves every field at its default and writes no file. Both generators are private and
        /// called only from the other constructor, so an instance made this way never produces
        /// output.
        /// </summary>
        public BundleConfig()
        {

        }

        /// <summary>
        /// All work happens here, so any I/O exception from opening or writing the path, such as a
        /// missing directory or denied access, propagates out of the constructor and no instance is
        /// returned.
        /// </summary>
        public BundleConfig(string fullFileNamePath, string nameSpace, CodeGenAPI45.Enum.Language language)
        {
            _fullFileNamePath = fullFileNamePath;
            _nameSpace = nameSpace;
            _language = language;

            // Only CSharp selects the C# generator; every other Language value falls through to
            // Visual Basic.
            if (_language == CodeGenAPI45.Enum.Language.CSharp)
            {
                GenerateCodeCS();
            }
            else
            {
                GenerateCodeVB();
            }
        }

        private void GenerateCodeCS()
        {

            // A StreamWriter given only a path creates the file or truncates an existing one and
            // writes UTF-8. The using block closes it even if building the text throws.
            using (StreamWriter file = new StreamWriter(_fullFileNamePath))
            {
                StringBuilder sb = new StringBuilder();

                sb.AppendLine("using System.Web.Optimization;");
                sb.AppendLine("");
                // The namespace is concatenated verbatim with no validation. A null value becomes
                // an empty string, leaving a bare namespace keyword in the output.
                sb.AppendLine("namespace " + _nameSpace);
                sb.AppendLine("{");
                sb.AppendLine("    public class BundleConfig");
                sb.AppendLine("    {");
                sb.AppendLine("        // For more information on Bundling, visit http://go.microsoft.com/fwlink/?LinkId=254726");
                sb.AppendLine("        public static void RegisterBundles(BundleCollection bundles)");
                sb.AppendLine("        {");
                // Escaped quotes make each entry a string literal in the generated code; the
                // virtual paths are resolved by the web application at run time and are not
                // checked here.
                sb.AppendLine("            bundles.Add(new ScriptBundle(\"~/bundles/WebFormsJs\").Include(");
                sb.AppendLine("                  \"~/Scripts/WebForms/WebForms.js\",");
                sb.AppendLine("                  \"~/Scripts/WebForms/WebUIValidation.js\",");
                sb.AppendLine("                  \"~/Scripts/WebForms/MenuStandards.js\",");
                sb.AppendLine("                  \"~/Scripts/WebForms/Focus.js\",");
                sb.AppendLine("                  \"~/Scripts/WebForms/GridView.js\",");
                sb.AppendLine("                  \"~/Scripts/WebForms/DetailsView.js\",");
                sb.AppendLine("                  \"~/Scripts/WebForms/TreeView.js\",");
                sb.AppendLine("                  \"~/Scripts/WebForms/WebParts.js\"));");
                sb.AppendLine("");
                sb.AppendLine("            bundles.Add(new ScriptBundle(\"~/bundles/MsAjaxJs\").Include(");
                sb.AppendLine("                \"~/Scripts/WebForms/MsAjax/MicrosoftAjax.js\",");
                sb.AppendLine("                \"~/Scripts/WebForms/MsAjax/MicrosoftAjaxApplicationServices.js\",");
                sb.AppendLine("                \"~/Scripts/WebForms/MsAjax/MicrosoftAjaxTimer.js\",");
                sb.AppendLine("                \"~/Scripts/WebForms/MsAjax/MicrosoftAjaxWebForms.js\"));");
                sb.AppendLine("");
                sb.AppendLine("            // Use the Development version of Modernizr to develop with and learn from. Then, when you’re");
                sb.AppendLine("            // ready for production, use the build tool at http://modernizr.com to pick only the tests you need");
                sb.AppendLine("            bundles.Add(new ScriptBundle(\"~/bundles/modernizr\").Include(");
                // The trailing wildcard makes the bundle match any file whose name starts with
                // modernizr- under Scripts.
                sb.AppendLine("                \"~/Scripts/modernizr-*\"));");
                sb.AppendLine("        }");
                sb.AppendLine("    }");
                sb.AppendLine("}");

                // The text is written only after the builder is complete. The file was already
                // truncated when it was opened, so a failure while building leaves it empty rather
                // than partly written.
                file.Write(sb.ToString());
            }
        }

        private void GenerateCodeVB()
        {
            // Opening here has the same create-or-truncate behaviour as in the C# generator.
            using (StreamWriter file = new StreamWriter(_fullFileNamePath))
            {
                StringBuilder sb = new StringBuilder();

                sb.AppendLine("Imports System.Web.Optimization");
                sb.AppendLine("");
                // The namespace is inserted unchecked, as in the C# generator.
                sb.AppendLine("Namespace " + _nameSpace);
                sb.AppendLine("");
                sb.AppendLine("    Public Class BundleConfig");
                sb.AppendLine("        ' For more information on Bundling, visit http://go.microsoft.com/fwlink/?LinkId=254726");
                sb.AppendLine("        Public Shared Sub RegisterBundles(ByVal bundles As BundleCollection)");
                sb.AppendLine("            bundles.Add(New ScriptBundle(\"~/bundles/WebFormsJs\").Include(");
                sb.AppendLine("                            \"~/Scripts/WebForms/WebForms.js\",");
                sb.AppendLine("                            \"~/Scripts/WebForms/WebUIValidation.js\",");
                sb.AppendLine("                            \"~/Scripts/WebForms/MenuStandards.js\",");
                sb.AppendLine("                            \"~/Scripts/WebForms/Focus.js\",");
                sb.AppendLine("                            \"~/Scripts/WebForms/GridView.js\",");
                sb.AppendLine("                            \"~/Scripts/WebForms/DetailsView.js\",");
                sb.AppendLine("                            \"~/Scripts/WebForms/TreeView.js\",");
                // Visual Basic statements end at the line break, so the closing parentheses take
                // no semicolon. The comma ending each earlier line lets the argument list span
                // lines through implicit line continuation.
                sb.AppendLine("                            \"~/Scripts/WebForms/WebParts.js\"))");
                sb.AppendLine("");
                sb.AppendLine("            ' Order is very important for these files to work, they have explicit dependencies");
                sb.AppendLine("            bundles.Add(New ScriptBundle(\"~/bundles/MsAjaxJs\").Include(");
                sb.AppendLine("                    \"~/Scripts/WebForms/MsAjax/MicrosoftAjax.js\",");
                sb.AppendLine("                    \"~/Scripts/WebForms/MsAjax/MicrosoftAjaxApplicationServices.js\",");
                sb.AppendLine("                    \"~/Scripts/WebForms/MsAjax/MicrosoftAjaxTimer.js\",");
                sb.AppendLine("                    \"~/Scripts/WebForms/MsAjax/MicrosoftAjaxWebForms.js\"))");
                sb.AppendLine("");
                sb.AppendLine("            ' Use the Development version of Modernizr to develop with and learn from. Then, when you’re");
                sb.AppendLine("            ' ready for production, use the build tool at http://modernizr.com to pick only the tests you need");
                sb.AppendLine("            bundles.Add(New ScriptBundle(\"~/bundles/modernizr\").Include(");
                sb.AppendLine("                            \"~/Scripts/modernizr-*\"))");
                sb.AppendLine("        End Sub");
                sb.AppendLine("    End Class");
                sb.AppendLine("");
                sb.AppendLine("End Namespace");
                // The text is written in a single call once it is fully assembled, as in the C#
                // generator.
                file.Write(sb.ToString());
            }
        }
    }
}
