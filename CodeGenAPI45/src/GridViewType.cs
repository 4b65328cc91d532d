/*
 * Ten grid view kinds numbered 0 to 9, including NotAGridView for pages without a grid.
 */
namespace CodeGenAPI45
{
    public enum GridViewType
    {
        Redirect = 0,
        AddEdit = 1,
        ReadOnly = 2,
        MoreInfoOnly = 3,
        Totals = 4,
        FilterBy = 5,
        Grouping = 6,
        NotAGridView = 7,
        Inline = 8,
        Search = 9
    }
}
