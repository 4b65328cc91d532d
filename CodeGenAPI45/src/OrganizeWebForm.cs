/*
 * Holds a folder and a file-name prefix for each of twelve kinds of generated web form, as plain
 * settable strings with no checks, in two parallel groups of properties.
 */
namespace CodeGenAPI45
{
    /// <summary>
    /// The folder and file-name prefix chosen for each kind of generated web form.
    /// </summary>
    public class OrganizeWebForm
    {
        /// <summary>
        /// The folder properties pair one-to-one, in the same order, with the prefix properties
        /// below. Nothing here sets a default, so any property left unassigned stays null.
        /// </summary>
        public string FolderForCheckedWebFormGridView { get; set; }
        public string FolderForCheckedWebFormGridViewAddEdit { get; set; }
        public string FolderForCheckedWebFormGridViewReadOnly { get; set; }
        public string FolderForCheckedWebFormGridViewMoreInfo { get; set; }
        public string FolderForCheckedWebFormGridViewTotals { get; set; }
        public string FolderForCheckedWebFormGridViewGrouping { get; set; }
        public string FolderForCheckedWebFormGridViewFilterBy { get; set; }
        public string FolderForCheckedWebFormGridViewInline { get; set; }
        public string FolderForCheckedWebFormGridViewSearch { get; set; }
        public string FolderForCheckedWebFormAddEdit { get; set; }
        public string FolderForCheckedWebFormRecordDetails { get; set; }
        public string FolderForCheckedWebFormUnbound { get; set; }
        /// <summary>
        /// Each prefix belongs to the folder property with the same suffix; for example,
        /// PrefixForCheckedWebFormUnbound goes with FolderForCheckedWebFormUnbound.
        /// </summary>
        public string PrefixForCheckedWebFormGridView { get; set; }
        public string PrefixForCheckedWebFormGridViewAddEdit { get; set; }
        public string PrefixForCheckedWebFormGridViewReadOnly { get; set; }
        public string PrefixForCheckedWebFormGridViewMoreInfo { get; set; }
        public string PrefixForCheckedWebFormGridViewTotals { get; set; }
        public string PrefixForCheckedWebFormGridViewGrouping { get; set; }
        public string PrefixForCheckedWebFormGridViewFilterBy { get; set; }
        public string PrefixForCheckedWebFormGridViewInline { get; set; }
        public string PrefixForCheckedWebFormGridViewSearch { get; set; }
        public string PrefixForCheckedWebFormAddEdit { get; set; }
        public string PrefixForCheckedWebFormRecordDetails { get; set; }
        public string PrefixForCheckedWebFormUnbound { get; set; }
    }
}
