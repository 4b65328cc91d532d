using System.Collections.Generic;

namespace CodeGenAPI45
{
    /// <summary>
    /// The tables or views chosen for generation.
    /// </summary>
    public class Tables : List<Table>
    {
    }
}
