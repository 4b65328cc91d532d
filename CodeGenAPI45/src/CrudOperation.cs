/*
 * Four CRUD operations numbered 0 to 3, with None as 4.
 */
namespace CodeGenAPI45
{
    public enum CrudOperation
    {
        Select = 0,
        Insert = 1,
        Update = 2,
        Delete = 3,
        None = 4
    }
}
