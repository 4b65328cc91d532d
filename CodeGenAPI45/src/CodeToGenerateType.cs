/*
 * Eleven kinds of output code, 0 to 10, from data layer and business object bases to stored
 * procedures, helpers and models.
 */
namespace CodeGenAPI45
{
    public enum CodeToGenerateType
    {
        DataLayerBase = 0,
        DataLayer = 1,
        BusinessObjectBase = 2,
        BusinessObject = 3,
        BusinessObjectCollection = 4,
        CodeExample = 5,
        StoredProcedure = 6,
        DynamicSql = 7,
        Helper = 8,
        Models = 9,
        ModelsBase = 10
    }
}
