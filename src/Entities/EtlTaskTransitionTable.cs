/*
 * Link row pairing one task with one data table, storing the returned job id for that pairing,
 * parallel to EtlTaskDataApi.
 */
namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlTaskTransitionTable : EtlBaseEntity
    {
        public uint Id { get; set; }
        public uint TaskId { get; set; }
        public uint DataTableId { get; set; }

        /// <summary>
        /// hargaaswing平台返回的jobID
        /// </summary>
        public string JobId { get; set; }

        public virtual EtlDataTable DataTable { get; set; }
        public virtual EtlTask Task { get; set; }
    }
}
