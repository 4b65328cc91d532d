/*
 * Writes one Razor .vbhtml view for adding or editing a record of one table. The constructor is
 * the only entry point: it stores its arguments, picks the output folder and calls Generate at
 * once. The content type sets the shape of the view. Unbound gives a full page named by the view
 * name in the table's own view folder, with a layout, a heading and a wrapping div.
 * AddEditPartialView gives a partial named _AddEdit{Table}Partial in the shared view folder. The
 * form fields come from Functions.AppendAddEditRecordMVC_VB, which appends into the same
 * StringBuilder before the text is written.
 */
using System;
using System.Text;
using System.IO;
using CodeGenAPI45.Enum;

namespace CodeGenAPI45
{
    public class AddEditPartialViewVB
    {
        private const Language _language = Language.VB;
        private const string _fileExtension = ".vb";

        private Table _table;
        private Tables _selectedTables;
        private string _directory;
        private string _websiteName;
        private string _viewName;
        private ApplicationVersion _appVersion;
        private AppendAddEditRecordContentType _appendAddEditRecordContentType;
        #region    Constructor

        /// <summary>
        /// websiteName and viewName are trimmed, so a null for either throws before any file is
        /// touched. viewName defaults to empty and names the file only for Unbound.
        /// </summary>
        public AddEditPartialViewVB(Table table, Tables selectedTables, string path, string websiteName, AppendAddEditRecordContentType appendAddEditRecordContentType, string viewName = "", ApplicationVersion appVersion = ApplicationVersion.ProfessionalPlus)
        {
            _table = table;
            _selectedTables = selectedTables;
            _websiteName = websiteName.Trim();
            _viewName = viewName.Trim();
            _appVersion = appVersion;
            _appendAddEditRecordContentType = appendAddEditRecordContentType;

            // Unbound pages go into a folder per table, and every other type goes into one shared
            // folder. Partials of different tables are therefore told apart only by the table name
            // inside the file name.
            if (_appendAddEditRecordContentType == AppendAddEditRecordContentType.Unbound)
            {
                _directory = path + MyConstants.DirectoryView + _table.Name + "\\";
            }
            else
            {
                _directory = path + MyConstants.DirectoryViewShared;
            }
            Generate();
        }        

        #endregion

        #region    Generate

        private void Generate()
        {
            string path = _directory + "_AddEdit" + _table.Name + "Partial.vbhtml";
            // For Unbound the partial name is replaced by the view name, e.g. view name Create
            // gives Create.vbhtml inside the table's folder.
            if (_appendAddEditRecordContentType == AppendAddEditRecordContentType.Unbound)
            {
                path = _directory + _viewName + ".vbhtml";
            }
            // The StreamWriter creates or truncates the file before any content is built. If the
            // field helper throws, the file is left empty.
            using (StreamWriter sw = new StreamWriter(path))
            {
                StringBuilder sb = new StringBuilder();

                // A partial always gets the Domain import, and an Unbound page gets it in every
                // version except Free. Any other content type gets no import.
                if
                (
                    (_appendAddEditRecordContentType == AppendAddEditRecordContentType.Unbound && _appVersion != ApplicationVersion.Free)
                    ||
                    _appendAddEditRecordContentType == AppendAddEditRecordContentType.AddEditPartialView
                )
                {
                    sb.AppendLine("@Imports " + _websiteName + ".Domain");
                }

                sb.AppendLine("@ModelType " + _websiteName + "." + MyConstants.WordViewModels + "." + _table.Name + MyConstants.WordViewModel);
                // Only the full page sets a layout, so a partial takes on the layout of whatever
                // page renders it.
                if (_appendAddEditRecordContentType == AppendAddEditRecordContentType.Unbound)
                {
                    sb.AppendLine("@Code");
                    sb.AppendLine("    Layout = \"~/Views/Shared/_Layout.vbhtml\"");
                    sb.AppendLine("End Code");
                }
                sb.AppendLine("");
                sb.AppendLine("<script src=\"@Url.Content(\"~/Scripts/jquery.validate.min.js\")\" type=\"text/javascript\"></script>");
                sb.AppendLine("<script src=\"@Url.Content(\"~/Scripts/jquery.validate.unobtrusive.min.js\")\" type=\"text/javascript\"></script>");
                // The datepicker binds to every element with class datetextbox, so a date input
                // gets a picker only if the appended fields carry that class.
                sb.AppendLine("<script  type=\"text/javascript\">");
                sb.AppendLine("    $(function () {");
                sb.AppendLine("        $('.datetextbox').datepicker({dateFormat: \"m/d/yy\"});");
                sb.AppendLine("    });");
                sb.AppendLine("</script>");
                sb.AppendLine("");

                if (_appendAddEditRecordContentType == AppendAddEditRecordContentType.Unbound)
                {
                    sb.AppendLine("<h2>" + _viewName + " Record</h2>");
                    sb.AppendLine("<div>");
                }
                // The content type and version are passed through unchanged, so this helper
                // decides which fields appear for each case.
                Functions.AppendAddEditRecordMVC_VB(sb, _table, _selectedTables, AppendAddEditRecordType.AddEdit, _appendAddEditRecordContentType, _appVersion);

                if (_appendAddEditRecordContentType == AppendAddEditRecordContentType.Unbound)
                {
                    sb.AppendLine("</div>");
                }

                sw.Write(sb.ToString());
            }
        }

        #endregion
    }
}
