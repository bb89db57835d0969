/*
 * Settings for one field of a calculated table: OriginFieldId picks the source field and FieldId
 * the result field, each with its EtlDataTableField reference, plus an optional dimension and the
 * null handling; CalculateTableId ties it to its parent.
 */
using System.Dynamic;

#nullable disable

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlCalculateTableField : EtlBaseEntity
    {
        public uint CalculateTableFieldId { get; set; }
        public uint CalculateTableId { get; set; }
        public uint OriginFieldId { get; set; }
        public uint FieldId { get; set; }//计算字段ID
        public DataTableFieldDimensionType? Dimension { get; set; }//计算维度
        public CalculateNullDataHandleType NullDataHandle { get; set; }//null数据处理方式
        public virtual EtlDataTableField TableField { get; set; }//计算字段
        public virtual EtlDataTableField OriginTableField { get; set; }
        public virtual EtlCalculateTable CalculateTable { get; set; }
    }
}
