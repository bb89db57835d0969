/*
 * Link row pairing one task with one data-API parameter, storing the job id the scheduling
 * platform returned for that pairing.
 */
namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlTaskDataApi : EtlBaseEntity
    {
        public uint Id { get; set; }
        public uint TaskId { get; set; }
        public uint DataApiParameterId { get; set; }

        /// <summary>
        /// hargaaswing平台返回的jobID
        /// </summary>
        public string JobId { get; set; }

        public virtual EtlDataApiParameter DataApiParameter { get; set; }
        public virtual EtlTask Task { get; set; }
    }
}
