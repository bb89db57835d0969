/*
 * Describes a source that data APIs come from, with a name, URL, mark and four further text
 * columns F001v to F004v; Api and CninfoApiTree list the two kinds of API linked to it.
 */
using System.Collections.Generic;

#nullable disable

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlDataApiOrigin : EtlBaseEntity
    {
        public uint Id { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public string Mark { get; set; }
        public string F001v { get; set; }
        public string F002v { get; set; }
        public string F003v { get; set; }
        public string F004v { get; set; }
        public virtual ICollection<EtlDataApi> Api { get; set; }
        public virtual ICollection<EtlCninfoApi> CninfoApiTree { get; set; }
    }
}
