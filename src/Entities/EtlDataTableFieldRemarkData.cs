/*
 * Holds named remark data that fields share through their DataTableFieldRemarkDataId: a table
 * query condition, a string-to-string dictionary and a type value. Many EtlDataTableField rows may
 * point at one record.
 */
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlDataTableFieldRemarkData : EtlBaseEntity
    {
        public UInt32 DataTableFieldRemarkDataId { get; set; }

        public String Name { get; set; }

        public WdTableQueryCondition TableQuery { get; set; }

        public Dictionary<string, string> Data { get; set; }

        public EtlDataTableFieldRemarkDataType Type { get; set; }


        public virtual ICollection<EtlDataTableField> DataTableFields { get; set; }
    }
}
