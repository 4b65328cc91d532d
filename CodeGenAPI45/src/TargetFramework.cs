/*
 * Three .NET Framework targets, with version 4 as value 0 and 2.0 as value 2.
 */
namespace CodeGenAPI45
{
    public enum TargetFramework
    {
        DotNetFramework4 = 0,
        DotNetFramework35 = 1,
        DotNetFramework20 = 2
    }
}
