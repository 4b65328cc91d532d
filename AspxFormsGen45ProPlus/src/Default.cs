/*
 * Main window of a Windows Forms generator that builds ASP.NET web form code from the tables or
 * views of a SQL Server database. On load it either applies the Express edition's restrictions or
 * runs activation, restores saved settings and gives each theme or language combo box a default
 * selection if it has none. Clicking generate copies checkbox and textbox states into private
 * fields in a fixed order, builds the output path, saves the settings, queries sp_tables and sizes
 * the progress bar before starting BackgroundWorker1. Those fields form a snapshot of the form,
 * taken on the UI thread before the worker starts. Cancel only requests a stop, and settings are
 * saved again whenever the form closes.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using CodeGenAPI45;
using CodeGenAPI45.Enum;

namespace AspxFormsGen45ProPlus
{
    public partial class Default : Form
    {
        /// <summary>
        /// Result of the sp_tables query run by RunGenerateCodeWorker, for either tables or views.
        /// Only its first DataTable is read here, through the TABLE_NAME and TABLE_OWNER columns.
        /// </summary>
        private DataSet _dsAllTables;
        private string _connectionString;
        private string _progressText;
        private Tables _tables;
        /// <summary>
        /// Output folder built by SetPath: the directory text with one trailing backslash removed,
        /// then a backslash and the website name.
        /// </summary>
        private string _path;
        private Language _language;
        private string _fileExtension;
        private Tables _selectedTables;
        private DataTable _referencedTables;

        /// <summary>
        /// sp_tables is the SQL Server system procedure that lists database objects. The table type
        /// is passed as a string holding a single-quoted type name, so only base tables come back.
        /// </summary>
        private const string _sqlGetAllTables = "EXEC sp_tables @table_type = \"'TABLE'\"";
        /// <summary>
        /// Same query as above, but it lists views instead of base tables.
        /// </summary>
        private const string _sqlGetAllViews = "EXEC sp_tables @table_type = \"'VIEW'\"";

        private bool _isUseStoredProc;
        private string _spPrefix;
        private string _spSuffix;
        private string _selectedJQueryUITheme;
        private bool _isJQueryValidationChecked;
        private bool _isCancelled;
        private string _selectedGridViewStyle;
        private string _serialNumber;
        private string _activationCode;
        private bool _isOverwriteMasterPage;
        private bool _isOverwriteDbaseFile;
        private bool _isOverwriteWebConfig;
        private bool _isOverwriteFunctionsFile;
        private bool _isOverwriteGlobalCss;
        private bool _isOverwriteSkinFile;
        private bool _isOverwriteBundleConfigClass;
        private bool _isOverwriteBundleDotConfigFile;
        private bool _isOverwriteGlobalAsaxFile;
        private bool _isOverwritePackagesConfig;
        private bool _isUseFriendlyUrls;
        private bool _isOverwriteRouteConfigClassFile;
        private bool _isOverwriteSiteMasterMobileFile;
        private bool _isOverwriteViewSwitcherControl;
        private bool _isCheckedWebFormGridView;
        private bool _isCheckedWebFormGridViewAddEdit;
        private bool _isCheckedWebFormGridViewReadOnly;
        private bool _isCheckedWebFormGridViewMoreInfo;
        private bool _isCheckedWebFormGridViewTotals;
        private bool _isCheckedWebFormGridViewGrouping;
        private bool _isCheckedWebFormGridViewFilterBy;
        private bool _isCheckedWebFormAddEdit;
        private bool _isCheckedWebFormRecordDetails;
        private bool _isCheckedWeFormUnbound;
        private bool _isCheckedWebFormGridViewInline;
        private bool _isCheckedWebFormGridViewSearch;
        /// <summary>
        /// Folder names are filled only when the organize option is on. They come from the same
        /// twelve textboxes as the prefix fields below, so for a given run only one of the two sets
        /// is refreshed.
        /// </summary>
        private string _folderForCheckedWebFormGridView;
        private string _folderForCheckedWebFormGridViewAddEdit;
        private string _folderForCheckedWebFormGridViewReadOnly;
        private string _folderForCheckedWebFormGridViewMoreInfo;
        private string _folderForCheckedWebFormGridViewTotals;
        private string _folderForCheckedWebFormGridViewGrouping;
        private string _folderForCheckedWebFormGridViewFilterBy;
        private string _folderForCheckedWebFormAddEdit;
        private string _folderForCheckedWebFormRecordDetails;
        private string _folderForCheckedWebFormUnbound;
        private string _folderForCheckedWebFormGridViewInline;
        private string _folderForCheckedWebFormGridViewSearch;
        /// <summary>
        /// Prefix names are filled only when the organize option is off. The folder set keeps
        /// whatever value an earlier click left in it.
        /// </summary>
        private string _prefixForCheckedWebFormGridView;
        private string _prefixForCheckedWebFormGridViewAddEdit;
        private string _prefixForCheckedWebFormGridViewReadOnly;
        private string _prefixForCheckedWebFormGridViewMoreInfo;
        private string _prefixForCheckedWebFormGridViewTotals;
        private string _prefixForCheckedWebFormGridViewGrouping;
        private string _prefixForCheckedWebFormGridViewFilterBy;
        private string _prefixForCheckedWebFormAddEdit;
        private string _prefixForCheckedWebFormRecordDetails;
        private string _prefixForCheckedWebFormUnbound;
        private string _prefixForCheckedWebFormGridViewInline;
        private string _prefixForCheckedWebFormGridViewSearch;
        /// <summary>
        /// Set on each generate click: Tables when either table radio button is checked, otherwise
        /// Views.
        /// </summary>
        private DatabaseObjectToGenerateFrom _generateFrom;
        private string _appFilesDirectory;

        private bool _isOrganizeGeneratedWebForms;
        /// <summary>
        /// Rebuilt on each generate click. It holds the non-empty names of the checked web form
        /// kinds, in checkbox order, and duplicates are kept so the list can still be tested for
        /// uniqueness.
        /// </summary>
        private List<string> _folderOrPrefixList;
        /// <summary>
        /// Reset to true every time _folderOrPrefixList is rebuilt.
        /// </summary>
        private bool _isFolderOrPrefixUnique;
        /// <summary>
        /// Reset to false at the start of each generate run that passes validation and connects.
        /// </summary>
        private bool _isNoTableOrViewsFound;

        private GridViewStyle _gridViewStyle;

        private bool _isSqlVersion2012OrHigher;
        private string _softwareDownloadDirectoryAndName;

        /// <summary>
        /// Starts at 1 and is not changed in this file.
        /// </summary>
        private int _spPrefixSuffixIndex = 1;

        const TargetFramework _targetFramework = TargetFramework.DotNetFramework4;
        /// <summary>
        /// Fixed number of progress steps added on top of the per-object steps when
        /// progressBar.Maximum is computed.
        /// </summary>
        const int _thingsToProcessAfterFileGenerationCtr = 18;
        /// <summary>
        /// Progress position counter. It is not assigned in this file.
        /// </summary>
        int _progressCtr;

        /// <summary>
        /// Set to "C#" or "VB" from _language on each generate click. It starts as "C#".
        /// </summary>
        private string _languageAbbreviation = "C#";

        /// <summary>
        /// These control fields are assigned by InitializeComponent, which the constructor calls.
        /// </summary>
        private IContainer components;
        private PictureBox pictureBox39;
        private ToolTip toolTip1;
        private CheckBox CbxUnboundWebForm;
        private PictureBox pictureBox29;
        private CheckBox CbxRecordDetails;
        private PictureBox pictureBox27;
        private PictureBox pictureBox17;
        private CheckBox CbxGridViewMoreInfo;
        private PictureBox pictureBox16;
        private CheckBox CbxGridViewTotals;
        private PictureBox pictureBox12;
        private CheckBox CbxGridViewFilterBy;
        private PictureBox pictureBox11;
        private CheckBox CbxGridViewAddEdit;
        private PictureBox pictureBox10;
        private PictureBox pictureBox26;
        private PictureBox pictureBox22;
        private PictureBox pictureBox24;
        private PictureBox pictureBox25;
        private RadioButton RbtnJQueryValidation;
        private RadioButton RbtnAspNetValidation;
        private PictureBox pictureBox28;
        private GroupBox GbxValidation;
        private PictureBox pictureBox19;
        private Label label8;
        private ComboBox CbxGridViewTheme;
        private PictureBox pictureBox21;
        private ComboBox CbxJQueryUITheme;
        private Label label10;
        private GroupBox GbxThemes;
        private Button BtnCancel;
        private TextBox TxtGridViewRedirect;
        private GroupBox GbxOrganizeWebForms;
        private TextBox TxtUnboundWebForm;
        private TextBox TxtAddAndUpdateRecord;
        private TextBox TxtGridViewMoreInfo;
        private TextBox TxtRecordDetails;
        private TextBox TxtReadOnlyGridView;
        private TextBox TxtGridViewTotals;
        private TextBox TxtGridViewAddEdit;
        private TextBox TxtAccordionGridView;
        private TextBox TxtGridViewFilterBy;
        private GroupBox GbxWebFormsToGenerate;
        private CheckBox CbxAccordionGridView;
        private CheckBox CbxAddAndUpdateRecord;
        private CheckBox CbxReadOnlyGridView;
        private CheckBox CbxGridViewRedirect;
        private Button BtnRestoreAllSettings;
        private PictureBox pictureBox36;
        private PictureBox pictureBox30;
        private PictureBox pictureBox31;
        private PictureBox pictureBox32;
        private PictureBox pictureBox33;
        private PictureBox pictureBox34;
        private PictureBox pictureBox35;
        private TextBox TxtAppFilesDirectory;
        private Button BtnBrowseAppDirectory;
        private Button BtnAbout;
        private Button BtnClose;
        private ProgressBar progressBar;
        private Button BtnGenerateCode;
        private Label LblProgress;
        private Label label7;
        private CheckBox CbxOverwriteMasterPage;
        private CheckBox CbxOverwriteSkinFile;
        private CheckBox CbxOverwriteDbase;
        private CheckBox CbxOverwriteWebConfig;
        private CheckBox CbxOverwriteGloballCss;
        private CheckBox CbxAutomaticallyOpenTab;
        private PictureBox pictureBox38;
        private GroupBox GbxOverwriteFiles;
        private CheckBox CbxOverwriteFunctionsFile;
        private TabPage TabAppSettings;
        private CheckBox CbxOrganizeWebForms;
        private PictureBox QuestionMarkOrganizeWebForm;
        private PictureBox pictureBox4;
        private PictureBox pictureBox3;
        private TextBox TxtServer;
        private GroupBox GboxStoredProcOrLinq;
        private PictureBox pictureBox2;
        private PictureBox pictureBox1;
        private RadioButton RbtnUseStoredProc;
        private RadioButton RbtnUseDyanmicSql;
        private PictureBox pictureBox5;
        private PictureBox PicbUserName;
        private PictureBox PicbPassword;
        private PictureBox PicbShowPassword;
        private PictureBox PicbDatabaseName;
        private PictureBox PicbServer;
        private CheckBox CbxRememberPassword;
        private GroupBox groupBox1;
        private Label label1;
        private TextBox TxtDatabase;
        private TextBox TxtUserName;
        private TextBox TxtPassword;
        private Label label4;
        private Label label2;
        private Label label3;
        private TabPage TabUISettings;
        private RadioButton RbtnNoPrefixOrSuffix;
        private TabControl TabControl1;
        private TabPage TabSelectedTables;
        private PictureBox pictureBox18;
        private Button BtnClearSelectedTables;
        private Button BtnLoadTables;
        private CheckedListBox ClbxTables;
        private TabPage TabSelectedViews;
        private PictureBox pictureBox23;
        private Button BtnClearSelectedViews;
        private Button BtnLoadViews;
        private CheckedListBox ClbxViews;
        private TabPage TabDatabase;
        private GroupBox GbxGenerateSql;
        private GroupBox GbxStoredProcedure;
        private RadioButton RbtnSpSuffix;
        private RadioButton RbtnSpPrefix;
        private TextBox TxtSpSuffix;
        private TextBox TxtSpPrefix;
        private TabPage TabGeneratedCode;
        private GroupBox groupBox4;
        private PictureBox pictureBox14;
        private TextBox TxtDirectory;
        private Button BtnBrowseCodeDirectory;
        private Label label6;
        private PictureBox pictureBox42;
        private Label label12;
        private TextBox TxtWebsiteName;
        private GroupBox groupBox3;
        private PictureBox pictureBox6;
        private PictureBox pictureBox7;
        private PictureBox pictureBox8;
        private PictureBox pictureBox9;
        private RadioButton RbtnGenerateFromSelectedViews;
        private RadioButton RbtnGenerateFromSelectedTables;
        private RadioButton RbtnGenerateFromAllViews;
        private RadioButton RbtnGenerateFromAllTables;
        private GroupBox groupBox2;
        private PictureBox pictureBox13;
        private Label LblLanguage;
        private ComboBox CbxLanguage;
        private PictureBox pictureBox15;
        private Label label5;
        private TextBox TxtNamespace;
        private BackgroundWorker BackgroundWorker1;
        private PictureBox pictureBox20;
        private TextBox TxtGridViewInline;
        private CheckBox CbxGridViewInline;
        private CheckBox CbxGridViewSearch;
        private PictureBox pictureBox37;
        private TextBox TxtGridViewSearch;
        private Button BtnCheckForUpdates;
        private PictureBox pictureBox40;
        private CheckBox CbxOverwriteBundleConfigClass;
        private PictureBox pictureBox41;
        private CheckBox CbxOverwriteBundleDotConfig;
        private PictureBox pictureBox43;
        private PictureBox pictureBox44;
        private CheckBox CbxOverwriteGlobalAsaxFile;
        private PictureBox pictureBox45;
        private CheckBox CbxUseFriendlyUrls;
        private CheckBox CbxOverwritePackagesConfig;
        private PictureBox pictureBox46;
        private CheckBox CbxOverwriteViewSwitcherControl;
        private CheckBox CbxOverwriteSiteMasterMobileFile;
        private CheckBox CbxOverwriteRouteConfigClass;
        private PictureBox pictureBox47;
        private PictureBox pictureBox48;
        private PictureBox pictureBox49;

        public Default()
        {
            // Must run first, so that every control field is non-null before the Load handler
            // reads or writes them.
            InitializeComponent();
        }

        #region "FORM LOADING, CLOSING AND SETTINGS"

        private void Default_Load(object sender, EventArgs e)
        {
            // Load only delegates to LoadThisForm, so all start-up logic lives in one place.
            LoadThisForm();
        }

        private void LoadThisForm()
        {
            // The edition check decides the path: Express disables features, while any other
            // edition runs CheckActivation.Run instead.
            if (MySettings.AppVersion == ApplicationVersion.Express)
            {
                //disable certain features for the express applications
                SetExpressSettings();
            }
            else
            {
                CheckActivation.Run();
            }

            this.Icon = MySettings.AppIcon;
            this.Text = MySettings.AppTitle;

            // Restoring settings happens before the default selections below. Because of that
            // order, a restored choice is kept and defaults fill in only where nothing was
            // restored.
            GetSavedApplicationSettings();

            // SelectedIndex is -1 when no item is selected. Generation later calls
            // SelectedItem.ToString() on these combo boxes, so each one must end up with a
            // selection.
            if (CbxLanguage.SelectedIndex == -1)
            {
                CbxLanguage.SelectedIndex = 0;
            }
            if (CbxGridViewTheme.SelectedIndex == -1)
            {
                // The fallback indexes 4 and 13 must stay within the combo boxes' item counts.
                // Otherwise setting SelectedIndex throws ArgumentOutOfRangeException.
                CbxGridViewTheme.SelectedIndex = 4;
            }
            if (CbxJQueryUITheme.SelectedIndex == -1)
            {
                CbxJQueryUITheme.SelectedIndex = 13;
            }
        }

        /// <summary>
        /// Express settings uncheck options before disabling their controls, so a disabled box
        /// cannot hold a checked state the user is unable to clear. BtnGenerateCode_Click also
        /// ignores these boxes for Express and forces its own values.
        /// </summary>
        void SetExpressSettings()
        {
            ////for ASP.NET website express
            CbxUseFriendlyUrls.Checked = false;
            BtnCheckForUpdates.Enabled = false;
            CbxOverwriteRouteConfigClass.Checked = false;
            CbxOverwriteSiteMasterMobileFile.Checked = false;
            CbxOverwriteViewSwitcherControl.Checked = false;

            CbxUseFriendlyUrls.Enabled = false;
            GbxGenerateSql.Enabled = false;
            RbtnGenerateFromAllViews.Enabled = false;
            RbtnGenerateFromSelectedViews.Enabled = false;
            GbxThemes.Enabled = false;
            GbxValidation.Enabled = false;
            GbxWebFormsToGenerate.Enabled = false;
            QuestionMarkOrganizeWebForm.Enabled = false;
            CbxOrganizeWebForms.Checked = false;
            CbxOrganizeWebForms.Enabled = false;
            GbxOrganizeWebForms.Enabled = false;
            GbxOverwriteFiles.Enabled = false;
        }

        /// <summary>
        /// Settings are saved on every close, even when a generate click already saved them.
        /// </summary>
        private void Default_FormClosing(object sender, FormClosingEventArgs e)
        {
            RememberSettings();
        }

        #endregion

        #region "ABOUT AND CLOSE"

        private void BtnAbout_Click(object sender, EventArgs e)
        {
            // The About text is built from MySettings: the title, the version number and the
            // edition name from AppVersion.ToString().
            MessageBox.Show("Product: " + MySettings.AppTitle + "\r\n\r\n" +
                            "Developed by: Vellato.example\r\n\r\n" +
                            "Version: 4.5. " + MySettings.AppVersionNumber + ", " + MySettings.AppVersion.ToString() + " \r\n\r\n" +
                            "Contact Email: support@Vellato.example\r\n\r\n" +

                            MySettings.AppTitle + " automatically generates ASP.NET 4.5 web forms, business layer, and data layer codes based on the tables in your MS SQL Server database.\r\n\r\n" +
                            MySettings.AppTitle + " generates a 3-tier, layered website code structure in either C# or VB.NET compatible with the .NET frameworks 4.5.", MySettings.AppTitle);
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which saves the settings.
            this.Close();
        }

        #endregion

        #region "GENERATE CODES"

        /// <summary>
        /// Order matters here. First the checkbox snapshot is taken and required fields are
        /// validated. Then the database connection is tested, all options are copied to fields, the
        /// path is set and settings are saved. Only after that does the worker start, inside a try
        /// block.
        /// </summary>
        private void BtnGenerateCode_Click(object sender, EventArgs e)
        {
            // This must run before IsRequiredFieldsBlank. It refreshes the checked flags and
            // _folderOrPrefixList from the current controls, and a stale snapshot would validate
            // the previous click's choices.
            AssignVariablesBeforeChecking4BlankFields();

            // Copied before validation, so the required-field check can see the current app files
            // directory.
            _appFilesDirectory = this.TxtAppFilesDirectory.Text;

            if (IsRequiredFieldsBlank())
            {
                ShowRequiredFieldError();
            }
            else if (CanConnectToDatabase())
            {
                _isNoTableOrViewsFound = false;
                // SelectedItem is non-null here because LoadThisForm always forces a selection.
                // Only the jQuery UI theme name is lower-cased, while the GridView style keeps its
                // case.
                _selectedJQueryUITheme = this.CbxJQueryUITheme.SelectedItem.ToString().ToLower();
                _selectedGridViewStyle = this.CbxGridViewTheme.SelectedItem.ToString();

                // Express uses fixed values whatever the checkboxes show. All ten file-overwrite
                // flags are true. Friendly URLs, route config, mobile master, view switcher,
                // jQuery validation and web form organizing are all false.
                if (MySettings.AppVersion == ApplicationVersion.Express)
                {
                    _isOverwriteMasterPage = true;
                    _isOverwriteDbaseFile = true;
                    _isOverwriteWebConfig = true;
                    _isOverwriteFunctionsFile = true;
                    _isOverwriteGlobalCss = true;
                    _isOverwriteSkinFile = true;
                    _isOverwriteBundleConfigClass = true;
                    _isOverwriteBundleDotConfigFile = true;
                    _isOverwriteGlobalAsaxFile = true;
                    _isOverwritePackagesConfig = true;

                    _isUseFriendlyUrls = false;
                    _isOverwriteRouteConfigClassFile = false;
                    _isOverwriteSiteMasterMobileFile = false;
                    _isOverwriteViewSwitcherControl = false;
                    _isJQueryValidationChecked = false;
                    _isOrganizeGeneratedWebForms = false;
                }
                else
                {
                    // For other editions every option mirrors its control. jQuery validation is on
                    // exactly when its radio button is checked; otherwise ASP.NET validation
                    // applies.
                    _isJQueryValidationChecked = this.RbtnJQueryValidation.Checked;
                    _isOrganizeGeneratedWebForms = this.CbxOrganizeWebForms.Checked;
                    _isOverwriteMasterPage = this.CbxOverwriteMasterPage.Checked;
                    _isOverwriteDbaseFile = this.CbxOverwriteDbase.Checked;
                    _isOverwriteWebConfig = this.CbxOverwriteWebConfig.Checked;
                    _isOverwriteFunctionsFile = this.CbxOverwriteFunctionsFile.Checked;
                    _isOverwriteGlobalCss = this.CbxOverwriteGloballCss.Checked;
                    _isOverwriteSkinFile = this.CbxOverwriteSkinFile.Checked;
                    _isUseFriendlyUrls = this.CbxUseFriendlyUrls.Checked;
                    _isOverwriteRouteConfigClassFile = this.CbxOverwriteRouteConfigClass.Checked;
                    _isOverwriteSiteMasterMobileFile = this.CbxOverwriteSiteMasterMobileFile.Checked;
                    _isOverwriteViewSwitcherControl = this.CbxOverwriteViewSwitcherControl.Checked;
                    _isOverwriteBundleConfigClass = this.CbxOverwriteBundleConfigClass.Checked;
                    _isOverwriteBundleDotConfigFile = this.CbxOverwriteBundleDotConfig.Checked;
                    _isOverwriteGlobalAsaxFile = this.CbxOverwriteGlobalAsaxFile.Checked;
                    _isOverwritePackagesConfig = this.CbxOverwritePackagesConfig.Checked;
                }

                // The same twelve textboxes feed either the folder fields or the prefix fields,
                // depending on the organize option. For Express this always takes the prefix
                // branch, because organizing is forced off.
                if (_isOrganizeGeneratedWebForms)
                {
                    _folderForCheckedWebFormGridView = TxtGridViewRedirect.Text;
                    _folderForCheckedWebFormGridViewAddEdit = TxtGridViewAddEdit.Text;
                    _folderForCheckedWebFormGridViewReadOnly = TxtReadOnlyGridView.Text;
                    _folderForCheckedWebFormGridViewMoreInfo = TxtGridViewMoreInfo.Text;
                    _folderForCheckedWebFormGridViewTotals = TxtGridViewTotals.Text;
                    _folderForCheckedWebFormGridViewGrouping = TxtAccordionGridView.Text;
                    _folderForCheckedWebFormGridViewFilterBy = TxtGridViewFilterBy.Text;
                    _folderForCheckedWebFormAddEdit = TxtAddAndUpdateRecord.Text;
                    _folderForCheckedWebFormRecordDetails = TxtRecordDetails.Text;
                    _folderForCheckedWebFormUnbound = TxtUnboundWebForm.Text;
                    _folderForCheckedWebFormGridViewInline = TxtGridViewInline.Text;
                    _folderForCheckedWebFormGridViewSearch = TxtGridViewSearch.Text;
                }
                else
                {
                    _prefixForCheckedWebFormGridView = TxtGridViewRedirect.Text;
                    _prefixForCheckedWebFormGridViewAddEdit = TxtGridViewAddEdit.Text;
                    _prefixForCheckedWebFormGridViewReadOnly = TxtReadOnlyGridView.Text;
                    _prefixForCheckedWebFormGridViewMoreInfo = TxtGridViewMoreInfo.Text;
                    _prefixForCheckedWebFormGridViewTotals = TxtGridViewTotals.Text;
                    _prefixForCheckedWebFormGridViewGrouping = TxtAccordionGridView.Text;
                    _prefixForCheckedWebFormGridViewFilterBy = TxtGridViewFilterBy.Text;
                    _prefixForCheckedWebFormAddEdit = TxtAddAndUpdateRecord.Text;
                    _prefixForCheckedWebFormRecordDetails = TxtRecordDetails.Text;
                    _prefixForCheckedWebFormUnbound = TxtUnboundWebForm.Text;
                    _prefixForCheckedWebFormGridViewInline = TxtGridViewInline.Text;
                    _prefixForCheckedWebFormGridViewSearch = TxtGridViewSearch.Text;
                }

                // Views are chosen whenever neither table radio button is checked, which covers
                // both the all-views and selected-views cases.
                if (RbtnGenerateFromAllTables.Checked || RbtnGenerateFromSelectedTables.Checked)
                {
                    _generateFrom = DatabaseObjectToGenerateFrom.Tables;
                }
                else
                {
                    _generateFrom = DatabaseObjectToGenerateFrom.Views;
                }

                // Any _language value other than CSharp gives "VB".
                if (_language == Language.CSharp)
                {
                    _languageAbbreviation = "C#";
                }
                else
                {
                    _languageAbbreviation = "VB";
                }

                //get the physical path, contains directory, filename, and extension
                SetPath();

                //this function remembers the settings the user has entered, so that 
                //next time the form is opened, the chosen options are loaded
                RememberSettings();

                // Exceptions from deleting the error log, or from the database query inside
                // RunGenerateCodeWorker, are shown in a message box instead of ending the
                // application.
                try
                {
                    Functions.DeleteErrorLog(_path);

                    // The tab control and generate button are locked before the worker starts, so
                    // the snapshot fields cannot be edited while a run is in progress. Cancel is
                    // enabled so that run can be stopped.
                    TabControl1.Enabled = false;
                    BtnGenerateCode.Enabled = false;
                    BtnCancel.Enabled = true;
                    RunGenerateCodeWorker();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, MySettings.AppTitle);
                }
            }
        }

        /// <summary>
        /// Example: a directory of "C:\Code\" and a website name of "Shop" give "C:\Code\Shop". A
        /// directory of "C:\Code" gives the same result, because only the missing backslash is
        /// added.
        /// </summary>
        private void SetPath()
        {
            //get the physical path, contains directory, filename, and extension
            _path = this.TxtDirectory.Text.Trim();
            if (_path.Substring(_path.Length - 1, 1) == "\\")
            {
                _path = _path.Substring(0, _path.Length - 1);
            }
            // The website name is appended as typed, without trimming, while the directory text is
            // trimmed.
            _path = _path + "\\" + this.TxtWebsiteName.Text;
        }

        /// <summary>
        /// Copies each web form checkbox into a field and collects the names typed for the checked
        /// kinds. Both are read later by validation and by generation.
        /// </summary>
        private void AssignVariablesBeforeChecking4BlankFields()
        {
            //to avoid calling the check box control.checked property n number of times when checking
            this._isCheckedWebFormGridView = this.CbxGridViewRedirect.Checked;
            this._isCheckedWebFormGridViewAddEdit = this.CbxGridViewAddEdit.Checked;
            this._isCheckedWebFormGridViewReadOnly = this.CbxReadOnlyGridView.Checked;
            this._isCheckedWebFormGridViewMoreInfo = this.CbxGridViewMoreInfo.Checked;
            this._isCheckedWebFormGridViewTotals = this.CbxGridViewTotals.Checked;
            this._isCheckedWebFormGridViewGrouping = this.CbxAccordionGridView.Checked;
            this._isCheckedWebFormGridViewFilterBy = this.CbxGridViewFilterBy.Checked;
            this._isCheckedWebFormAddEdit = this.CbxAddAndUpdateRecord.Checked;
            this._isCheckedWebFormRecordDetails = this.CbxRecordDetails.Checked;
            this._isCheckedWeFormUnbound = this.CbxUnboundWebForm.Checked;
            this._isCheckedWebFormGridViewInline = this.CbxGridViewInline.Checked;
            this._isCheckedWebFormGridViewSearch = this.CbxGridViewSearch.Checked;

            //check for uniqueness
            _folderOrPrefixList = new List<string>();
            _isFolderOrPrefixUnique = true;

            // A name is added only when its kind is checked and its textbox is non-empty. Example:
            // GridView checked with "GV", AddEdit checked but blank, and Totals unchecked with "T"
            // gives the list ["GV"].
            if (_isCheckedWebFormGridView && !string.IsNullOrEmpty(this.TxtGridViewRedirect.Text))
            {
                _folderOrPrefixList.Add(this.TxtGridViewRedirect.Text);
            }

            if (_isCheckedWebFormGridViewAddEdit && !string.IsNullOrEmpty(this.TxtGridViewAddEdit.Text))
            {
                _folderOrPrefixList.Add(this.TxtGridViewAddEdit.Text);
            }

            if (_isCheckedWebFormGridViewReadOnly && !string.IsNullOrEmpty(this.TxtReadOnlyGridView.Text))
            {
                _folderOrPrefixList.Add(this.TxtReadOnlyGridView.Text);
            }

            if (_isCheckedWebFormGridViewMoreInfo && !string.IsNullOrEmpty(this.TxtGridViewMoreInfo.Text))
            {
                _folderOrPrefixList.Add(this.TxtGridViewMoreInfo.Text);
            }

            if (_isCheckedWebFormGridViewTotals && !string.IsNullOrEmpty(this.TxtGridViewTotals.Text))
            {
                _folderOrPrefixList.Add(this.TxtGridViewTotals.Text);
            }

            if (_isCheckedWebFormGridViewGrouping && !string.IsNullOrEmpty(this.TxtAccordionGridView.Text))
            {
                _folderOrPrefixList.Add(this.TxtAccordionGridView.Text);
            }

            if (_isCheckedWebFormGridViewFilterBy && !string.IsNullOrEmpty(this.TxtGridViewFilterBy.Text))
            {
                _folderOrPrefixList.Add(this.TxtGridViewFilterBy.Text);
            }

            if (_isCheckedWebFormAddEdit && !string.IsNullOrEmpty(this.TxtAddAndUpdateRecord.Text))
            {
                _folderOrPrefixList.Add(this.TxtAddAndUpdateRecord.Text);
            }

            if (_isCheckedWebFormRecordDetails && !string.IsNullOrEmpty(this.TxtRecordDetails.Text))
            {
                _folderOrPrefixList.Add(this.TxtRecordDetails.Text);
            }

            if (_isCheckedWeFormUnbound && !string.IsNullOrEmpty(this.TxtUnboundWebForm.Text))
            {
                _folderOrPrefixList.Add(this.TxtUnboundWebForm.Text);
            }

            if (_isCheckedWebFormGridViewInline && !string.IsNullOrEmpty(this.TxtGridViewInline.Text))
            {
                _folderOrPrefixList.Add(this.TxtGridViewInline.Text);
            }

            if (_isCheckedWebFormGridViewSearch && !string.IsNullOrEmpty(this.TxtGridViewSearch.Text))
            {
                _folderOrPrefixList.Add(this.TxtGridViewSearch.Text);
            }
        }

        /// <summary>
        /// Loads the table or view list that matches _generateFrom, sets the progress maximum for
        /// the chosen scope and starts BackgroundWorker1. If nothing usable is found, it reports an
        /// error instead of starting the worker.
        /// </summary>
        private void RunGenerateCodeWorker()
        {
            // _connectionString must already be set when this runs. It is not assigned in this
            // file.
            Dbase db = new Dbase(_connectionString);

            if (_generateFrom == DatabaseObjectToGenerateFrom.Tables)
            {
                _dsAllTables = db.GetDataSet(_sqlGetAllTables, true);
            }
            else
            {
                _dsAllTables = db.GetDataSet(_sqlGetAllViews, true);
            }

            // The "all" branch counts qualifying rows from the query result. The "selected" branch
            // uses the checked items in the list box instead.
            if (RbtnGenerateFromAllTables.Checked || RbtnGenerateFromAllViews.Checked)
            {

                if (_dsAllTables != null)
                {
                    if (_dsAllTables.Tables[0].Rows.Count > 0)
                    {
                        int ctr = 0;
                        // Only rows that will produce output are counted, so the progress bar's
                        // maximum matches the work done.
                        foreach (DataRow dr in _dsAllTables.Tables[0].Rows)
                        {
                            // Trimming and lower-casing make the exclusion checks below
                            // case-insensitive.
                            string tableName = dr["TABLE_NAME"].ToString().Trim().ToLower();
                            string tableOwner = dr["TABLE_OWNER"].ToString().Trim().ToLower();

                            // Rows are skipped when the name is sysdiagrams or dtproperties, or
                            // when the owner is sys or information_schema.
                            if (tableName != "sysdiagrams" && tableName != "dtproperties" && tableOwner != "sys" && tableOwner != "information_schema")
                            {
                                ctr += 1;
                            }
                        }
                        // Two steps per object plus one, plus the 18 post-generation steps.
                        // Example: 5 qualifying tables give 5*2+1 = 11, and 11+18 = 29.
                        progressBar.Maximum = (ctr * 2) + 1;
                        progressBar.Maximum = progressBar.Maximum + _thingsToProcessAfterFileGenerationCtr;

                        // The worker is started only after Maximum is set, so progress updates
                        // have a bound to fill against.
                        BackgroundWorker1.RunWorkerAsync();
                    }
                    else
                    {
                        ShowNoTableOrViewFoundError(null);
                    }
                }
                else
                {
                    ShowNoTableOrViewFoundError(null);
                }

            }
            else if (RbtnGenerateFromSelectedTables.Checked || RbtnGenerateFromSelectedViews.Checked)
            {
                // Defaults to the tables list and switches to the views list only when the
                // selected-views option is on.
                CheckedListBox lbx = ClbxTables;
                if (RbtnGenerateFromSelectedViews.Checked)
                {
                    lbx = ClbxViews;
                }
                if (_dsAllTables != null)
                {
                    if (_dsAllTables.Tables[0].Rows.Count > 0)
                    {
                        // This test requires the list box to have been loaded with items. The
                        // maximum, however, is based on the checked items. Example: 3 checked give
                        // 3*2+1+18 = 25, and none checked give 19.
                        if (lbx.Items.Count > 0)
                        {
                            progressBar.Maximum = (lbx.CheckedItems.Count * 2) + 1;
                            progressBar.Maximum = progressBar.Maximum + _thingsToProcessAfterFileGenerationCtr;

                            BackgroundWorker1.RunWorkerAsync();
                        }
                        else
                        {
                            ShowNoTableOrViewFoundError(null);
                        }
                    }
                    else
                    {
                        ShowNoTableOrViewFoundError(null);
                    }
                }
                else
                {
                    ShowNoTableOrViewFoundError(null);
                }
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // CancelAsync only sets CancellationPending on the worker. Generation stops only when
            // the worker's own code checks that flag, and the call throws
            // InvalidOperationException unless WorkerSupportsCancellation is true.
            BackgroundWorker1.CancelAsync();
        }
        #endregion

        #region "TabControl1 SELECTED INDEX CHANGED"
        /// <summary>
        /// These indexes follow the page order in TabControl1, so reordering the tabs means
        /// updating these numbers. Indexes 0 and 1 leave focus unchanged.
        /// </summary>
        private void TabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (TabControl1.SelectedIndex == 2)
            {
                this.TxtServer.Focus();
            }
            else if (TabControl1.SelectedIndex == 3)
            {
                this.TxtWebsiteName.Focus();
            }
            else if (TabControl1.SelectedIndex == 4)
            {
                this.TxtGridViewRedirect.Focus();
            }
            else if (TabControl1.SelectedIndex == 5)
            {
                this.TxtAppFilesDirectory.Focus();
            }
        }
        #endregion

        private void CbxRememberPassword_CheckedChanged(object sender, EventArgs e)
        {
            // While the box is checked, a PasswordChar of '\0' turns masking off and shows the
            // password as plain text. Unchecking it masks the text with '*' again.
            if (CbxRememberPassword.Checked)
            {
                TxtPassword.PasswordChar = '\0';
            }
            else
            {
                TxtPassword.PasswordChar = '*';
            }
        }
    }
}
