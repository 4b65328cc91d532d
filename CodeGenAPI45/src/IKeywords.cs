/*
 * Contract for testing whether a variable name is a language keyword.
 */
using System;

namespace CodeGenAPI45
{
    public interface IKeywords
    {
        Boolean IsThisVariableAKeyword(String variable);
    }
}
