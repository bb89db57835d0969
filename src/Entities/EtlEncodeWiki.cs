/*
 * A wiki text for one encode, linked by the encode's string value beside the EtlEncode navigation.
 */
using Newtonsoft.Json.Linq;
using System;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlEncodeWiki : EtlBaseEntity
    {
        public UInt32 WikiId { get; set; }

        public string Encode { get; set; }

        public string Content { get; set; }

        public virtual EtlEncode EtlEncode { get; set; }
    }
}
