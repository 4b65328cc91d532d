/*
 * SQL Server column types as lower-case members numbered 0 to 37. C# reserves char, decimal, float
 * and int, so character, decimalnumber, floatnumber and integer appear instead. The max-length
 * forms have their own members, and other comes last.
 */
namespace CodeGenAPI45
{
    public enum SQLType
    {
        bigint = 0,
        binary = 1,
        bit = 2,
        character = 3,
        date = 4,
        datetime = 5,
        datetime2 = 6,
        datetimeoffset = 7,
        decimalnumber = 8,
        floatnumber = 9,
        geography = 10,
        geometry = 11,
        hierarchyid = 12,
        image = 13,
        integer = 14,
        money = 15,
        nchar = 16,
        ntext = 17,
        numeric = 18,
        nvarchar = 19,
        nvarcharmax = 20,
        real = 21,
        smalldatetime = 22,
        smallint = 23,
        smallmoney = 24,
        sql_variant = 25,
        sysname = 26,
        text = 27,
        time = 28,
        timestamp = 29,
        tinyint = 30,
        uniqueidentifier = 31,
        varbinary = 32,
        varbinarymax = 33,
        varchar = 34,
        varcharmax = 35,
        xml = 36,
        other = 37
    }
}
