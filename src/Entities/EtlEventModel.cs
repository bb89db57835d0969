/*
 * A named event model with a list of name-format parts, its data entries and its events.
 */
using PRIRONOR.PACKAGE.ETLEFENTITY;
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlEventModel : EtlBaseEntity
    {
        /// <summary>
        /// Starts EventModelDatas as an empty HashSet so callers can add entries at once; Events
        /// gets no such start and stays null until assigned.
        /// </summary>
        public EtlEventModel()
        {
            EventModelDatas = new HashSet<EtlEventModelData>();
        }

        public UInt32 EventModelId { get; set; }

        public String EventModelName { get; set; }

        public List<EventNameFormat> EventNameFormat { get; set; }

        public virtual ICollection<EtlEventModelData> EventModelDatas { get; set; }

        public virtual ICollection<EtlEvent> Events { get; set; }
    }

    /// <summary>
    /// One part of an event name format: a type, a value and a format option.
    /// </summary>
    public class EventNameFormat
    {
        public EventFormatType Type { get; set; }
        public string Value { get; set; }
        public EventFormatValueOption Format { get; set; }
    }
}
