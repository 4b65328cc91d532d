using System.Data;
using System.IO;
using System.Text;
using CodeGenAPI45.Enum;

namespace CodeGenAPI45
{
    /// <summary>
    /// Writes Default.htm, the site's start page, in the constructor: for every selected table a
    /// link to each page the run writes for it. It follows the choices of Default.GenerateFiles
    /// (which forms, which tables get none, which folder) and the file names GridView,
    /// GridViewAccordion, AddEdit and Detail build, so every link names a written .aspx file.
    /// </summary>
    public class DefaultHtm
    {
        private string _fullFileNamePath;
        private string _appTitle;
        private Tables _selectedTables;
        private bool _isOrganizeGeneratedWebForms;
        private OrganizeWebForm _organizeWebForm;
        private IsCheckedWebForm _isCheckedWebForm;
        private DatabaseObjectToGenerateFrom _generateFrom;
        private DataTable _referencedTables;
        private ApplicationVersion _appVersion;
        private bool _isUseFriendlyUrls;

        /// <summary>
        /// Writes fullFileNamePath at once, replacing any file there. The page names are the same
        /// for every language and application type. Links name the .aspx files, which friendly
        /// URLs serve too.
        /// </summary>
        public DefaultHtm(string fullFileNamePath, string appTitle, Tables selectedTables, Language language, bool isOrganizeGeneratedWebForms, OrganizeWebForm organizeWebForm, IsCheckedWebForm isCheckedWebForm, DatabaseObjectToGenerateFrom generateFrom, DataTable referencedTables, ApplicationVersion appVersion, ApplicationType appType, bool isUseFriendlyUrls)
        {
            _fullFileNamePath = fullFileNamePath;
            _appTitle = appTitle;
            _selectedTables = selectedTables;
            _isOrganizeGeneratedWebForms = isOrganizeGeneratedWebForms;
            _organizeWebForm = organizeWebForm;
            _isCheckedWebForm = isCheckedWebForm;
            _generateFrom = generateFrom;
            _referencedTables = referencedTables;
            _appVersion = appVersion;
            _isUseFriendlyUrls = isUseFriendlyUrls;

            Generate();
        }

        private void Generate()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("<!DOCTYPE html>");
            sb.AppendLine("<html lang=\"en\">");
            sb.AppendLine("<head>");
            sb.AppendLine("    <meta charset=\"utf-8\" />");
            sb.AppendLine("    <title>" + _appTitle + "</title>");
            sb.AppendLine("    <link href=\"Styles/global.css\" rel=\"stylesheet\" type=\"text/css\" />");
            sb.AppendLine("</head>");
            sb.AppendLine("<body>");
            sb.AppendLine("    <h1>" + _appTitle + "</h1>");

            foreach (Table table in _selectedTables)
            {
                StringBuilder links = new StringBuilder();

                // The same three cases as GenerateFiles: a NORMAL version gets only the unbound
                // page in the root folder, a view only the read-only grid, and a table its checked
                // forms unless it holds key columns only.
                if (_appVersion == ApplicationVersion.NORMAL)
                {
                    AppendLink(links, string.Empty, table.Name, _organizeWebForm.PrefixForCheckedWebFormUnbound, "Add Record", string.Empty);
                }
                else if (_generateFrom == DatabaseObjectToGenerateFrom.Views)
                {
                    AppendGridViewLink(links, GridViewType.ReadOnly, _organizeWebForm.FolderForCheckedWebFormGridViewReadOnly, table.Name, "Read-Only Grid");
                }
                else if (!table.IsContainsPrimaryAndForeignKeyColumnsOnly)
                {
                    AppendTableLinks(links, table);
                }

                if (links.Length > 0)
                {
                    sb.AppendLine("    <h3>" + table.Name + "</h3>");
                    sb.AppendLine("    <ul>");
                    sb.Append(links.ToString());
                    sb.AppendLine("    </ul>");
                }
            }

            sb.AppendLine("</body>");
            sb.AppendLine("</html>");

            using (StreamWriter sw = new StreamWriter(_fullFileNamePath))
            {
                sw.Write(sb.ToString());
            }
        }

