namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities;

/// <summary>
/// 列-转换规则
/// </summary>
public class EtlTableTransitionField : EtlBaseEntity
{
    /// <summary>
    /// 主键
    /// </summary>
    public uint Id { get; set; }
    /// <summary>
    /// 字段名
    /// </summary>
    public string ColumnName { get; set; }
    /// <summary>
    /// 字段类型
    /// </summary>
    public string ColumnType { get; set; }
    /// <summary>
    /// 字段注释
    /// </summary>
    public string ColumnComment { get; set; } = null;
    /// <summary>
    /// 是否是关联字段
    /// </summary>
    public sbyte IsUniqueKey { get; set; } = 0;

    /// <summary>
    /// 说明
    /// </summary>
    public string Desc { get; set; } = null;

    /// <summary>
    /// 表转换规则
    /// </summary>
    public uint? TableTransitionId { get; set; } = null;
    /// <summary>
    /// 表转换规则
    /// </summary>
    public virtual EtlTableTransition TableTransition { get; set; }

    /// <summary>
    /// 关联字段
    /// </summary>
    public uint? JoinFieldId { get; set; } = null;
    /// <summary>
    /// 关联字段
    /// </summary>
    public virtual EtlJoinField JoinField { get; set; }
}
