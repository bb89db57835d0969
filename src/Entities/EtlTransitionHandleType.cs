/*
 * Names a transition handle type, keyed by HandleTypeId, and lists the handles that point to it
 * through their HandleTypeId.
 */
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlTransitionHandleType : EtlBaseEntity
    {
        public uint HandleTypeId { get; set; }

        /// <summary>
        /// 数据转换类型名称
        /// </summary>
        public string HandleTypeName { get; set; }

        public virtual ICollection<EtlTransitionHandle> TransitionHandles { get; set; }
    }
}
