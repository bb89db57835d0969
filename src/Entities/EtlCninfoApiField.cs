/*
 * Describes one field of an API entry: names, alias, Chinese name, data and field types,
 * description and a small Type code, tied to its EtlCninfoApi by the nullable CninfoApiId, so a
 * field may have no parent.
 */
using System;

#nullable disable

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlCninfoApiField:EtlBaseEntity
    {
        public uint CninfoApiFieldId { get; set; }
        public string Alias { get; set; }
        public string DataType { get; set; }
        public string Describe { get; set; }
        public string FieldChineseName { get; set; }
        public string FieldName { get; set; }
        public string FieldType { get; set; }
        public string Name { get; set; }
        public sbyte Type { get; set; }
        public uint? CninfoApiId { get; set; }
        public virtual EtlCninfoApi CninfoApi { get; set; }
    }
}
