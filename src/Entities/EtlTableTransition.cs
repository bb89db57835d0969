using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities;

/// <summary>
/// 表-转换规则
/// </summary>
public class EtlTableTransition : EtlBaseEntity
{
    /// <summary>
    /// 主键
    /// </summary>
    public uint Id { get; set; }
    /// <summary>
    /// 表名
    /// </summary>
    public string TableName { get; set; } = null;
    /// <summary>
    /// 表注释
    /// </summary>
    public string Comment { get; set; } = null;
    /// <summary>
    /// 表类型
    /// </summary>
    public string TableSchema { get; set; } = null;


    /// <summary>
    /// 关联表
    /// </summary>
    public uint? JoinTableId { get; set; } = null;
    /// <summary>
    /// 关联表
    /// </summary>
    public virtual EtlJoinTable JoinTable { get; set; }

    /// <summary>
    /// 表转换规则
    /// </summary>
    public virtual ICollection<EtlTableTransitionField> TransitionFields { get; set; }
}
