/*
 * Drives code generation for a Windows Forms tool from a background worker. Generate reads the
 * form's settings, creates the output folders and runs GenerateFiles once per selected table. It
 * then writes or copies the site-wide files: helper classes, master page, configuration files,
 * styles, scripts and two HTML index pages. Shared state lives in the form's fields (_path,
 * _selectedTables, _referencedTables, _gridViewStyle and the per-form checkbox flags), which
 * Generate sets before any generator runs. Every step calls ReportProgress, which bumps a counter
 * and leaves the message in a field. Cancellation is polled between tables and once more before
 * the site-wide files.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows.Forms;

using CodeGenAPI45;

namespace AspxFormsGen45ProPlus
{
    public partial class Default : Form
    {
        /// <summary>
        /// Runs on the BackgroundWorker passed in, and signals cancellation by setting both
        /// e.Cancel and _isCancelled. The order matters: fields are set first, and directories are
        /// created before any table is generated. Within this method each site-wide file leads to
        /// exactly one ReportProgress call, whether it is written or skipped. A finished run
        /// therefore reports once per table plus 19 more; with 3 tables that is 22 calls.
        /// </summary>
        private void Generate(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // _selectedTables refers to the same Tables object as _tables. GenerateFiles,
            // GenerateDefaultHtm and GenerateCodeHtm all read it through this field.
            _selectedTables = _tables;
            // Captured once so the data layer and the GeneratedCode.htm page see one choice for
            // the whole run. GenerateFiles still reads RbtnUseStoredProc.Checked directly when
            // picking stored procedures or dynamic SQL.
            _isUseStoredProc = RbtnUseStoredProc.Checked;

            // Prefix and suffix travel with _spPrefixSuffixIndex to the data layer base, the
            // stored procedure generator and GeneratedCode.htm.
            _spPrefix = TxtSpPrefix.Text;
            _spSuffix = TxtSpSuffix.Text;

            // Referenced tables are read once for the database named in TxtDatabase. They are
            // shared by every generator in the run rather than queried per table.
            Dbase db = new Dbase(_connectionString);
            _referencedTables = db.GetReferencedTables(TxtDatabase.Text);

            // The grid style is resolved once and reused by the skin file and by every GridView,
            // GridViewAccordion and Detail page.
            _gridViewStyle = GetGridViewStyle();
            
            // With no tables nothing is created on disk, and ShowNoTableOrViewFoundError receives
            // e instead.
            if (_selectedTables.Count > 0)
            {
                // Folders must exist before GenerateFiles writes into App_Code. They must also
                // exist before the site-wide files go into Styles, Scripts and App_Themes\Theme1
                // further down.
                CreateDirectories();

                foreach (Table t in _selectedTables)
                {
                    // Polled before each table, so a cancel takes effect only between tables; a
                    // table already being generated when the request arrives is finished first.
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        _isCancelled = true;
                        // Leaving the loop skips the remaining tables, and the check after the
                        // loop then also skips every site-wide file.
                        break;
                    }
                    else
                    {
                        // Uses the table's original owner and name; for example, owner dbo and
                        // table Orders give "Generating code for dbo.Orders".
                        ReportProgress("Generating code for " + t.OwnerOriginal + "." + t.NameOriginal);

                        GenerateFiles(t);
                    }
                }

                // Checked again because a cancel that arrives while the last table is being
                // generated is not seen by the loop. In that case the site-wide files are skipped
                // too.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    _isCancelled = true;
                }
                else
                {
                    if (_selectedTables.Count > 0)
                    {
                        // All site-wide paths are built from _path; with _path set to C:\Out this
                        // folder is C:\Out\App_Code. Every path is computed up front, even for
                        // files that end up skipped.
                        string folderForDbaseHelperFile = _path + "\\App_Code";
                        string dbaseHelperFile = folderForDbaseHelperFile + MyConstants.DirectoryHelper + MyConstants.WordDbase + _fileExtension;
                        string masterPageFile = _path + "\\" + MyConstants.WordSite + MyConstants.WordDotMaster;
                        string webDotConfigFile = _path + "\\" + MyConstants.WordWebDotConfig;
                        string globalCssFile = _path + "\\Styles\\" + MyConstants.WordGlobal + MyConstants.WordDotCSS;
                        string bundleConfigClassFile = folderForDbaseHelperFile + "\\" + MyConstants.WordBundleConfig + _fileExtension;
                        string functionsFile = folderForDbaseHelperFile + MyConstants.DirectoryHelper + MyConstants.WordFunctions + _fileExtension;
                        string skinFile = _path + "\\App_Themes\\Theme1\\" + MyConstants.WordSkinFileDotSkin;
                        string globalAsaxFile = _path + "\\" + MyConstants.WordGlobalDotAsax;
                        string bundleDotConfigFile = _path + "\\" + MyConstants.WordBundleDotConfig;
                        string packagesDotConfigFile = _path + "\\" + MyConstants.WordPackagesDotConfig;

                        string routeConfigClassFile = folderForDbaseHelperFile + "\\App_Start\\" + MyConstants.WordRouteConfig + _fileExtension;
                        string mobileMasterFile = _path + "\\" + MyConstants.WordSite + MyConstants.WordDotMobile + MyConstants.WordDotMaster;
                        string viewSwitcherUserControlFile = _path + "\\" + MyConstants.WordViewSwitcherDotAscx;
                        string addRecordScriptFile = _path + "\\Scripts\\" + MyConstants.WordAddRecordScriptDotJs;
                        string unboundAddRecordScriptFile = _path + "\\Scripts\\" + MyConstants.WordUnboundAddRecordScriptDotJs;
                        string gridViewAddRecordScriptFile = _path + "\\Scripts\\" + MyConstants.WordGridViewAddRecordScriptDotJs;



                        // This test, repeated for most files below, writes the file when it is
                        // missing, or when it exists and its overwrite flag is set. An existing
                        // file whose flag is cleared is left untouched, and only a skip message is
                        // reported.
                        if (!System.IO.File.Exists(dbaseHelperFile) || (System.IO.File.Exists(dbaseHelperFile) && _isOverwriteDbaseFile))
                        {
                            // The NORMAL version never gets the Dbase helper, even when the file
                            // is missing, and reports the same skip text as for an existing file.
                            if (MySettings.AppVersion != ApplicationVersion.NORMAL)
                            {
                                ReportProgress("Generating Dbase helper file");

                                if (_language == CodeGenAPI45.Enum.Language.CSharp)
                                {
                                    // The generator object is constructed only for its effect and
                                    // then discarded, as with every generator in this file. The
                                    // server, database, user name and password typed into the form
                                    // are handed to it as text.
                                    new DbaseFile(dbaseHelperFile, TxtNamespace.Text, TxtServer.Text, TxtDatabase.Text, TxtUserName.Text, TxtPassword.Text);
                                }
                                else
                                {
                                    // The VB helper always gets ApplicationType.ASPNET rather than
                                    // MySettings.AppType, plus an empty final string.
                                    new DbaseFileVB(dbaseHelperFile, TxtNamespace.Text, TxtServer.Text, TxtDatabase.Text, TxtUserName.Text, TxtPassword.Text, ApplicationType.ASPNET, String.Empty);
                                }
                            }
                            else
                            {
                                ReportProgress("Skipping Dbase helper file");
                            }
                        }
                        else
                        {
                            ReportProgress("Skipping Dbase helper file");
                        }

                        // Besides the target file name, the master page generator receives _path,
                        // the language abbreviation and the website name.
                        if (!System.IO.File.Exists(masterPageFile) || (System.IO.File.Exists(masterPageFile) && _isOverwriteMasterPage))
                        {
                            ReportProgress("Generating Master Page file");

                            new MasterPage(masterPageFile, _fileExtension, TxtNamespace.Text, _path, _language, _languageAbbreviation, MySettings.AppType, TxtWebsiteName.Text);
                        }
                        else
                        {
                            ReportProgress("Skipping Master Page file");
                        }

                        if (!System.IO.File.Exists(webDotConfigFile) || (System.IO.File.Exists(webDotConfigFile) && _isOverwriteWebConfig))
                        {
                            ReportProgress("Generating web.config file");

                            new WebConfig(webDotConfigFile, MySettings.AppType);
                        }
                        else
                        {
                            ReportProgress("Skipping web.config file");
                        }

                        if (!System.IO.File.Exists(globalCssFile) || (System.IO.File.Exists(globalCssFile) && _isOverwriteGlobalCss))
                        {
                            ReportProgress("Generating global.css file");

                            // The jQuery UI theme and the jQuery validation checkbox shape
                            // global.css, and the version is passed as the name of its enum value.
                            new GlobalCss(globalCssFile, _selectedJQueryUITheme, _isJQueryValidationChecked, MySettings.AppVersion.ToString(), MySettings.AppType);
                        }
                        else
                        {
                            ReportProgress("Skipping global.css file");
                        }

                        // BundleConfig goes directly into App_Code, not into the helper folder
                        // that holds the Dbase and Functions files.
                        if (!System.IO.File.Exists(bundleConfigClassFile) || (System.IO.File.Exists(bundleConfigClassFile) && _isOverwriteBundleConfigClass))
                        {
                            ReportProgress("Generating BundleConfig" + _fileExtension + " file");

                            new BundleConfig(bundleConfigClassFile, TxtNamespace.Text, _language);
                        }
                        else
                        {
                            ReportProgress("Skipping BundleConfig" + _fileExtension + " file");
                        }

                        if (!System.IO.File.Exists(functionsFile) || (System.IO.File.Exists(functionsFile) && _isOverwriteFunctionsFile))
                        {
                            // Like the Dbase helper, the Functions file is withheld from the
                            // NORMAL version whether or not it exists.
                            if (MySettings.AppVersion != ApplicationVersion.NORMAL)
                            {
                                ReportProgress("Generating Functions" + _fileExtension + " file");

                                new FunctionsFile(functionsFile, TxtNamespace.Text, _language, MySettings.AppType, String.Empty);
                            }
                            else
                            {
                                ReportProgress("Skipping Functions" + _fileExtension + " file");
                            }
                        }
                        else
                        {
                            ReportProgress("Skipping Functions" + _fileExtension + " file");
                        }

                        // Needs App_Themes\Theme1, which CreateDirectories makes for every
                        // version.
                        if (!System.IO.File.Exists(skinFile) || (System.IO.File.Exists(skinFile) && _isOverwriteSkinFile))
                        {
                            ReportProgress("Generating SkinFile.skin file");

                            new SkinFile(skinFile, MySettings.AppVersion, MySettings.AppType, _gridViewStyle);
                        }
                        else
                        {
                            ReportProgress("Skipping SkinFile.skin file");
                        }

                        // Default.htm and GeneratedCode.htm have no existence check or overwrite
                        // flag, so they are regenerated on each run that is not cancelled.
                        ReportProgress("Generating Default.htm file");

                        GenerateDefaultHtm();
                        
                        ReportProgress("Generating GeneratedCode.htm file");

                        GenerateCodeHtm();

                        // Both branches report the same text. They differ only in the application
                        // type passed: NORMAL always copies with ApplicationType.ASPNET rather
                        // than MySettings.AppType. Global.asax, Bundle.config, packages.config and
                        // the friendly-URL files are checked after this copy. If the copied folder
                        // holds a file of the same name, the existence test counts it as already
                        // there.
                        if (MySettings.AppVersion != ApplicationVersion.NORMAL)
                        {
                            ReportProgress("Copying miscellaneous files");

                            Functions.CopyFolder(_appFilesDirectory, _path, MySettings.AppType, false, String.Empty);
                        }
                        else
                        {
                            ReportProgress("Copying miscellaneous files");

                            Functions.CopyFolder(_appFilesDirectory, _path, ApplicationType.ASPNET, false, String.Empty);
                        }

                        
                        // Global.asax receives the friendly-URL flag as well as the namespace and
                        // language abbreviation.
                        if (!System.IO.File.Exists(globalAsaxFile) || (System.IO.File.Exists(globalAsaxFile) && _isOverwriteGlobalAsaxFile))
                        {
                            ReportProgress("Generating Global.asax file");

                            new GlobalAsax(globalAsaxFile, _language, TxtNamespace.Text, _languageAbbreviation, MySettings.AppType, _isUseFriendlyUrls);
                        }
                        else
                        {
                            ReportProgress("Skipping Global.asax file");
                        }


                        // Bundle.config takes only its path.
                        if (!System.IO.File.Exists(bundleDotConfigFile) || (System.IO.File.Exists(bundleDotConfigFile) && _isOverwriteBundleDotConfigFile))
                        {
                            ReportProgress("Generating Bundle.config file");

                            new BundleDotConfigFile(bundleDotConfigFile);
                        }
                        else
                        {
                            ReportProgress("Skipping Bundle.config file");
                        }


                        // packages.config also receives the friendly-URL flag, like Global.asax
                        // above.
                        if (!System.IO.File.Exists(packagesDotConfigFile) || (System.IO.File.Exists(packagesDotConfigFile) && _isOverwritePackagesConfig))
                        {
                            ReportProgress("Generating packages.config file");

                            new PackagesConfigFile45(packagesDotConfigFile, _isUseFriendlyUrls);
                        }
                        else
                        {
                            ReportProgress("Skipping packages.config file");
                        }


                        // The three friendly-URL files are considered only when the option is on.
                        // Otherwise nothing is written or deleted, and copies already on disk stay
                        // there.
                        if (_isUseFriendlyUrls)
                        {
                            // The path places RouteConfig in an App_Start folder under App_Code.
                            if (!System.IO.File.Exists(routeConfigClassFile) || (System.IO.File.Exists(routeConfigClassFile) && _isOverwriteRouteConfigClassFile))
                            {
                                ReportProgress("Generating RouteConfig" + _fileExtension + " file");

                                new RouteConfig(routeConfigClassFile, _language);
                            }
                            else
                            {
                                ReportProgress("Skipping RouteConfig" + _fileExtension + " file");
                            }


                            // The mobile master page and the ViewSwitcher control sit in the site
                            // root and are generated only alongside RouteConfig.
                            if (!System.IO.File.Exists(mobileMasterFile) || (System.IO.File.Exists(mobileMasterFile) && _isOverwriteSiteMasterMobileFile))
                            {
                                ReportProgress("Generating Site.Mobile.Master file");

                                new SiteMobileMaster(mobileMasterFile, _language, _fileExtension);
                            }
                            else
                            {
                                ReportProgress("Skipping Site.Mobile.Master file");
                            }


                            if (!System.IO.File.Exists(viewSwitcherUserControlFile) || (System.IO.File.Exists(viewSwitcherUserControlFile) && _isOverwriteViewSwitcherControl))
                            {
                                ReportProgress("Generating ViewSwitcher.ascx web user control file");

                                new ViewSwitcherUserControl(viewSwitcherUserControlFile, _language, _fileExtension);
                            }
                            else
                            {
                                ReportProgress("Skipping ViewSwitcher.ascx web user control file");
                            }
                        }
                        else
                        {
                            // Three skip messages keep the number of ReportProgress calls equal to
                            // the count when the option is on, so the counter ends at the same
                            // value either way.
                            ReportProgress("Skipping RouteConfig" + _fileExtension + " file");
                            ReportProgress("Skipping Site.Mobile.Master file");
                            ReportProgress("Skipping ViewSwitcher.ascx web user control file");
                        }


                        // The three scripts are always regenerated, with no existence check, and
                        // each depends on the organize-forms and friendly-URL settings.
                        ReportProgress("Generating addrecord-script.js file");

                        new AddRecordScript(addRecordScriptFile, _isOrganizeGeneratedWebForms, _isUseFriendlyUrls, false);


                        ReportProgress("Generating unbound-addrecord-script.js file");

                        // Uses the same generator as addrecord-script.js; only the last argument
                        // differs, true here and false above.
                        new AddRecordScript(unboundAddRecordScriptFile, _isOrganizeGeneratedWebForms, _isUseFriendlyUrls, true);


                        ReportProgress("Generating gridview-addrecord-script.js file");

                        // The grid-view script generator takes no fourth flag.
                        new GridViewAddRecordScript(gridViewAddRecordScriptFile, _isOrganizeGeneratedWebForms, _isUseFriendlyUrls);
                    }
                }
            }
            else
            {
                ShowNoTableOrViewFoundError(e);
            }
        }

        /// <summary>
        /// Writes Default.htm in the site root. It builds fresh folder/prefix and checked-form
        /// objects from the form's fields, so it relies on those fields already holding the user's
        /// choices. It also needs _referencedTables, which Generate loads first.
        /// </summary>
        private void GenerateDefaultHtm()
        {
            string defaultHtmFile = _path + "\\" + MyConstants.WordDefaultDotHtm;

            OrganizeWebForm oW = GetOrganizeWebFormAssignments();
            // Carries the checked-form flags to DefaultHtm, alongside the folder and prefix object
            // built above.
            IsCheckedWebForm icW = GetIsCheckedWebFormAssignMents();

            new DefaultHtm(defaultHtmFile, MySettings.AppTitle, _selectedTables, _language, _isOrganizeGeneratedWebForms, oW, icW, _generateFrom, _referencedTables, MySettings.AppVersion, MySettings.AppType, _isUseFriendlyUrls);
        }

        /// <summary>
        /// Writes GeneratedCode.htm in the site root using the same stored procedure settings that
        /// GenerateFiles passes to the data layer: _isUseStoredProc, the prefix, the suffix and
        /// _spPrefixSuffixIndex.
        /// </summary>
        private void GenerateCodeHtm()
        {
            string generatedCodeHtmFile = _path + "\\" + MyConstants.WordGeneratedCodeDotHtm;
            // App_Code is the same folder GenerateFiles uses as its codePath.
            string codePath = _path + "\\App_Code";

            new GeneratedCodeHtm(generatedCodeHtmFile, MySettings.AppTitle, _selectedTables, _referencedTables, _language, codePath, _isUseStoredProc, _spPrefixSuffixIndex, _spPrefix, _spSuffix, _generateFrom, MySettings.AppVersion, true, MySettings.AppType);
        }

        /// <summary>
        /// Only the counter travels through BackgroundWorker1.ReportProgress; the message itself is
        /// left in _progressText, which is set before the call. Nothing here resets the counter,
        /// and each call adds one, so a counter at 4 becomes 5 and 5 is passed as the progress
        /// value.
        /// </summary>
        private void ReportProgress(string progressText)
        {
            _progressCtr++;

            _progressText = progressText;

            BackgroundWorker1.ReportProgress(_progressCtr);
        }

        /// <summary>
        /// Directory.CreateDirectory also creates missing parent folders and does nothing for
        /// folders that already exist, so running into an existing output folder does not fail
        /// here.
        /// </summary>
        private void CreateDirectories()
        {
            System.IO.Directory.CreateDirectory(_path);
            // App_Code and its subfolders hold the generated classes for every table, and the
            // helper subfolder also holds the Dbase and Functions files.
            System.IO.Directory.CreateDirectory(_path + "\\App_Code");
            System.IO.Directory.CreateDirectory(_path + "\\App_Code" + MyConstants.DirectoryBusinessObjectBase);
            System.IO.Directory.CreateDirectory(_path + "\\App_Code" + MyConstants.DirectoryBusinessObject);
            System.IO.Directory.CreateDirectory(_path + "\\App_Code" + MyConstants.DirectoryBusinessObjectCollection);
            System.IO.Directory.CreateDirectory(_path + "\\App_Code" + MyConstants.DirectoryDataLayerBase);
            System.IO.Directory.CreateDirectory(_path + "\\App_Code" + MyConstants.DirectoryDataLayer);
            System.IO.Directory.CreateDirectory(_path + "\\App_Code" + MyConstants.DirectoryExamples);
            System.IO.Directory.CreateDirectory(_path + "\\App_Code" + MyConstants.DirectoryHelper);
            
            // A dynamic SQL folder is needed when dynamic SQL is chosen, and also when stored
            // procedures are chosen but not created in the database.
            if (RbtnUseDyanmicSql.Checked)
            {
                System.IO.Directory.CreateDirectory(_path + "\\App_Code" + MyConstants.DirectoryDynamicSQL);
            }
            else
            {
                if (MySettings.IsCreateStoredProcInDbase == false)
                {
                    System.IO.Directory.CreateDirectory(_path + "\\App_Code" + MyConstants.DirectoryDynamicSQL);
                }
            }

            // Both branches create App_Themes\Theme1; App_Start is added only for non-NORMAL
            // versions that use friendly URLs.
            if (MySettings.AppVersion != ApplicationVersion.NORMAL)
            {
                if (_isUseFriendlyUrls)
                {
                    System.IO.Directory.CreateDirectory(_path + "\\App_Code" + MyConstants.DirectoryAppStart);
                }

                System.IO.Directory.CreateDirectory(_path + "\\App_Themes\\Theme1");
            }
            else
            {
                System.IO.Directory.CreateDirectory(_path + "\\App_Themes\\Theme1");
            }

            // Styles and Scripts receive global.css and the three add-record scripts that Generate
            // writes after the tables.
            System.IO.Directory.CreateDirectory(_path + "\\Styles");
            System.IO.Directory.CreateDirectory(_path + "\\Scripts");
        }

        /// <summary>
        /// Generates everything for one table. In the chosen language it writes the data layer,
        /// business object, collection and code example classes, then the SQL layer, then the web
        /// forms. Generate calls it once per table, after CreateDirectories has made the folders it
        /// writes into.
        /// </summary>
        private void GenerateFiles(Table table)
        {
            Tables tables = _selectedTables;
            string codePath = _path + "\\App_Code";
            string namespaceName = TxtNamespace.Text;
            // The target framework is fixed for every generator, whatever the form settings.
            TargetFramework targetFramework = TargetFramework.DotNetFramework4;
            string fileExtension = _fileExtension;

            // A new folder/prefix object is built on each call, so every table gets its own
            // OrganizeWebForm instance holding the same values.
            OrganizeWebForm oW = GetOrganizeWebFormAssignments();

            // Any language other than CSharp takes the VB branch. Every VB class generator there
            // also receives the trimmed website name; on the C# side only BusinessObjectBase gets
            // it.
            if (_language == CodeGenAPI45.Enum.Language.CSharp)
            {
                new DataLayerBase(table, tables, _referencedTables, namespaceName, codePath, targetFramework, _isUseStoredProc, _spPrefixSuffixIndex, _spPrefix, _spSuffix, _generateFrom, MySettings.AppVersion, MySettings.AppType);
                new DataLayer(table, namespaceName, codePath);

                new BusinessObjectBase(table, tables, _referencedTables, namespaceName, codePath, targetFramework, _generateFrom, _isUseStoredProc, MySettings.AppVersion, MySettings.AppType, TxtWebsiteName.Text.Trim());
                new BusinessObject(table, namespaceName, codePath);

                new BusinessObjectCollection(table, namespaceName, codePath);
                new CodeExample(table, tables, _referencedTables, namespaceName, codePath, targetFramework, false, _connectionString, _generateFrom, MySettings.AppType);

                // The NORMAL version gets no stored procedure or dynamic SQL output.
                if (MySettings.AppVersion != ApplicationVersion.NORMAL)
                {
                    // Reads the radio button directly, although Generate already stored the same
                    // state in _isUseStoredProc.
                    if (RbtnUseStoredProc.Checked)
                    {
                        // The same StoredProcedure generator serves both languages. It receives
                        // the connection string and a path to sprocErrors.txt in the output root.
                        new StoredProcedure(table,
                            codePath,
                            _connectionString,
                            true,
                            _spPrefixSuffixIndex,
                            _spPrefix,
                            _spSuffix,
                            _generateFrom,
                            _path + "\\sprocErrors.txt",
                            MySettings.AppType,
                            _isSqlVersion2012OrHigher);
                    }
                    else
                    {
                        new DynamicSql(table, tables, namespaceName, codePath, _generateFrom, MySettings.AppType, _isSqlVersion2012OrHigher);
                    }
                }
            }
            else
            {
                new DataLayerBaseVB(table, tables, _referencedTables, namespaceName, codePath, targetFramework, _isUseStoredProc, _spPrefixSuffixIndex, _spPrefix, _spSuffix, _generateFrom, MySettings.AppVersion, MySettings.AppType, TxtWebsiteName.Text.Trim());
                new DataLayerVB(table, namespaceName, codePath, MySettings.AppType, TxtWebsiteName.Text.Trim());

                new BusinessObjectBaseVB(table, tables, _referencedTables, namespaceName, codePath, targetFramework, _generateFrom, _isUseStoredProc, MySettings.AppVersion, MySettings.AppType, TxtWebsiteName.Text.Trim());
                new BusinessObjectVB(table, namespaceName, codePath, MySettings.AppType, TxtWebsiteName.Text.Trim());

                new BusinessObjectCollectionVB(table, namespaceName, codePath, MySettings.AppType, TxtWebsiteName.Text.Trim());
                new CodeExampleVB(table, tables, _referencedTables, namespaceName, codePath, targetFramework, false, _connectionString, _generateFrom, MySettings.AppType, TxtWebsiteName.Text.Trim());

                if (MySettings.AppVersion != ApplicationVersion.NORMAL)
                {
                    if (RbtnUseStoredProc.Checked)
                    {
                        new StoredProcedure(table,
                            codePath,
                            _connectionString,
                            true,
                            _spPrefixSuffixIndex,
                            _spPrefix,
                            _spSuffix,
                            _generateFrom,
                            _path + "\\sprocErrors.txt",
                            MySettings.AppType,
                            _isSqlVersion2012OrHigher);
                    }
                    else
                    {
                        new DynamicSqlVB(table, tables, namespaceName, codePath, _generateFrom, MySettings.AppType, _isSqlVersion2012OrHigher, TxtWebsiteName.Text.Trim());
                    }
                }
            }

            // Web forms for tables need three conditions: generating from tables, a table with
            // more than primary and foreign key columns, and a non-NORMAL version. A table made
            // only of key columns gets classes but no web forms.
            if (_generateFrom == DatabaseObjectToGenerateFrom.Tables && !table.IsContainsPrimaryAndForeignKeyColumnsOnly && MySettings.AppVersion != ApplicationVersion.NORMAL)
            {
                // Folder suffixes stay empty unless forms are organized; in that case each form is
                // written straight into _path.
                string strCheckedFolderGridView = string.Empty;
                string strCheckedFolderGridViewAddEdit = string.Empty;
                string strCheckedFolderGridViewReadOnly = string.Empty;
                string strCheckedFolderGridViewMoreInfo = string.Empty;
                string strCheckedFolderGridViewTotals = string.Empty;
                string strCheckedFolderGridViewGrouping = string.Empty;
                string strCheckedFolderGridViewFilterBy = string.Empty;
                string strCheckedFolderAddEdit = string.Empty;
                string strCheckedFolderRecordDetails = string.Empty;
                string strCheckedFolderUnbound = string.Empty;
                string strCheckedFolderGridViewInline = string.Empty;
                string strCheckedFolderGridViewSearch = string.Empty;

                // With forms organized, each suffix becomes a backslash plus the configured
                // folder. For example, _path C:\Out and a grid folder named GridView give
                // C:\Out\GridView.
                if (_isOrganizeGeneratedWebForms)
                {
                    strCheckedFolderGridView = "\\" + _folderForCheckedWebFormGridView;
                    strCheckedFolderGridViewAddEdit = "\\" + _folderForCheckedWebFormGridViewAddEdit;
                    strCheckedFolderGridViewReadOnly = "\\" + _folderForCheckedWebFormGridViewReadOnly;
                    strCheckedFolderGridViewMoreInfo = "\\" + _folderForCheckedWebFormGridViewMoreInfo;
                    strCheckedFolderGridViewTotals = "\\" + _folderForCheckedWebFormGridViewTotals;
                    strCheckedFolderGridViewGrouping = "\\" + _folderForCheckedWebFormGridViewGrouping;
                    strCheckedFolderGridViewFilterBy = "\\" + _folderForCheckedWebFormGridViewFilterBy;
                    strCheckedFolderAddEdit = "\\" + _folderForCheckedWebFormAddEdit;
                    strCheckedFolderRecordDetails = "\\" + _folderForCheckedWebFormRecordDetails;
                    strCheckedFolderUnbound = "\\" + _folderForCheckedWebFormUnbound;
                    strCheckedFolderGridViewInline = "\\" + _folderForCheckedWebFormGridViewInline;
                    strCheckedFolderGridViewSearch = "\\" + _folderForCheckedWebFormGridViewSearch;

                    // A folder is created only for a checked form type, so unchecked types leave
                    // no empty folder.
                    if (_isCheckedWebFormGridView)
                    {
                        System.IO.Directory.CreateDirectory(_path + strCheckedFolderGridView);
                    }
                    if (_isCheckedWebFormGridViewAddEdit)
                    {
                        System.IO.Directory.CreateDirectory(_path + strCheckedFolderGridViewAddEdit);
                    }
                    if (_isCheckedWebFormGridViewReadOnly)
                    {
                        System.IO.Directory.CreateDirectory(_path + strCheckedFolderGridViewReadOnly);
                    }
                    if (_isCheckedWebFormGridViewMoreInfo)
                    {
                        System.IO.Directory.CreateDirectory(_path + strCheckedFolderGridViewMoreInfo);
                    }
                    if (_isCheckedWebFormGridViewTotals)
                    {
                        System.IO.Directory.CreateDirectory(_path + strCheckedFolderGridViewTotals);
                    }
                    if (_isCheckedWebFormGridViewGrouping)
                    {
                        System.IO.Directory.CreateDirectory(_path + strCheckedFolderGridViewGrouping);
                    }
                    if (_isCheckedWebFormGridViewFilterBy)
                    {
                        System.IO.Directory.CreateDirectory(_path + strCheckedFolderGridViewFilterBy);
                    }
                    if (_isCheckedWebFormAddEdit)
                    {
                        System.IO.Directory.CreateDirectory(_path + strCheckedFolderAddEdit);
                    }
                    if (_isCheckedWebFormRecordDetails)
                    {
                        System.IO.Directory.CreateDirectory(_path + strCheckedFolderRecordDetails);
                    }
                    if (_isCheckedWeFormUnbound)
                    {
                        System.IO.Directory.CreateDirectory(_path + strCheckedFolderUnbound);
                    }
                    if (_isCheckedWebFormGridViewInline)
                    {
                        System.IO.Directory.CreateDirectory(_path + strCheckedFolderGridViewInline);
                    }
                    if (_isCheckedWebFormGridViewSearch)
                    {
                        System.IO.Directory.CreateDirectory(_path + strCheckedFolderGridViewSearch);
                    }
                }

                // Each checked form type gets its own page for this table. Most are GridView
                // variants told apart by GridViewType; grouping uses GridViewAccordion, while
                // add/edit, details and unbound use AddEdit and Detail.
                if (_isCheckedWebFormGridView)
                {
                    new GridView(GridViewType.Redirect, _gridViewStyle, table, tables, _referencedTables, fileExtension, namespaceName, _language, _languageAbbreviation, _path + strCheckedFolderGridView, _isOrganizeGeneratedWebForms, oW, MySettings.AppVersion, _isJQueryValidationChecked, MySettings.AppType, _isSqlVersion2012OrHigher, _isUseFriendlyUrls);
                }

                if (_isCheckedWebFormGridViewAddEdit)
                {
                    new GridView(GridViewType.AddEdit, _gridViewStyle, table, tables, _referencedTables, fileExtension, namespaceName, _language, _languageAbbreviation, _path + strCheckedFolderGridViewAddEdit, _isOrganizeGeneratedWebForms, oW, MySettings.AppVersion, _isJQueryValidationChecked, MySettings.AppType, _isSqlVersion2012OrHigher, _isUseFriendlyUrls);
                }

                if (_isCheckedWebFormGridViewReadOnly)
                {
                    new GridView(GridViewType.ReadOnly, _gridViewStyle, table, tables, _referencedTables, fileExtension, namespaceName, _language, _languageAbbreviation, _path + strCheckedFolderGridViewReadOnly, _isOrganizeGeneratedWebForms, oW, MySettings.AppVersion, _isJQueryValidationChecked, MySettings.AppType, _isSqlVersion2012OrHigher, _isUseFriendlyUrls);
                }

                if (_isCheckedWebFormGridViewMoreInfo)
                {
                    new GridView(GridViewType.MoreInfoOnly, _gridViewStyle, table, tables, _referencedTables, fileExtension, namespaceName, _language, _languageAbbreviation, _path + strCheckedFolderGridViewMoreInfo, _isOrganizeGeneratedWebForms, oW, MySettings.AppVersion, _isJQueryValidationChecked, MySettings.AppType, _isSqlVersion2012OrHigher, _isUseFriendlyUrls);
                }

                if (_isCheckedWebFormGridViewFilterBy)
                {
                    new GridView(GridViewType.FilterBy, _gridViewStyle, table, tables, _referencedTables, fileExtension, namespaceName, _language, _languageAbbreviation, _path + strCheckedFolderGridViewFilterBy, _isOrganizeGeneratedWebForms, oW, MySettings.AppVersion, _isJQueryValidationChecked, MySettings.AppType, _isSqlVersion2012OrHigher, _isUseFriendlyUrls);
                }

                // Totals pages need a money or decimal column as well as the checkbox. A table
                // without one gets no page, although its folder was still created above.
                if (_isCheckedWebFormGridViewTotals && table.IsContainsMoneyOrDecimalField)
                {
                    new GridView(GridViewType.Totals, _gridViewStyle, table, tables, _referencedTables, fileExtension, namespaceName, _language, _languageAbbreviation, _path + strCheckedFolderGridViewTotals, _isOrganizeGeneratedWebForms, oW, MySettings.AppVersion, _isJQueryValidationChecked, MySettings.AppType, _isSqlVersion2012OrHigher, _isUseFriendlyUrls);
                }

                if (_isCheckedWebFormGridViewGrouping)
                {
                    // GridViewAccordion takes its arguments in a different order from GridView,
                    // with oW before the organize flag, and it takes no version or validation
                    // flag.
                    new GridViewAccordion(_gridViewStyle, table, tables, _referencedTables, fileExtension, namespaceName, _language, _languageAbbreviation, _path + strCheckedFolderGridViewGrouping, oW, _isOrganizeGeneratedWebForms, MySettings.AppType);
                }

                if (_isCheckedWebFormAddEdit)
                {
                    // The bound AddEdit passes false in the slot the unbound form fills with true,
                    // and it forwards the friendly-URL setting.
                    new AddEdit(table, tables, _referencedTables, fileExtension, namespaceName, _language, _languageAbbreviation, _isJQueryValidationChecked, _path + strCheckedFolderAddEdit, _isOrganizeGeneratedWebForms, oW, MySettings.AppVersion, MySettings.AppType, false, _isUseFriendlyUrls);
                }

                if (_isCheckedWebFormRecordDetails)
                {
                    new Detail(table, tables, _referencedTables, fileExtension, namespaceName, _language, _languageAbbreviation, _path + strCheckedFolderRecordDetails, _gridViewStyle, _isOrganizeGeneratedWebForms, oW, MySettings.AppType, _isUseFriendlyUrls);
                }

                if (_isCheckedWeFormUnbound)
                {
                    // The unbound form reuses AddEdit with true in that slot and is always passed
                    // false for friendly URLs.
                    new AddEdit(table, tables, _referencedTables, fileExtension, namespaceName, _language, _languageAbbreviation, _isJQueryValidationChecked, _path + strCheckedFolderUnbound, _isOrganizeGeneratedWebForms, oW, MySettings.AppVersion, MySettings.AppType, true, false);
                }

                if (_isCheckedWebFormGridViewInline)
                {
                    new GridView(GridViewType.Inline, _gridViewStyle, table, tables, _referencedTables, fileExtension, namespaceName, _language, _languageAbbreviation, _path + strCheckedFolderGridViewInline, _isOrganizeGeneratedWebForms, oW, MySettings.AppVersion, _isJQueryValidationChecked, MySettings.AppType, _isSqlVersion2012OrHigher, _isUseFriendlyUrls);
                }

                if (_isCheckedWebFormGridViewSearch)
                {
                    new GridView(GridViewType.Search, _gridViewStyle, table, tables, _referencedTables, fileExtension, namespaceName, _language, _languageAbbreviation, _path + strCheckedFolderGridViewSearch, _isOrganizeGeneratedWebForms, oW, MySettings.AppVersion, _isJQueryValidationChecked, MySettings.AppType, _isSqlVersion2012OrHigher, _isUseFriendlyUrls);
                }
            }

            // Views get only a read-only grid, with no checkbox test and friendly URLs forced off.
            if (_generateFrom == DatabaseObjectToGenerateFrom.Views && MySettings.AppVersion != ApplicationVersion.NORMAL)
            {
                string strCheckedFolderGridViewReadOnly = string.Empty;

                if (_isOrganizeGeneratedWebForms)
                {
                    strCheckedFolderGridViewReadOnly = "\\" + _folderForCheckedWebFormGridViewReadOnly;
                }

                // Created unconditionally; when forms are not organized this is _path itself,
                // which already exists.
                System.IO.Directory.CreateDirectory(_path + strCheckedFolderGridViewReadOnly);

                new GridView(GridViewType.ReadOnly, _gridViewStyle, table, tables, _referencedTables, fileExtension, namespaceName, _language, _languageAbbreviation, _path + strCheckedFolderGridViewReadOnly, _isOrganizeGeneratedWebForms, oW, MySettings.AppVersion, _isJQueryValidationChecked, MySettings.AppType, _isSqlVersion2012OrHigher, false);
            }

            // The NORMAL version skips every web form above. It gets one AddEdit in the output
            // root instead, with the same two final arguments as the unbound form.
            if (MySettings.AppVersion == ApplicationVersion.NORMAL)
            {
                string strNoOrganizationFolder = string.Empty;

                new AddEdit(table, tables, _referencedTables, fileExtension, namespaceName, _language, _languageAbbreviation, _isJQueryValidationChecked, _path + strNoOrganizationFolder, _isOrganizeGeneratedWebForms, oW, MySettings.AppVersion, MySettings.AppType, true, false);
            }
        }

        /// <summary>
        /// Copies the twelve folder names and twelve file prefixes for the organizable form types
        /// from the form's fields into a new OrganizeWebForm. Each call returns a separate object.
        /// </summary>
        private OrganizeWebForm GetOrganizeWebFormAssignments()
        {
            OrganizeWebForm oW = new OrganizeWebForm();

            // When forms are organized, GenerateFiles also uses these same folder fields as
            // subfolders under _path.
            oW.FolderForCheckedWebFormGridView = _folderForCheckedWebFormGridView;
            oW.FolderForCheckedWebFormGridViewAddEdit = _folderForCheckedWebFormGridViewAddEdit;
            oW.FolderForCheckedWebFormGridViewReadOnly = _folderForCheckedWebFormGridViewReadOnly;
            oW.FolderForCheckedWebFormGridViewMoreInfo = _folderForCheckedWebFormGridViewMoreInfo;
            oW.FolderForCheckedWebFormGridViewTotals = _folderForCheckedWebFormGridViewTotals;
            oW.FolderForCheckedWebFormGridViewGrouping = _folderForCheckedWebFormGridViewGrouping;
            oW.FolderForCheckedWebFormGridViewFilterBy = _folderForCheckedWebFormGridViewFilterBy;
            oW.FolderForCheckedWebFormAddEdit = _folderForCheckedWebFormAddEdit;
            oW.FolderForCheckedWebFormRecordDetails = _folderForCheckedWebFormRecordDetails;
            oW.FolderForCheckedWebFormUnbound = _folderForCheckedWebFormUnbound;
            oW.FolderForCheckedWebFormGridViewInline = _folderForCheckedWebFormGridViewInline;
            oW.FolderForCheckedWebFormGridViewSearch = _folderForCheckedWebFormGridViewSearch;

            // In this file the prefixes are only copied here, and they reach the generators
            // through this object.
            oW.PrefixForCheckedWebFormGridView = _prefixForCheckedWebFormGridView;
            oW.PrefixForCheckedWebFormGridViewAddEdit = _prefixForCheckedWebFormGridViewAddEdit;
            oW.PrefixForCheckedWebFormGridViewReadOnly = _prefixForCheckedWebFormGridViewReadOnly;
            oW.PrefixForCheckedWebFormGridViewMoreInfo = _prefixForCheckedWebFormGridViewMoreInfo;
            oW.PrefixForCheckedWebFormGridViewTotals = _prefixForCheckedWebFormGridViewTotals;
            oW.PrefixForCheckedWebFormGridViewGrouping = _prefixForCheckedWebFormGridViewGrouping;
            oW.PrefixForCheckedWebFormGridViewFilterBy = _prefixForCheckedWebFormGridViewFilterBy;
            oW.PrefixForCheckedWebFormAddEdit = _prefixForCheckedWebFormAddEdit;
            oW.PrefixForCheckedWebFormRecordDetails = _prefixForCheckedWebFormRecordDetails;
            oW.PrefixForCheckedWebFormUnbound = _prefixForCheckedWebFormUnbound;
            oW.PrefixForCheckedWebFormGridViewInline = _prefixForCheckedWebFormGridViewInline;
            oW.PrefixForCheckedWebFormGridViewSearch = _prefixForCheckedWebFormGridViewSearch;

            return oW;
        }
    }
}
