/*
 * Describes a named data-transition handle of some handle type, with its settings held inline in a
 * TransitionHandleContent and links to normal-data records and table fields.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlTransitionHandle : EtlBaseEntity
    {
        public uint HandleId { get; set; }

        /// <summary>
        /// 数据转换处理名称
        /// </summary>
        public string Name { get; set; }

        public uint HandleTypeId { get; set; }

        public TransitionHandleContent Content { get; set; }

        public virtual EtlTransitionHandleType TransitionHandleType { get; set; }
        public virtual ICollection<EtlTransitionNormalData> TransitionNormalDatas { get; set; }
        public virtual ICollection<EtlDataTableField> DataTableFields { get; set; }
    }

    /// <summary>
    /// Holds a type code, SQL text and a name-to-value map; it has no key of its own.
    /// </summary>
    public class TransitionHandleContent
    {
        public sbyte Type { get; set; }
        public string Sql { get; set; }
        public Dictionary<string, object>  Values { get; set; }
    }
}
