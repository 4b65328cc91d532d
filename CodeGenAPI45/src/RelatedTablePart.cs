/*
 * Six sections, 0 to 5, of generated business object, data layer and example code that deal with
 * related tables.
 */
namespace CodeGenAPI45
{
    public enum RelatedTablePart
    {
        BusinessObjectBaseWritePrivateMembers = 0,
        BusinessObjectBaseWriteProperties = 1,
        DataLayerBaseWriteSelectAllRelatedMethods = 2,
        DataLayerBaseWriteSelectByPrimaryKeyMethod = 3,
        DataLayerBaseWriteSelectSharedMethod = 4,
        CodeExampleSelects = 5
    }
}
