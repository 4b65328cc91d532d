/*
 * Chooses whether code is generated from database tables (0) or views (1).
 */
namespace CodeGenAPI45
{
    public enum DatabaseObjectToGenerateFrom
    {
        Tables = 0,
        Views = 1
    }
}
