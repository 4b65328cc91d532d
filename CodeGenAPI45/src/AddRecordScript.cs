using System.IO;
using System.Text;

namespace CodeGenAPI45
{
    /// <summary>
    /// Writes Scripts\addrecord-script.js, or Scripts\unbound-addrecord-script.js for the unbound
    /// pages, in the constructor. Both define the functions the AddEdit pages call in their head
    /// script: InitializeDatePicker and InitializeValidation.
    /// </summary>
    public class AddRecordScript
    {
        private string _fullFileNamePath;
        private bool _isOrganizeGeneratedWebForms;
        private bool _isUnboundWebForm;

        /// <summary>
        /// Writes fullFileNamePath at once, replacing any file there. Bound pages with friendly
        /// URLs pass their own calendar image to InitializeDatePicker, so the script is the same
        /// with friendly URLs on or off.
        /// </summary>
        public AddRecordScript(string fullFileNamePath, bool isOrganizeGeneratedWebForms, bool isUseFriendlyUrls, bool isUnboundWebForm)
        {
            _fullFileNamePath = fullFileNamePath;
            _isOrganizeGeneratedWebForms = isOrganizeGeneratedWebForms;
            _isUnboundWebForm = isUnboundWebForm;

            Generate();
        }

        private void Generate()
        {
            StringBuilder sb = new StringBuilder();

            if (_isUnboundWebForm)
            {
                sb.AppendLine("// Date pickers and validation for the unbound add/edit pages.");
            }
            else
            {
                sb.AppendLine("// Date pickers and validation for the add/edit pages.");
            }
            sb.AppendLine("");
            AppendDatePickerAndValidation(sb, _isOrganizeGeneratedWebForms);

            using (StreamWriter sw = new StreamWriter(_fullFileNamePath))
            {
                sw.Write(sb.ToString());
            }
        }

        /// <summary>
        /// Appends InitializeDatePicker and InitializeValidation; GridViewAddRecordScript uses
        /// them too. The default calendar image path is relative to the page, which sits one
        /// folder down when the web forms are organised. Validation reads each control's rules
        /// from its class, e.g. class="{required:true, number:true}", through jquery.metadata.
        /// </summary>
        internal static void AppendDatePickerAndValidation(StringBuilder sb, bool isOrganizeGeneratedWebForms)
        {
            string calendarImage = isOrganizeGeneratedWebForms ? "../Images/Calendar.png" : "Images/Calendar.png";

            sb.AppendLine("function InitializeDatePicker(selector, calendarImage) {");
            sb.AppendLine("    $(selector).datepicker({");
            sb.AppendLine("        showOn: \"button\",");
            sb.AppendLine("        buttonImage: calendarImage || \"" + calendarImage + "\",");
            sb.AppendLine("        buttonImageOnly: true,");
            sb.AppendLine("        changeMonth: true,");
            sb.AppendLine("        changeYear: true");
            sb.AppendLine("    });");
            sb.AppendLine("}");
            sb.AppendLine("");
            sb.AppendLine("function InitializeValidation() {");
            sb.AppendLine("    $(\"form\").validate();");
            sb.AppendLine("");
            sb.AppendLine("    $(\"form :input[class^='{']\").each(function () {");
            sb.AppendLine("        $(this).rules(\"add\", $(this).metadata());");
            sb.AppendLine("    });");
            sb.AppendLine("}");
        }
    }
}
