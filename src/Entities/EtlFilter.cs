/*
 * Defines a mapped filter record whose name, content and mode are stored and which links to many
 * data-table fields, while its list options live only in memory.
 */
#nullable disable
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlFilter : EtlBaseEntity
    {
        /// <summary>
        /// The Key attribute makes FilterId the primary key.
        /// </summary>
        [Key]
        public uint FilterId { get; set; }
        /// <summary>
        /// 过滤器名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 过滤器内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 过滤器选项 （列表选项值）
        /// </summary>
        [NotMapped]
        public List<EtlFilterTypeItem> Items { get; set; }

        /// <summary>
        /// 过滤器模式
        /// </summary>
        public EtlFilterType Type { get; set; }


        /// <summary>
        /// Virtual lets Entity Framework lazy-load the related fields when proxies are enabled.
        /// </summary>
        public virtual ICollection<EtlDataTableField> DataTableFields { get; set; }
    }

    /// <summary>
    /// Value and display-name pair for a list option, never persisted because Items is NotMapped.
    /// </summary>
    public class EtlFilterTypeItem
    {
        /// <summary>
        /// 值
        /// </summary>
        public string Value { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// Entity Framework stores enums as their integers by default, so renumbering these would
    /// change what saved filters mean.
    /// </summary>
    public enum EtlFilterType
    { 
        /// <summary>
        /// 选项等于
        /// </summary>
        Option0Eq = 0 ,
        
        /// <summary>
        /// 日期范围(左右对冲）
        /// </summary>
        Option1DateRange = 1
    }
}
