/*
 * A named relationship type whose content holds a list of field names; relationships pick it
 * through their nullable RelationshipTypeId.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlTableRelationshipType : EtlBaseEntity
    {
        public UInt32 RelationshipTypeId { get; set; }
        public string Name { get; set; }
        public EtlTableRelationshipTypeContent Content { get; set; }
        public virtual ICollection<EtlTableRelationship> TableRelationship { get; set; }
    }

    public class EtlTableRelationshipTypeContent
    {
        /// <summary>
        /// 如果与第一组关系类型连接字段相同，关系类型名称
        /// </summary>
        public List<string> FieldNames { get; set; }
    }
}
