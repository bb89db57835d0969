/*
 * Base for every entity here: soft-delete and active flags as sbyte plus nullable timestamps, all
 * marked JsonIgnore so Newtonsoft serialization omits them.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlBaseEntity
    {
        [JsonIgnore]
        public sbyte IsDelete { get; set; }

        [JsonIgnore]
        public sbyte Active { get; set; }

        [JsonIgnore]
        public DateTime? CreateDate { get; set; }

        [JsonIgnore]
        public DateTime? LastUpdate { get; set; }
    }
}
