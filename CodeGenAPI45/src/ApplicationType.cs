/*
 * Three web application kinds: ASP.NET, ASP.NET 4.5 and ASP.NET MVC, numbered 0 to 2.
 */
namespace CodeGenAPI45
{
    public enum ApplicationType
    {
        ASPNET = 0,
        ASPNET45 = 1,
        ASPNETMVC = 2
    }
}
