/*
 * Groups fields of one data table under a named category with an Order value; both navigations
 * carry [JsonIgnore], so Newtonsoft.Json leaves them out and serializing a category does not
 * follow links back into the table or its fields.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlDataTableFieldCategory : EtlBaseEntity
    {
        public UInt32 FieldCategoryId { get; set; }

        public UInt32 DataTableId { get; set; }
        public string FieldCategoryName { get; set; }
        public Int32 Order { get; set; }

        [JsonIgnore]
        public virtual EtlDataTable DataTable { get; set; }

        [JsonIgnore]
        public virtual ICollection<EtlDataTableField> DataTableFields { get; set; }
    }
}
