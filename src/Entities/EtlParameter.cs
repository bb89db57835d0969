/*
 * Describes a named parameter with content, an optional category number and type, its fields in
 * ParameterField, and the data APIs that use it through EtlDataApiParameter rows in ApiParameter.
 */
using System.Collections.Generic;

#nullable disable

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlParameter:EtlBaseEntity
    {
        public uint Id { get; set; }
        public string Content { get; set; }
        public int? CategoryNumber { get; set; }
        public string Name { get; set; }
        public uint? ParameterTypeId { get; set; }
        public string Origin { get; set; } //array,list
        public virtual EtlParameterType ParameterType { get; set; }
        public virtual ICollection<EtlParameterField> ParameterField { get; set; }
        public virtual ICollection<EtlDataApiParameter> ApiParameter { get; set; }
    }
}