        /// <summary>
        /// The checked forms in the order GenerateFiles writes them. The totals grid needs a money
        /// or decimal column; the filter pages and the grouping pages exist only for the keys the
        /// grid and accordion generators accept.
        /// </summary>
        private void AppendTableLinks(StringBuilder links, Table table)
        {
            if (_isCheckedWebForm.GridViewRedirect)
                AppendGridViewLink(links, GridViewType.Redirect, _organizeWebForm.FolderForCheckedWebFormGridView, table.Name, "Grid");
            if (_isCheckedWebForm.GridViewAddEdit)
                AppendGridViewLink(links, GridViewType.AddEdit, _organizeWebForm.FolderForCheckedWebFormGridViewAddEdit, table.Name, "Grid with Add and Edit");
            if (_isCheckedWebForm.GridViewReadOnly)
                AppendGridViewLink(links, GridViewType.ReadOnly, _organizeWebForm.FolderForCheckedWebFormGridViewReadOnly, table.Name, "Read-Only Grid");
            if (_isCheckedWebForm.GridViewMoreInfo)
                AppendGridViewLink(links, GridViewType.MoreInfoOnly, _organizeWebForm.FolderForCheckedWebFormGridViewMoreInfo, table.Name, "Grid with More Info");

            if (_isCheckedWebForm.GridViewFilterBy && table.ForeignKeyCount > 0)
            {
                foreach (Column column in table.Columns)
                {
                    if (column.IsForeignKey)
                    {
                        Table foreignTable = Functions.GetForeignTable(table, column, _selectedTables);
                        if (foreignTable != null && foreignTable.PrimaryKeyCount == 1)
                            AppendGridViewLink(links, GridViewType.FilterBy, _organizeWebForm.FolderForCheckedWebFormGridViewFilterBy, table.Name + "By" + column.Name, "Grid Filtered by " + column.Name);
                    }
                }
            }

            if (_isCheckedWebForm.GridViewTotals && table.IsContainsMoneyOrDecimalField)
                AppendGridViewLink(links, GridViewType.Totals, _organizeWebForm.FolderForCheckedWebFormGridViewTotals, table.Name, "Grid with Totals");
            if (_isCheckedWebForm.GridViewGrouping)
                AppendGroupingLinks(links, table);

            // Without friendly URLs the add/edit page opens in add mode only when told so.
            if (_isCheckedWebForm.AddEdit)
                AppendLink(links, _organizeWebForm.FolderForCheckedWebFormAddEdit, table.Name, _organizeWebForm.PrefixForCheckedWebFormAddEdit, "Add Record", _isUseFriendlyUrls ? string.Empty : "?operation=add");
            if (_isCheckedWebForm.RecordDetails)
                AppendLink(links, _organizeWebForm.FolderForCheckedWebFormRecordDetails, table.Name, _organizeWebForm.PrefixForCheckedWebFormRecordDetails, "Record Details", string.Empty);
            if (_isCheckedWebForm.Unbound)
                AppendLink(links, _organizeWebForm.FolderForCheckedWebFormUnbound, table.Name, _organizeWebForm.PrefixForCheckedWebFormUnbound, "Unbound Form", string.Empty);

            if (_isCheckedWebForm.GridViewInline)
                AppendGridViewLink(links, GridViewType.Inline, _organizeWebForm.FolderForCheckedWebFormGridViewInline, table.Name, "Grid with Inline Editing");
            if (_isCheckedWebForm.GridViewSearch)
                AppendGridViewLink(links, GridViewType.Search, _organizeWebForm.FolderForCheckedWebFormGridViewSearch, table.Name, "Grid with Search");
        }

        /// <summary>
        /// One page per selected table that references this one, as GridViewAccordion picks them:
        /// a single-column key here, and the first foreign key of each referencing table.
        /// </summary>
        private void AppendGroupingLinks(StringBuilder links, Table table)
        {
            if (table.PrimaryKeyCount != 1 || _referencedTables == null)
                return;

            StringBuilder referencingTablesDone = new StringBuilder();

            foreach (DataRow row in _referencedTables.Rows)
            {
                if (table.OwnerOriginal == row[4].ToString() && table.NameOriginal == row[5].ToString())
                {
                    string referencingTableName = Functions.ConvertToPascal(row[2].ToString());

                    // Names are compared whole, so Suppliers is not taken for PreferredSuppliers.
                    if (!Functions.IsInCommaDelimitedList(referencingTablesDone, referencingTableName))
                    {
                        Table referencingTable = Functions.GetTableFromSelectedTables(Functions.ConvertToPascal(row[1].ToString()), referencingTableName, _selectedTables);
                        if (referencingTable != null)
                        {
                            AppendLink(links, _organizeWebForm.FolderForCheckedWebFormGridViewGrouping, referencingTable.Name + "By" + table.Name, _organizeWebForm.PrefixForCheckedWebFormGridViewGrouping, referencingTable.Name + " Grouped by " + table.Name, string.Empty);
                            referencingTablesDone.Append(referencingTableName + ",");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Grid pages take their prefix from Functions.GetWebFormFileNamePrefix, as GridView does.
        /// </summary>
        private void AppendGridViewLink(StringBuilder links, GridViewType gridViewType, string folder, string name, string text)
        {
            AppendLink(links, folder, name, Functions.GetWebFormFileNamePrefix(gridViewType, _organizeWebForm), text, string.Empty);
        }

        /// <summary>
        /// Organised pages are folder/name + "Web" + ".aspx"; otherwise they sit in the root as
        /// prefix + name + ".aspx".
        /// </summary>
        private void AppendLink(StringBuilder links, string folder, string name, string prefix, string text, string query)
        {
            string href = prefix + name + MyConstants.WordDotAspx;
            if (_isOrganizeGeneratedWebForms)
            {
                href = name + MyConstants.WordWeb + MyConstants.WordDotAspx;
                if (folder.Length > 0)
                {
                    href = folder + "/" + href;
                }
            }

            links.AppendLine("        <li><a href=\"" + href + query + "\">" + text + "</a></li>");
        }
    }
}
