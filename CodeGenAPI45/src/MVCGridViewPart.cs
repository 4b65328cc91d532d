/*
 * Nine parts of a generated MVC grid view, numbered 0 to 8, from code and script sections to the
 * body around the grid.
 */
namespace CodeGenAPI45
{
    public enum MVCGridViewPart
    {
        Code = 0,
        JavaScript = 1,
        JavaScriptVariablesAndScript = 2,
        JavaScriptInsideDollarFunctionHeader = 3,
        ColNames = 4,
        AdditionalColumns = 5,
        AdditionalProperties = 6,
        BodyBeforeGrid = 7,
        BodyAfterGrid = 8
    }
}
