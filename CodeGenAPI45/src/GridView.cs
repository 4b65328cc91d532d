/*
 * Generates a web form and its code-behind for one database table, and does all of it from inside
 * the constructor. The constructor stores the table, the selected tables, the output settings and
 * the layout names, then calls one of two generation paths. The FilterBy path sets the shared
 * _fkColumn and _fkTable fields to one foreign key at a time and runs a full generation pass for
 * each key it accepts. Each pass writes the web form first, then the code-behind in C# or VB.
 */
using CodeGenAPI45.Enum;
using System.Text;

namespace CodeGenAPI45
{
    public partial class GridView
    {
        #region Private Variables

        private Table _table;
        private Tables _selectedTables;
        private System.Data.DataTable _referencedTables;
        private string _fileExtension;
        private string _nameSpace;
        private string _directory;
        private Language _language;
        private string _languageAbbreviation;
        private GridViewType _gridViewType;
        private GridViewStyle _gridViewStyle;
        private string _gridViewSkinId;
        private int _delimitedForeignKeyCtr;
        private StringBuilder _delimitedForeignKeyTableNames = new StringBuilder();
        private Table _referencingTable;
        /// <summary>
        /// Set by GenerateFilterBy to the table that the current foreign key column points to,
        /// before each generation pass.
        /// </summary>
        private Table _fkTable;
        /// <summary>
        /// Set by GenerateFilterBy to the foreign key column being processed, even when that column
        /// is then skipped.
        /// </summary>
        private Column _fkColumn;
        private string _dotDotSlash = "../";
        private bool _isUseJQueryValidation;
        private bool _isOrganizeGeneratedWebForms;
        private string _fileName;
        private string _fileNameOnly;
        private OrganizeWebForm _organizeWebForm;
        private ApplicationVersion _appVersion;
        private ApplicationType _appType;
        private string _masterPageName;
        private string _headContentPlaceHolderName;
        private string _mainContentPlaceHolderName;
        /// <summary>
        /// Replaced in the constructor by the width that Functions.GetGridViewSearchFixedWidth
        /// computes for the table.
        /// </summary>
        private string _fixedGridWidth = "1400";
        private bool _isSqlVersion2012OrHigher;
        private bool _isUseFriendlyUrls;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves every field at its default and generates nothing.
        /// </summary>
        public GridView()
        { }

        public GridView(
            GridViewType gridViewType
          , GridViewStyle gridViewStyle
          , Table table
          , Tables selectedTables
          , System.Data.DataTable referencedTables
          , string fileExtension
          , string nameSpace
          , Language language
          , string languageAbbreviation
          , string path
          , bool isOrganizeGeneratedWebForms
          , OrganizeWebForm organizeWebForm
          , ApplicationVersion appVersion
          , bool isUseJQueryValidation = true
          , ApplicationType appType = ApplicationType.ASPNET
          , bool isSqlVersion2012OrHigher = false
          , bool isUseFriendlyUrls = false
            )
        {
            _gridViewType = gridViewType;
            _gridViewStyle = gridViewStyle;
            // The skin ID is the style's enum name with "GridView" in front of it.
            _gridViewSkinId = "GridView" + _gridViewStyle.ToString();
            _table = table;

            _selectedTables = selectedTables;
            _referencedTables = referencedTables;

            _fileExtension = fileExtension;
            _nameSpace = nameSpace;
            // Adds a trailing backslash so that file names can be appended straight onto the
            // directory.
            _directory = path + @"\";
            _language = language;
            _languageAbbreviation = languageAbbreviation;
            _referencingTable = null;
            _isOrganizeGeneratedWebForms = isOrganizeGeneratedWebForms;
            _isUseJQueryValidation = isUseJQueryValidation;
            _organizeWebForm = organizeWebForm;
            _appVersion = appVersion;
            _appType = appType;

            // These are the default master page and placeholder names. They are replaced further
            // down when the application type is ASPNET45.
            _masterPageName = "MasterPage";
            _headContentPlaceHolderName = "head";
            _mainContentPlaceHolderName = "ContentPlaceHolder1";
            _isSqlVersion2012OrHigher = isSqlVersion2012OrHigher;

            // Runs after the initializer, so the "1400" default never survives construction.
            _fixedGridWidth = Functions.GetGridViewSearchFixedWidth(table);
            _isUseFriendlyUrls = isUseFriendlyUrls;

            if (_appType == ApplicationType.ASPNET45)
            {
                _masterPageName = "Site";
                _headContentPlaceHolderName = "HeadContent";
                _mainContentPlaceHolderName = "MainContent";
            }

            // Generation happens here, so building the object writes its output as a side effect.
            if (_gridViewType == GridViewType.FilterBy)
            {
                GenerateFilterBy();
            }
            else
            {
                Generate();
            }
        }

        #endregion

        #region Private Methods and Functions

        /// <summary>
        /// Generates the web form and its code associated with a table
        /// </summary>
        private void Generate()
        {
            GenerateWebForm();

            // Any language other than CSharp takes the VB branch.
            if (_language == Language.CSharp)
            {
                GenerateCodeCS();
            }
            else
            {
                GenerateCodeVB();
            }
        }

        /// <summary>
        /// Produces one filtered form per foreign key column. A column is used only if its foreign
        /// table can be found among the selected tables and that table has exactly one primary key
        /// column.
        /// </summary>
        private void GenerateFilterBy()
        {
            if (_table.ForeignKeyCount > 0)
            {
                foreach (Column column in _table.Columns)
                {
                    if (column.IsForeignKey)
                    {
                        _fkColumn = column;
                        _fkTable = Functions.GetForeignTable(_table, column, _selectedTables);
                        if (_fkTable != null && _fkTable.PrimaryKeyCount == 1)
                        {
                            // Each qualifying foreign key triggers a separate full pass. For
                            // example, a table with three foreign keys that all qualify gets three
                            // passes, each reading the _fkColumn and _fkTable values set just
                            // before it.
                            Generate();
                        }
                    }
                }
            }
        }

        #endregion

    }
}
