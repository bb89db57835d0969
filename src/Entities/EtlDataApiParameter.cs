/*
 * Links one data API to one parameter by id, making them many-to-many, and lists the task links
 * that use this pairing through EtlTaskDataApi.
 */
using System.Collections.Generic;

#nullable disable

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlDataApiParameter : EtlBaseEntity
    {
        public uint Id { get; set; }
        public uint DataApiId { get; set; }
        public uint ParameterId { get; set; }
        public virtual EtlParameter Parameter { get; set; }
        public virtual EtlDataApi DataApi { get; set; }
        public virtual ICollection<EtlTaskDataApi> TaskDataApi { get; set; }
    }
}
