/*
 * Two append targets: the add and edit form (0) or grid view (1).
 */
namespace CodeGenAPI45
{
    public enum AppendAddEditRecordType
    {
        AddEdit = 0,
        GridView = 1
    }
}
