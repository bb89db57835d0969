/*
 * Records one run against a data API: message and mark, counts of added and updated rows, the
 * parameters as text and the response as a Json.NET JObject, plus totals and times. It does not
 * derive from EtlBaseEntity.
 */
using System;

#nullable disable

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlDataApiLog
    {
        public uint Id { get; set; }
        public string Message { get; set; }
        public string Mark { get; set; }
        public int Add { get; set; }
        public int Update { get; set; }
        public sbyte Type { get; set; }
        public string Parameter { get; set; }
        public Newtonsoft.Json.Linq.JObject Response { get; set; }
        public uint DataApiId { get; set; }
        public uint Total { get; set; }
        public uint Count { get; set; }
        public DateTime CreateDate { get; set; }
        public DateTime LastUpdate { get; set; }
    }
}
