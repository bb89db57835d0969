/*
 * An event raised from an event model, with name, signature, target, a list of event data entries
 * and a loose string-to-object data map. Published and TriggerTime stay null until set, and
 * Trigger and IsPush are sbyte flags.
 */
using PRIRONOR.PACKAGE.ETLEFENTITY;
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlEvent : EtlBaseEntity
    {
        public UInt32 EventId { get; set; }

        public String EventName { get; set; }

        public String Signature { get; set; }

        public String Target { get; set; }

        public String TargetName { get; set; }

        public DateTime? Published { get; set; }

        public List<EtlEventData> EventDatas { get; set; }

        public Dictionary<string, Object> Data { get; set; }

        public SByte Trigger { get; set; }

        public SByte IsPush { get; set; }

        public DateTime? TriggerTime { get; set; }

        public UInt32 EventModelId { get; set; }

        public virtual EtlEventModel EventModel { get; set; }
    }

    /// <summary>
    /// One entry naming an event model data id and the time it was added.
    /// </summary>
    public class EtlEventData
    {
        public UInt32 EventModelDataId { get; set; }
        public DateTime AddTime { get; set; }
    }
}
