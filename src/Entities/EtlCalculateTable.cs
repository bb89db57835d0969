/*
 * Describes a calculated table: TableId names the table holding the results and OriginTableId the
 * source table, reached through DataTable and OriginTable, with the calculation kind and the
 * per-field settings in CalculateTableFields.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

#nullable disable

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlCalculateTable : EtlBaseEntity
    {
        public uint CalculateTableId { get; set; }
        public uint TableId { get; set; } //计算表
        public uint OriginTableId { get; set; }//数据源表
        public EtlDataTableCalculateTypeOptions CalculateType { get; set; }
        public string Remark { get; set; }

        public virtual EtlDataTable DataTable { get; set; }
        public virtual EtlDataTable OriginTable { get; set; }
        public virtual List<EtlCalculateTableField> CalculateTableFields { get; set; }
    }
}
