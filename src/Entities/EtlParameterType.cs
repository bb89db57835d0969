/*
 * Names a parameter type and lists the parameters of that type; it does not derive from
 * EtlBaseEntity.
 */
using System.Collections.Generic;

#nullable disable

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlParameterType
    {
        public uint Id { get; set; }
        public string Name { get; set; }
        public virtual ICollection<EtlParameter> Parameter { get; set; }
    }
}
