/*
 * Two select-all styles: a shared select (0) or a dynamic where clause (1).
 */
namespace CodeGenAPI45
{
    public enum SelectAllType
    {
        SelectShared = 0,
        SelectAllDynamicWhere = 1
    }
}
