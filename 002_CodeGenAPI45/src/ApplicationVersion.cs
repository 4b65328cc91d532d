namespace CodeGenAPI45
{
    /// <summary>
    /// Express is zero and therefore the default for an unset value.
    /// </summary>
    public enum ApplicationVersion
    {
        Express = 0,
        ProfessionalPlus = 1
    }
}
