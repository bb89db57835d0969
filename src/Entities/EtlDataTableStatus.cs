/*
 * Holds one status record for an ETL data table, pairing a task status value and an account with
 * the table it describes.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlDataTableStatus : EtlBaseEntity
    {

        public uint DataTableStatusId { get; set; }
        public uint DataTableId { get; set; }
        
        public EtlDataTableTaskStatusOptions Status { get; set; }
        public uint AccountId { get; set; }
        
        
        /// <summary>
        /// Virtual, so a derived proxy type can override it; it refers to the table identified by
        /// DataTableId.
        /// </summary>
        public virtual EtlDataTable DataTable { get; set; }
    }
}
