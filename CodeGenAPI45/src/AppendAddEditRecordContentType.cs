/*
 * Five content kinds for appended add and edit records, with None as 0.
 */
namespace CodeGenAPI45
{
    public enum AppendAddEditRecordContentType
    {
        None = 0,
        AddEditGridView = 1,
        AddEditPartialView = 2,
        Details = 3,
        Unbound = 4
    }
}
