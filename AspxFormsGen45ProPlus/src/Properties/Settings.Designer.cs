namespace AspxFormsGen45ProPlus.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("localhost")]
        public string Server {
            get {
                return ((string)(this["Server"]));
            }
            set {
                this["Server"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DatabaseName {
            get {
                return ((string)(this["DatabaseName"]));
            }
            set {
                this["DatabaseName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Username {
            get {
                return ((string)(this["Username"]));
            }
            set {
                this["Username"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Namespace {
            get {
                return ((string)(this["Namespace"]));
            }
            set {
                this["Namespace"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Directory {
            get {
                return ((string)(this["Directory"]));
            }
            set {
                this["Directory"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Language {
            get {
                return ((int)(this["Language"]));
            }
            set {
                this["Language"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Password {
            get {
                return ((string)(this["Password"]));
            }
            set {
                this["Password"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowPassword {
            get {
                return ((bool)(this["ShowPassword"]));
            }
            set {
                this["ShowPassword"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UseStoredProcedures {
            get {
                return ((bool)(this["UseStoredProcedures"]));
            }
            set {
                this["UseStoredProcedures"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool GenerateCodeForAllTables {
            get {
                return ((bool)(this["GenerateCodeForAllTables"]));
            }
            set {
                this["GenerateCodeForAllTables"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("\\WebForms\\")]
        public string WebFormDirectory {
            get {
                return ((string)(this["WebFormDirectory"]));
            }
            set {
                this["WebFormDirectory"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SpPrefix {
            get {
                return ((string)(this["SpPrefix"]));
            }
            set {
                this["SpPrefix"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SpSuffix {
            get {
                return ((string)(this["SpSuffix"]));
            }
            set {
                this["SpSuffix"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int StoredProcPrefixSuffixIndex {
            get {
                return ((int)(this["StoredProcPrefixSuffixIndex"]));
            }
            set {
                this["StoredProcPrefixSuffixIndex"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("\\Enum\\")]
        public string EnumDirectory {
            get {
                return ((string)(this["EnumDirectory"]));
            }
            set {
                this["EnumDirectory"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("\\Test\\")]
        public string TestDirectory {
            get {
                return ((string)(this["TestDirectory"]));
            }
            set {
                this["TestDirectory"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsLoadTablesEnabled {
            get {
                return ((bool)(this["IsLoadTablesEnabled"]));
            }
            set {
                this["IsLoadTablesEnabled"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsClearSelectedTablesEnabled {
            get {
                return ((bool)(this["IsClearSelectedTablesEnabled"]));
            }
            set {
                this["IsClearSelectedTablesEnabled"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsLoadViewsEnabled {
            get {
                return ((bool)(this["IsLoadViewsEnabled"]));
            }
            set {
                this["IsLoadViewsEnabled"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsClearSelectedViewsEnabled {
            get {
                return ((bool)(this["IsClearSelectedViewsEnabled"]));
            }
            set {
                this["IsClearSelectedViewsEnabled"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int DatabaseObjectsToGenerateFromIndex {
            get {
                return ((int)(this["DatabaseObjectsToGenerateFromIndex"]));
            }
            set {
                this["DatabaseObjectsToGenerateFromIndex"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4")]
        public int GridViewTheme {
            get {
                return ((int)(this["GridViewTheme"]));
            }
            set {
                this["GridViewTheme"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("13")]
        public int JQueryUITheme {
            get {
                return ((int)(this["JQueryUITheme"]));
            }
            set {
                this["JQueryUITheme"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int ValidationIndex {
            get {
                return ((int)(this["ValidationIndex"]));
            }
            set {
                this["ValidationIndex"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\Program Files (x86)\\Vellato.Com\\AspxFormsGen 4.5 Professional Plus\\AppFiles\\" +
            "")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ApplicationDirectory {
            get {
                return ((string)(this["ApplicationDirectory"]));
            }
            set {
                this["ApplicationDirectory"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int SelectedTabIndex {
            get {
                return ((int)(this["SelectedTabIndex"]));
            }
            set {
                this["SelectedTabIndex"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsGenerateCodeButtonEnabled {
            get {
                return ((bool)(this["IsGenerateCodeButtonEnabled"]));
            }
            set {
                this["IsGenerateCodeButtonEnabled"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Generate Code for All Tables")]
        public string GenerateCodeButtonText {
            get {
                return ((string)(this["GenerateCodeButtonText"]));
            }
            set {
                this["GenerateCodeButtonText"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsCancelButtonEnabled {
            get {
                return ((bool)(this["IsCancelButtonEnabled"]));
            }
            set {
                this["IsCancelButtonEnabled"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsOverwriteMasterPage {
            get {
                return ((bool)(this["IsOverwriteMasterPage"]));
            }
            set {
                this["IsOverwriteMasterPage"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsOverwriteDbaseFile {
            get {
                return ((bool)(this["IsOverwriteDbaseFile"]));
            }
            set {
                this["IsOverwriteDbaseFile"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsOverwriteWebConfig {
            get {
                return ((bool)(this["IsOverwriteWebConfig"]));
            }
            set {
                this["IsOverwriteWebConfig"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsOverwriteFunctionsFile {
            get {
                return ((bool)(this["IsOverwriteFunctionsFile"]));
            }
            set {
                this["IsOverwriteFunctionsFile"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsOverwriteGlobalCss {
            get {
                return ((bool)(this["IsOverwriteGlobalCss"]));
            }
            set {
                this["IsOverwriteGlobalCss"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsOverwriteSkinFile {
            get {
                return ((bool)(this["IsOverwriteSkinFile"]));
            }
            set {
                this["IsOverwriteSkinFile"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsCheckedWebFormGridView {
            get {
                return ((bool)(this["IsCheckedWebFormGridView"]));
            }
            set {
                this["IsCheckedWebFormGridView"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsCheckedWebFormGridViewAddEdit {
            get {
                return ((bool)(this["IsCheckedWebFormGridViewAddEdit"]));
            }
            set {
                this["IsCheckedWebFormGridViewAddEdit"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsCheckedWebFormGridViewReadOnly {
            get {
                return ((bool)(this["IsCheckedWebFormGridViewReadOnly"]));
            }
            set {
                this["IsCheckedWebFormGridViewReadOnly"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsCheckedWebFormGridViewMoreInfo {
            get {
                return ((bool)(this["IsCheckedWebFormGridViewMoreInfo"]));
            }
            set {
                this["IsCheckedWebFormGridViewMoreInfo"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsCheckedWebFormGridViewTotals {
            get {
                return ((bool)(this["IsCheckedWebFormGridViewTotals"]));
            }
            set {
                this["IsCheckedWebFormGridViewTotals"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsCheckedWebFormGridViewGrouping {
            get {
                return ((bool)(this["IsCheckedWebFormGridViewGrouping"]));
            }
            set {
                this["IsCheckedWebFormGridViewGrouping"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsCheckedWebFormGridViewFilterBy {
            get {
                return ((bool)(this["IsCheckedWebFormGridViewFilterBy"]));
            }
            set {
                this["IsCheckedWebFormGridViewFilterBy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsCheckedWebFormAddEdit {
            get {
                return ((bool)(this["IsCheckedWebFormAddEdit"]));
            }
            set {
                this["IsCheckedWebFormAddEdit"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsCheckedWebFormRecordDetails {
            get {
                return ((bool)(this["IsCheckedWebFormRecordDetails"]));
            }
            set {
                this["IsCheckedWebFormRecordDetails"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsOrganizeGeneratedWebForms {
            get {
                return ((bool)(this["IsOrganizeGeneratedWebForms"]));
            }
            set {
                this["IsOrganizeGeneratedWebForms"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GridView")]
        public string FolderForCheckedWebFormGridView {
            get {
                return ((string)(this["FolderForCheckedWebFormGridView"]));
            }
            set {
                this["FolderForCheckedWebFormGridView"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GridViewAddEdit")]
        public string FolderForCheckedWebFormGridViewAddEdit {
            get {
                return ((string)(this["FolderForCheckedWebFormGridViewAddEdit"]));
            }
            set {
                this["FolderForCheckedWebFormGridViewAddEdit"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GridViewReadOnly")]
        public string FolderForCheckedWebFormGridViewReadOnly {
            get {
                return ((string)(this["FolderForCheckedWebFormGridViewReadOnly"]));
            }
            set {
                this["FolderForCheckedWebFormGridViewReadOnly"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GridViewMoreInfo")]
        public string FolderForCheckedWebFormGridViewMoreInfo {
            get {
                return ((string)(this["FolderForCheckedWebFormGridViewMoreInfo"]));
            }
            set {
                this["FolderForCheckedWebFormGridViewMoreInfo"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GridViewTotals")]
        public string FolderForCheckedWebFormGridViewTotals {
            get {
                return ((string)(this["FolderForCheckedWebFormGridViewTotals"]));
            }
            set {
                this["FolderForCheckedWebFormGridViewTotals"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GridViewGrouping")]
        public string FolderForCheckedWebFormGridViewGrouping {
            get {
                return ((string)(this["FolderForCheckedWebFormGridViewGrouping"]));
            }
            set {
                this["FolderForCheckedWebFormGridViewGrouping"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GridViewFilterBy")]
        public string FolderForCheckedWebFormGridViewFilterBy {
            get {
                return ((string)(this["FolderForCheckedWebFormGridViewFilterBy"]));
            }
            set {
                this["FolderForCheckedWebFormGridViewFilterBy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("AddEdit")]
        public string FolderForCheckedWebFormAddEdit {
            get {
                return ((string)(this["FolderForCheckedWebFormAddEdit"]));
            }
            set {
                this["FolderForCheckedWebFormAddEdit"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Detail")]
        public string FolderForCheckedWebFormRecordDetails {
            get {
                return ((string)(this["FolderForCheckedWebFormRecordDetails"]));
            }
            set {
                this["FolderForCheckedWebFormRecordDetails"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Unbound")]
        public string FolderForCheckedWebFormUnbound {
            get {
                return ((string)(this["FolderForCheckedWebFormUnbound"]));
            }
            set {
                this["FolderForCheckedWebFormUnbound"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GridView_")]
        public string PrefixForCheckedWebFormGridView {
            get {
                return ((string)(this["PrefixForCheckedWebFormGridView"]));
            }
            set {
                this["PrefixForCheckedWebFormGridView"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GridViewAddEdit_")]
        public string PrefixForCheckedWebFormGridViewAddEdit {
            get {
                return ((string)(this["PrefixForCheckedWebFormGridViewAddEdit"]));
            }
            set {
                this["PrefixForCheckedWebFormGridViewAddEdit"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GridViewReadOnly_")]
        public string PrefixForCheckedWebFormGridViewReadOnly {
            get {
                return ((string)(this["PrefixForCheckedWebFormGridViewReadOnly"]));
            }
            set {
                this["PrefixForCheckedWebFormGridViewReadOnly"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GridViewMoreInfo_")]
        public string PrefixForCheckedWebFormGridViewMoreInfo {
            get {
                return ((string)(this["PrefixForCheckedWebFormGridViewMoreInfo"]));
            }
            set {
                this["PrefixForCheckedWebFormGridViewMoreInfo"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GridViewTotals_")]
        public string PrefixForCheckedWebFormGridViewTotals {
            get {
                return ((string)(this["PrefixForCheckedWebFormGridViewTotals"]));
            }
            set {
                this["PrefixForCheckedWebFormGridViewTotals"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GridViewGrouping_")]
        public string PrefixForCheckedWebFormGridViewGrouping {
            get {
                return ((string)(this["PrefixForCheckedWebFormGridViewGrouping"]));
            }
            set {
                this["PrefixForCheckedWebFormGridViewGrouping"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GridViewFilterBy_")]
        public string PrefixForCheckedWebFormGridViewFilterBy {
            get {
                return ((string)(this["PrefixForCheckedWebFormGridViewFilterBy"]));
            }
            set {
                this["PrefixForCheckedWebFormGridViewFilterBy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("AddEdit_")]
        public string PrefixForCheckedWebFormAddEdit {
            get {
                return ((string)(this["PrefixForCheckedWebFormAddEdit"]));
            }
            set {
                this["PrefixForCheckedWebFormAddEdit"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Detail_")]
        public string PrefixForCheckedWebFormRecordDetails {
            get {
                return ((string)(this["PrefixForCheckedWebFormRecordDetails"]));
            }
            set {
                this["PrefixForCheckedWebFormRecordDetails"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Unbound_")]
        public string PrefixForCheckedWebFormUnbound {
            get {
                return ((string)(this["PrefixForCheckedWebFormUnbound"]));
            }
            set {
                this["PrefixForCheckedWebFormUnbound"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string WebsiteName {
            get {
                return ((string)(this["WebsiteName"]));
            }
            set {
                this["WebsiteName"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsAutomaticallyOpenTab {
            get {
                return ((bool)(this["IsAutomaticallyOpenTab"]));
            }
            set {
                this["IsAutomaticallyOpenTab"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GridViewInline")]
        public string FolderForCheckedWebFormGridViewInline {
            get {
                return ((string)(this["FolderForCheckedWebFormGridViewInline"]));
            }
            set {
                this["FolderForCheckedWebFormGridViewInline"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GridViewInline_")]
        public string PrefixForCheckedWebFormGridViewInline {
            get {
                return ((string)(this["PrefixForCheckedWebFormGridViewInline"]));
            }
            set {
                this["PrefixForCheckedWebFormGridViewInline"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsCheckedWebFormGridViewInline {
            get {
                return ((bool)(this["IsCheckedWebFormGridViewInline"]));
            }
            set {
                this["IsCheckedWebFormGridViewInline"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsCheckedWebFormUnbound {
            get {
                return ((bool)(this["IsCheckedWebFormUnbound"]));
            }
            set {
                this["IsCheckedWebFormUnbound"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsCheckedWebFormGridViewSearch {
            get {
                return ((bool)(this["IsCheckedWebFormGridViewSearch"]));
            }
            set {
                this["IsCheckedWebFormGridViewSearch"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GridViewSearch")]
        public string FolderForCheckedWebFormGridViewSearch {
            get {
                return ((string)(this["FolderForCheckedWebFormGridViewSearch"]));
            }
            set {
                this["FolderForCheckedWebFormGridViewSearch"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GridViewSearch_")]
        public string PrefixForCheckedWebFormGridViewSearch {
            get {
                return ((string)(this["PrefixForCheckedWebFormGridViewSearch"]));
            }
            set {
                this["PrefixForCheckedWebFormGridViewSearch"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsUseFriendlyUrls {
            get {
                return ((bool)(this["IsUseFriendlyUrls"]));
            }
            set {
                this["IsUseFriendlyUrls"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsOverwriteBundleConfigClass {
            get {
                return ((bool)(this["IsOverwriteBundleConfigClass"]));
            }
            set {
                this["IsOverwriteBundleConfigClass"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsOverwriteBundleDotConfig {
            get {
                return ((bool)(this["IsOverwriteBundleDotConfig"]));
            }
            set {
                this["IsOverwriteBundleDotConfig"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsOverwriteGlobalAsax {
            get {
                return ((bool)(this["IsOverwriteGlobalAsax"]));
            }
            set {
                this["IsOverwriteGlobalAsax"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsOverwritePackagesConfig {
            get {
                return ((bool)(this["IsOverwritePackagesConfig"]));
            }
            set {
                this["IsOverwritePackagesConfig"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsOverwriteRouteConfigClassFile {
            get {
                return ((bool)(this["IsOverwriteRouteConfigClassFile"]));
            }
            set {
                this["IsOverwriteRouteConfigClassFile"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsOverwriteSiteMasterMobileFile {
            get {
                return ((bool)(this["IsOverwriteSiteMasterMobileFile"]));
            }
            set {
                this["IsOverwriteSiteMasterMobileFile"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsOverwriteViewSwitcherControl {
            get {
                return ((bool)(this["IsOverwriteViewSwitcherControl"]));
            }
            set {
                this["IsOverwriteViewSwitcherControl"] = value;
            }
        }
    }
}
