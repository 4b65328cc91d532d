using System.IO;
using System.Text;

namespace CodeGenAPI45
{
    /// <summary>
    /// Writes Scripts\gridview-addrecord-script.js in the constructor, for the grids that add and
    /// edit in a dialog (GridViewType.AddEdit). It defines what those pages call:
    /// InitializeAddEditRecord, InitializeDatePicker, InitializeValidation, InitializeToolTip,
    /// InitializeDeleteConfirmation, editItem, deleteItem, ConvertToDate, ConvertNullToString and
    /// ConvertNullToFalse. In turn it calls what each page defines: addEditTitle, urlAndMethod
    /// (the page method that returns one record), clearFields and assignRetrievedItems.
    /// </summary>
    public class GridViewAddRecordScript
    {
        private string _fullFileNamePath;
        private bool _isOrganizeGeneratedWebForms;

        /// <summary>
        /// Writes fullFileNamePath at once, replacing any file there. The page method URL is
        /// relative to the page, so it works the same with friendly URLs on or off.
        /// </summary>
        public GridViewAddRecordScript(string fullFileNamePath, bool isOrganizeGeneratedWebForms, bool isUseFriendlyUrls)
        {
            _fullFileNamePath = fullFileNamePath;
            _isOrganizeGeneratedWebForms = isOrganizeGeneratedWebForms;

            Generate();
        }

        private void Generate()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("// Add and edit dialog, delete confirmation and tooltips of the add/edit grids.");
            sb.AppendLine("");
            // jQuery UI moves a dialog to the end of the body; it is put back into the form so
            // its controls and buttons post back.
            sb.AppendLine("function InitializeAddEditRecord() {");
            sb.AppendLine("    $(\"#divAddEditRecord\").dialog({ autoOpen: false, modal: true, width: 600 }).parent().appendTo($(\"form:first\"));");
            sb.AppendLine("");
            sb.AppendLine("    $(\"#showAddNewRecord1, #showAddNewRecord2\").click(function () {");
            sb.AppendLine("        clearFields();");
            sb.AppendLine("        ShowAddEditRecord(\"Add New \" + addEditTitle, true);");
            sb.AppendLine("        return false;");
            sb.AppendLine("    });");
            sb.AppendLine("}");
            sb.AppendLine("");
            sb.AppendLine("function ShowAddEditRecord(title, isAdd) {");
            sb.AppendLine("    $(\"[id$=BtnAddRecord]\").toggle(isAdd);");
            sb.AppendLine("    $(\"[id$=BtnUpdateRecord]\").toggle(!isAdd);");
            sb.AppendLine("    $(\"#divAddEditRecord\").dialog(\"option\", \"title\", title).dialog(\"open\");");
            sb.AppendLine("}");
            sb.AppendLine("");
            // keyNames and keyValues are "|"-delimited, in the order of the page method's
            // parameters.
            sb.AppendLine("function editItem(keyNames, keyValues) {");
            sb.AppendLine("    var names = keyNames.split(\"|\");");
            sb.AppendLine("    var values = String(keyValues).split(\"|\");");
            sb.AppendLine("    var keys = {};");
            sb.AppendLine("");
            sb.AppendLine("    for (var i = 0; i < names.length; i++) {");
            sb.AppendLine("        keys[names[i]] = values[i];");
            sb.AppendLine("    }");
            sb.AppendLine("");
            sb.AppendLine("    $.ajax({");
            sb.AppendLine("        type: \"POST\",");
            sb.AppendLine("        url: urlAndMethod,");
            sb.AppendLine("        data: JSON.stringify(keys),");
            sb.AppendLine("        contentType: \"application/json; charset=utf-8\",");
            sb.AppendLine("        dataType: \"json\",");
            sb.AppendLine("        success: function (msg) {");
            sb.AppendLine("            clearFields();");
            sb.AppendLine("            assignRetrievedItems(msg);");
            sb.AppendLine("            ShowAddEditRecord(\"Edit \" + addEditTitle, false);");
            sb.AppendLine("        },");
            sb.AppendLine("        error: function (xhr) {");
            sb.AppendLine("            ShowError(xhr.statusText, \"An error occured while retrieving the item!\");");
            sb.AppendLine("        }");
            sb.AppendLine("    });");
            sb.AppendLine("");
            sb.AppendLine("    return false;");
            sb.AppendLine("}");
            sb.AppendLine("");
            // The delete button's own postback runs only after the user confirms.
            sb.AppendLine("function InitializeDeleteConfirmation() {");
            sb.AppendLine("    $(\"#deleteConfirmationDialog\").dialog({ autoOpen: false, modal: true, resizable: false });");
            sb.AppendLine("}");
            sb.AppendLine("");
            sb.AppendLine("function deleteItem(uniqueId, keyValues) {");
            sb.AppendLine("    $(\"#deleteConfirmationDialog\").text(\"Delete the item \" + keyValues + \"?\").dialog({");
            sb.AppendLine("        title: \"Delete Confirmation\", modal: true, resizable: false, autoOpen: true,");
            sb.AppendLine("        buttons: {");
            sb.AppendLine("            \"Delete\": function () { $(this).dialog(\"close\"); __doPostBack(uniqueId, \"\"); },");
            sb.AppendLine("            \"Cancel\": function () { $(this).dialog(\"close\"); }");
            sb.AppendLine("        }");
            sb.AppendLine("    });");
            sb.AppendLine("");
            sb.AppendLine("    return false;");
            sb.AppendLine("}");
            sb.AppendLine("");
            // The tooltip text is the hidden div right after each link. The options suit both the
            // jquery.tooltip plugin (bodyHandler) and the jQuery UI tooltip (items, content),
            // whichever the page loaded last.
            sb.AppendLine("function InitializeToolTip() {");
            sb.AppendLine("    var text = function () { return $(this).next().html(); };");
            sb.AppendLine("    $(\".gridViewToolTip\").tooltip({ track: true, delay: 0, showURL: false, bodyHandler: text, items: \".gridViewToolTip\", content: text });");
            sb.AppendLine("}");
            sb.AppendLine("");
            AddRecordScript.AppendDatePickerAndValidation(sb, _isOrganizeGeneratedWebForms);
            sb.AppendLine("");
            // Page methods return dates as "/Date(milliseconds)/".
            sb.AppendLine("function ConvertToDate(value) {");
            sb.AppendLine("    if (value == null) return \"\";");
            sb.AppendLine("    var date = new Date(parseInt(String(value).replace(/\\/Date\\((-?\\d+).*\\)\\//, \"$1\"), 10));");
            sb.AppendLine("    return (date.getMonth() + 1) + \"/\" + date.getDate() + \"/\" + date.getFullYear();");
            sb.AppendLine("}");
            sb.AppendLine("");
            sb.AppendLine("function ConvertNullToString(value) {");
            sb.AppendLine("    return value == null ? \"\" : value;");
            sb.AppendLine("}");
            sb.AppendLine("");
            sb.AppendLine("function ConvertNullToFalse(value) {");
            sb.AppendLine("    return value == null ? false : value;");
            sb.AppendLine("}");

            using (StreamWriter sw = new StreamWriter(_fullFileNamePath))
            {
                sw.Write(sb.ToString());
            }
        }
    }
}
