/*
 * A relationship between a left and a right data table, with an optional relationship type and a
 * free text Type. The field pairs that make up the link are in TableRefDataTableField, each naming
 * a left and a right field, and join fields are in TableRefJoinField.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlTableRelationship : EtlBaseEntity
    {
        public UInt32 RelationshipId { get; set; }
        public UInt32 LeftTableId { get; set; }
        public UInt32 RightTableId { get; set; }
        public UInt32? RelationshipTypeId { get; set; }
        public string Type { get; set; }

        public virtual EtlDataTable RightTable { get; set; }
        public virtual EtlDataTable LeftTable { get; set; }
        public virtual EtlTableRelationshipType TableRelationshipType { get; set; }
        public virtual ICollection<EtlTableRelationshipField> TableRefDataTableField { get; set; }
        public virtual ICollection<EtlTableRelationshipJoinField> TableRefJoinField { get; set; }
    }
}
