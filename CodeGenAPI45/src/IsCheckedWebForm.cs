/*
 * Holds one independent flag per kind of web form, with no rule tying them together. Each flag is
 * false on a new instance, so nothing is selected until a caller sets it.
 */
namespace CodeGenAPI45
{
    /// <summary>
    /// Which kinds of web form are checked for generation.
    /// </summary>
    public class IsCheckedWebForm
    {
        public bool GridViewRedirect { get; set; }
        public bool GridViewAddEdit { get; set; }
        public bool GridViewReadOnly { get; set; }
        public bool GridViewMoreInfo { get; set; }
        public bool GridViewFilterBy { get; set; }
        public bool GridViewTotals { get; set; }
        public bool GridViewGrouping { get; set; }
        public bool AddEdit { get; set; }
        public bool RecordDetails { get; set; }
        public bool Unbound { get; set; }
        public bool GridViewInline { get; set; }
        public bool GridViewSearch { get; set; }
    }
}
