/*
 * Describes a scheduled ETL task with an integer execution date, a cron-style interval and an
 * optional category. It reaches data-API parameters and data tables only through the
 * EtlTaskDataApi and EtlTaskTransitionTable link rows.
 */
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlTask : EtlBaseEntity
    {
        public uint Id { get; set; }

        /// <summary>
        /// 任务名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 任务描述
        /// </summary>
        public string Desc { get; set; }

        /// <summary>
        /// 任务执行日期(20210314)距离1900年的天数
        /// </summary>
        public int ExecDate { get; set; }

        /// <summary>
        /// 提交间隔(*/1 * * * *)
        /// </summary>
        public string Interval { get; set; }

        /// <summary>
        /// 任务类型id
        /// </summary>
        public uint? TaskCategoryId { get; set; }

        public virtual EtlTaskCategory TaskCategory { get; set; }
        /// <summary>
        /// Link rows rather than direct collections, so each pairing carries its own JobId.
        /// </summary>
        public virtual ICollection<EtlTaskDataApi> TaskDataApi { get; set; }
        public virtual ICollection<EtlTaskTransitionTable> TaskTransitionTable { get; set; }
    }
}
