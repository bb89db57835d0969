/*
 * One pair of fields in a table relationship: the left field id and the right field id, each with
 * its navigation, under RelationshipId.
 */
using System;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlTableRelationshipField : EtlBaseEntity
    {
        public UInt32 RelationshipId { get; set; }
        public UInt32 LeftFieldId { get; set; }
        public UInt32 RightFieldId { get; set; }

        public virtual EtlDataTableField LeftField { get; set; }
        public virtual EtlDataTableField RightField { get; set; }
        public virtual EtlTableRelationship TableRelationship { get; set; }


    }
}
