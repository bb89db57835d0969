/*
 * Groups request headers under a name and lists the data APIs that use the group; it does not
 * derive from EtlBaseEntity.
 */
using System.Collections.Generic;

#nullable disable

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlRequestHeaderCategory
    {
        public uint Id { get; set; }
        public string Name { get; set; }
        public virtual ICollection<EtlDataApi> Api { get; set; }
        public virtual ICollection<EtlRequestHeader> RequestHeader { get; set; }
    }
}
