/*
 * Maps an origin field to a target table field through one transition handle, with a description.
 * Both field references point to EtlDataTableField and are told apart by OriginField and
 * DataTableField.
 */
namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlTransitionNormalData : EtlBaseEntity
    {
        public uint TransitionNormalDataId { get; set; }
        public uint DataTableFieldId { get; set; }
        public uint OriginFieldId { get; set; }
        public uint TransitionHandleId { get; set; }
        public string Desc { get; set; }

        public virtual EtlDataTableField DataTableField { get; set; }
        public virtual EtlDataTableField OriginField { get; set; }
        public virtual EtlTransitionHandle TransitionHandle { get; set; }
    }
}
