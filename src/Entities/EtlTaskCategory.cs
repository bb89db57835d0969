/*
 * Names a task category and lists its tasks; a task's nullable category id lets it have none.
 */
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlTaskCategory : EtlBaseEntity
    {
        public uint Id { get; set; }

        /// <summary>
        /// 类型名称
        /// </summary>
        public string Name { get; set; }

        public virtual ICollection<EtlTask> Task { get; set; }
    }
}
