/*
 * Describes a MongoDB database that belongs to one host through the non-nullable HostId and owns
 * its collections.
 */
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlMongoDB : EtlBaseEntity
    {
        public uint Id { get; set; }
        public string Name { get; set; }
        public string Comment { get; set; }
        public uint HostId { get; set; }

        public virtual EtlMongoDBHost MongoDBHost { get; set; }
        public virtual ICollection<EtlMongoCollection> MongoCollection { get; set; }
    }
}
