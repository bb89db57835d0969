/*
 * Carries one event: its model id, a target value, optional publish and trigger times, and data as
 * a string-keyed dictionary of untyped values.
 */
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Models.Event
{
    public class MtEventBasic
    {
        public UInt32 EventModelId { get; set; }

        /// <summary>
        /// 事件目标值
        /// </summary>
        public string Target { get; set; }

        /// <summary>
        /// 是否已发送给kafka
        /// </summary>
        public DateTime? Published { get; set; }

        /// <summary>
        /// 事件数据: 示编码、数据类型key、数据类值
        /// </summary>
        public Dictionary<string, object> Data { get; set; }

        public DateTime? TriggerTime { get; set; }
    }
}
