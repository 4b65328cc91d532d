/*
 * Output language choice, with C# as 0 and VB as 1.
 */
namespace CodeGenAPI45.Enum
{
    public enum Language
    {
        CSharp = 0,
        VB = 1
    }
}
