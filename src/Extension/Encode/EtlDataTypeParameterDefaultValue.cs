/*
 * Pairs a name with an untyped value, used as a parameter default.
 */
namespace PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Encode
{
    public class EtlDataTypeParameterDefaultValue
    {
        public string Name { get; set; }

        public object Value { get; set; }
    }

}
