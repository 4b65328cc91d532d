/*
 * Two-way choice between adding (0) and updating (1).
 */
namespace CodeGenAPI45
{
    public enum AddOrUpdateType
    {
        Add = 0,
        Update = 1
    }
}
