/*
 * Describes a data provider with name, URL, mark and data flow direction, and lists the tables and
 * databases that point to it.
 */
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlDataProvider : EtlBaseEntity
    {
        public uint Id { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public string Mark { get; set; }

        public EtlDataFlowOption DataFlow { get; set; }  //数据流向

        public virtual ICollection<EtlDataTable> DataTable { get; set; }
        public virtual ICollection<EtlDataBase> DataBase { get; set; }

    }
}
