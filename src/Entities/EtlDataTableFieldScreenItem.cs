/*
 * One value paired with a name, kept in the Items list of EtlDataTableFieldScreen.
 */
namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlDataTableFieldScreenItem
    {
        public string Value { get; set; }
        public string Name { get; set; }
    }
}
