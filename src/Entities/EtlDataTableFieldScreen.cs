/*
 * A named screen for fields, carrying text content, a list of value and name items and a type,
 * optionally bound to one data table. Many fields can point at one screen through
 * DataTableFieldScreenId.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlDataTableFieldScreen : EtlBaseEntity
    {
        public UInt32 DataTableFieldScreenId { get; set; }

        public String Name { get; set; }

        public String Content { get; set; }

        public List<EtlDataTableFieldScreenItem> Items { get; set; }

        public EtlDataTableFieldScreenType Type { get; set; }

        public UInt32? DataTableId { get; set; }


        /// <summary>
        /// Both navigations are left out of Newtonsoft.Json output, so serializing a screen emits
        /// only its own values and item list.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<EtlDataTableField> DataTableFields { get; set; }

        [JsonIgnore]
        public virtual EtlDataTable DataTable { get; set; }
    }
}
