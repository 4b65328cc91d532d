/*
 * Six edition values numbered 0 to 5, running from Express to Windows.
 */
namespace CodeGenAPI45
{
    public enum ApplicationVersion
    {
        Express = 0,
        ProfessionalPlus = 1,
        Free = 2,
        NORMAL = 3,
        Trial = 4,
        Windows = 5
    }
}
