/*
 * Plain string constants with no logic. Callers build paths and names by concatenating them, so
 * separators and dots live inside the values. Because they are const, their values are compiled
 * into every caller, and a change takes effect only after those callers are rebuilt.
 */
namespace CodeGenAPI45
{
    /// <summary>
    /// The pieces every generator builds its file names, folder names, class names and namespaces
    /// from, so that all generators of both languages agree on them.
    /// </summary>
    public static class MyConstants
    {
        #region Directories

        // Each folder is appended straight onto "\\App_Code" (or the site path) and a file name is
        // appended straight onto the folder, so each one begins and ends with a backslash.
        public const string DirectoryAppStart = "\\App_Start\\";
        public const string DirectoryBusinessObject = "\\BusinessObject\\";
        public const string DirectoryBusinessObjectBase = "\\BusinessObjectBase\\";
        public const string DirectoryBusinessObjectCollection = "\\BusinessObjectCollection\\";
        public const string DirectoryDataLayer = "\\DataLayer\\";
        public const string DirectoryDataLayerBase = "\\DataLayerBase\\";
        public const string DirectoryDynamicSQL = "\\DynamicSQL\\";
        public const string DirectoryExamples = "\\Examples\\";
        public const string DirectoryHelper = "\\Helper\\";
        public const string DirectoryModel = "\\Models\\";
        /// <summary>
        /// Same value as DirectoryModel, so either name yields the same folder. Changing only one
        /// would split generated files across two folders.
        /// </summary>
        public const string DirectoryModels = "\\Models\\";
        public const string DirectoryModelBase = "\\Models\\Base\\";
        /// <summary>
        /// Same value as DirectoryModelBase, nested one level under Models.
        /// </summary>
        public const string DirectoryModelsBase = "\\Models\\Base\\";
        public const string DirectoryView = "\\Views\\";
        public const string DirectoryViewShared = "\\Views\\Shared\\";
        public const string DirectoryViewModel = "\\ViewModels\\";
        public const string DirectoryViewModelBase = "\\ViewModels\\Base\\";

        #endregion

        #region Words

        // class-name suffixes and namespaces
        public const string WordBase = "Base";
        public const string WordBusinessObject = "BusinessObject";
        public const string WordCollection = "Collection";
        public const string WordDataLayer = "DataLayer";
        public const string WordDataLayerBase = "DataLayerBase";
        public const string WordDbase = "Dbase";
        public const string WordDropDownListData = "DropDownListData";
        public const string WordExample = "Example";
        public const string WordFunctions = "Functions";
        public const string WordGridAddEdit = "GridAddEdit";
        public const string WordModel = "Model";
        public const string WordModelBase = "ModelBase";
        public const string WordModels = "Models";
        /// <summary>
        /// Dotted namespace form of the Models\Base folder above. Keep the two in step when
        /// renaming.
        /// </summary>
        public const string WordModelsDotBase = "Models.Base";
        public const string WordSQL = "Sql";
        public const string WordTotal = "Total";
        /// <summary>
        /// Lower case with a leading underscore, unlike WordTotal. The two are separate values, and
        /// neither is derived from the other.
        /// </summary>
        public const string WordUnderScoreTotal = "_total";
        public const string WordViewModel = "ViewModel";
        public const string WordViewModelBase = "ViewModelBase";
        public const string WordViewModels = "ViewModels";
        /// <summary>
        /// Dotted counterpart of DirectoryViewModelBase.
        /// </summary>
        public const string WordViewModelsDotBase = "ViewModels.Base";
        public const string WordWeb = "Web";

        // file names and their parts
        public const string WordAddRecordScriptDotJs = "addrecord-script.js";
        public const string WordBundleConfig = "BundleConfig";
        public const string WordBundleDotConfig = "Bundle.config";
        public const string WordDefaultDotHtm = "Default.htm";
        /// <summary>
        /// Extension constants start with their dot so they can be appended directly: WordSite +
        /// WordDotMaster + ".cs" gives "Site.master.cs".
        /// </summary>
        public const string WordDotAspx = ".aspx";
        public const string WordDotCSS = ".css";
        public const string WordDotMaster = ".master";
        public const string WordDotMobile = ".Mobile";
        public const string WordGeneratedCodeDotHtm = "GeneratedCode.htm";
        /// <summary>
        /// Lower case; joined with WordDotCSS it gives "global.css".
        /// </summary>
        public const string WordGlobal = "global";
        public const string WordGlobalDotAsax = "Global.asax";
        /// <summary>
        /// Equals "gridview-" followed by the value of WordAddRecordScriptDotJs.
        /// WordUnboundAddRecordScriptDotJs follows the same pattern with "unbound-".
        /// </summary>
        public const string WordGridViewAddRecordScriptDotJs = "gridview-addrecord-script.js";
        public const string WordPackagesDotConfig = "packages.config";
        public const string WordRouteConfig = "RouteConfig";
        public const string WordSite = "Site";
        public const string WordSkinFileDotSkin = "SkinFile.skin";
        public const string WordUnboundAddRecordScriptDotJs = "unbound-addrecord-script.js";
        /// <summary>
        /// The leading underscore is part of the name, and no extension is included, so callers add
        /// one.
        /// </summary>
        public const string WordUnderScoreViewStart = "_ViewStart";
        public const string WordViewSwitcherDotAscx = "ViewSwitcher.ascx";
        public const string WordWebDotConfig = "web.config";

        #endregion
    }
}
