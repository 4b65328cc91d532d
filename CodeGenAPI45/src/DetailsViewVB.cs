/*
 * Writes a record details page for one table as a Razor .vbhtml file named by the view name in
 * that table's view folder. The page is typed to the table's view model and uses the shared
 * layout. Its fields come from Functions.AppendAddEditRecordMVC_VB with the Details content type,
 * the same helper the add/edit views use. The constructor writes the file at once and overwrites
 * any existing one.
 */
using System;
using System.Text;
using System.IO;
using CodeGenAPI45.Enum;

namespace CodeGenAPI45
{
    public class DetailsViewVB
    {
        private const Language _language = Language.VB;
        private const string _fileExtension = ".vb";

        private Table _table;
        private Tables _selectedTables;
        private string _directory;
        private string _websiteName;
        private string _viewName;
        private ApplicationVersion _appVersion;

        #region    Constructor

        /// <summary>
        /// Unlike the add/edit view, this page always goes into the table's own folder and never
        /// imports Domain. The version reaches only the field helper.
        /// </summary>
        public DetailsViewVB(Table table, Tables selectedTables, string path, string websiteName, string viewName, ApplicationVersion appVersion)
        {
            _table = table;
            _selectedTables = selectedTables;
            _websiteName = websiteName.Trim();
            _viewName = viewName.Trim();
            _appVersion = appVersion;
            _directory = path + MyConstants.DirectoryView + _table.Name + "\\";
            Generate();
        }        

        #endregion

        #region    Generate

        private void Generate()
        {
            string path;

            path = _directory + _viewName + ".vbhtml";
            using (StreamWriter sw = new StreamWriter(path))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("@ModelType " + _websiteName + "." + MyConstants.WordViewModels + "." + _table.Name + MyConstants.WordViewModel);
                sb.AppendLine("@Code");
                sb.AppendLine("    Layout = \"~/Views/Shared/_Layout.vbhtml\"");
                sb.AppendLine("End Code");
                sb.AppendLine("");
                sb.AppendLine("<h2>Record Details</h2>");
                sb.AppendLine("<div>");
                Functions.AppendAddEditRecordMVC_VB(sb, _table, _selectedTables, AppendAddEditRecordType.AddEdit, AppendAddEditRecordContentType.Details, _appVersion);
                sb.AppendLine("</div>");

                sw.Write(sb.ToString());
            }
        }

        #endregion
    }
}
