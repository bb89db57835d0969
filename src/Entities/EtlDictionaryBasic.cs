/*
 * A dictionary entry with a name, a parent held only as a name string, an sbyte level and two
 * remarks, optionally tied to a database through the nullable DataBaseId.
 */
using System;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlDictionaryBasic : EtlBaseEntity
    {
        public UInt32 DictionaryId { get; set; }
        public string ParentName { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public sbyte Level { get; set; }
        public string Remark { get; set; }
        public string Remark1 { get; set; }
        public UInt32? DataBaseId { get; set; }

        public virtual EtlDataBase DataBase { get; set; }
    }
}
