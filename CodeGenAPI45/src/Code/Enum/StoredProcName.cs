/*
 * Fifteen stored procedure kinds numbered 0 to 14. They cover select by key, select all, paging,
 * totals, record counts, insert, update, delete and drop-down list data.
 */
namespace CodeGenAPI45.Code.Enum
{
    public enum StoredProcName
    {
        SelectByPrimaryKey = 0,
        SelectAll = 1,
        SelectAllBy = 2,
        SelectSkipAndTake = 3,
        SelectSkipAndTakeBy = 4,
        SelectSkipAndTakeWhereDynamic = 5,
        SelectTotals = 6,
        SelectAllWhereDynamic = 7,
        GetRecordCount = 8,
        GetRecordCountBy = 9,
        GetRecordCountWhereDynamic = 10,
        Insert = 11,
        Update = 12,
        Delete = 13,
        SelectDropDownListData = 14
    }
}
