/*
 * Eleven MVC grid view kinds numbered 0 to 10, with None as the last value.
 */
namespace CodeGenAPI45
{
    public enum MVCGridViewType
    {
        ReadOnly = 0,
        Redirect = 1,
        AddEdit = 2,
        MoreInfoOnly = 3,
        Totals = 4,
        Search = 5,
        CRUD = 6,
        GroupedBy = 7,
        GroupedByWithTotals = 8,
        ToolTip = 9,
        None = 10
    }
}
