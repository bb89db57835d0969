/*
 * One field of a parameter: name, type, comment, default value and a small DataSource code, tied
 * to its EtlParameter by the nullable ParameterId.
 */
#nullable disable

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlParameterField:EtlBaseEntity
    {
        public uint Id { get; set; }
        public string FieldName { get; set; }
        public string FieldType { get; set; }
        public string Comment { get; set; }
        public sbyte DataSource { get; set; }
        public string DefaultValue { get; set; }
        public uint? ParameterId { get; set; }
        public virtual EtlParameter Parameter { get; set; }
    }
}
