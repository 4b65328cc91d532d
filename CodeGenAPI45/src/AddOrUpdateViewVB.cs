/*
 * Writes a full Razor page, named by the given view name, into the table's view folder. The page
 * sets the shared layout, shows a heading built from the view name and renders the table's
 * add/edit partial inside a div. The constructor writes the file at once and overwrites any
 * existing one.
 */
using System;
using System.Text;
using System.IO;
using CodeGenAPI45.Enum;

namespace CodeGenAPI45
{
    /// <summary>
    /// This file will be overwritten.  Do not put any 
    /// custom code in this file.
    /// </summary>
    public class AddOrUpdateViewVB
    {
        private const Language _language = Language.VB;
        private const string _fileExtension = ".vb";

        private Table _table;
        private string _directory;
        private string _viewName;

        #region    Constructor

        public AddOrUpdateViewVB(Table table, string path, string viewName)
        {
            _table = table;
            _directory = path + MyConstants.DirectoryView + _table.Name + "\\";
            _viewName = viewName.Trim();
            Generate();
        }        

        #endregion

        #region    Generate

        private void Generate()
        {
            string path = _directory + _viewName + ".vbhtml";
            using (StreamWriter sw = new StreamWriter(path))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("@Code");
                sb.AppendLine("    Layout = \"~/Views/Shared/_Layout.vbhtml\"");
                sb.AppendLine("End Code");
                sb.AppendLine("");
                sb.AppendLine("<h2>" + _viewName + " Record</h2>");
                sb.AppendLine("");
                sb.AppendLine("<div>");
                // This name must match the file that AddEditPartialViewVB writes for the
                // AddEditPartialView type. For example, table Order gives _AddEditOrderPartial.
                sb.AppendLine("    @Html.Partial(\"_AddEdit" + _table.Name + "Partial\")");
                sb.AppendLine("</div>");

                sw.Write(sb.ToString());
            }
        }

        #endregion
    }
}
