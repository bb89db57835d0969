/*
 * Describes one filter clause: a field name, a comparison option and an untyped value.
 */
namespace PRIRONOR.PACKAGE.ETLEFENTITY.Extension.EvalData
{
    public class EtlQueryWhere
    {
        public string Field { get; set; }

        public EtlWhereOptions Option { get; set; }

        public object Value { get; set; }

    }
}
