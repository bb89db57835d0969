/*
 * Describes a MongoDB host by address, keyed by HostId rather than Id, with the databases it
 * holds.
 */
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlMongoDBHost : EtlBaseEntity
    {
        public uint HostId { get; set; }
        public string Name { get; set; }
        public string Comment { get; set; }
        public string Host { get; set; }
        
        public virtual ICollection<EtlMongoDB> MongoDBs { get; set; }
    }
}
