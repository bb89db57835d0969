/*
 * Defines the integer-backed option sets for ETL data tables: data source, calculation kind, field
 * screening and dimensions, table and collection types, null handling, priority, and table and
 * task status. Members carry a DescriptionAttribute with a Chinese label and often a Color
 * attribute, and reflection reads these as metadata. The persisted numbers, not the member names,
 * fix what stored data means.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

using PRIRONOR.PACKAGE.ETLEFENTITY.Attribute;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    /// <summary>
    /// 表字段备注数据类型
    /// </summary>
    public enum EtlDataTableFieldRemarkDataType
    {
        Option0DataList = 0,
        /// <summary>
        /// 多数据源关联
        /// </summary>
        Option1JoinDataTable = 1,

    }
    /// <summary>
    /// E0102010010000|表数据源标记
    /// </summary>
    public enum EtlDataTableDataSeriesOptions
    {
        /// <summary>
        /// Only the fund member uses the danger color name; the Shanghai-Shenzhen and Hong Kong
        /// members use primary.
        /// </summary>
        [Description("沪深"), Color("primary")]
        Option0HS = 0,
        [Description("港股"), Color("primary")]
        Option1HK = 1,
        [Description("基金"), Color("danger")]
        Option2Fund = 2,
    }
    /// <summary>
    /// E0102010040000|数据表计算标记
    /// </summary>
    public enum EtlDataTableCalculateTypeOptions
    {
        [Description("单季"), Color("primary")]
        Option0Q = 0,
        [Description("同比"), Color("primary")]
        Option1YOY = 1,
        [Description("同比值"), Color("primary")]
        Option2YOYV = 2,
        [Description("月环比"), Color("primary")]
        Option3MOM = 3,
        /// <summary>
        /// Stored as 4 even though its name repeats the 3 prefix, so persisted data must be matched
        /// by value; 5 to 9 are then unassigned before the industry quartile member at 10.
        /// </summary>
        [Description("月环比值"), Color("primary")]
        Option3MOMV = 4,
        [Description("行业四分位"), Color("primary")]
        Option10IndustryQTL = 10,
    }
    /// <summary>
    /// 字段范围类型
    /// </summary>
    public enum EtlDataTableFieldScreenType
    {
        Option0Eq = 0,
        Option1DateRange = 1,
    }
    /// <summary>
    /// 数据列维度类型
    /// </summary>
    public enum DataTableFieldDimensionType
    {
        [Description("时间")]
        Dimension0DateTime = 0,
        [Description("标的")]
        Dimension1Target = 1,
    }
    /// <summary>
    /// E0102010020000|数据表类型
    /// </summary>
    public enum EtlDataTableType
    {

        /// <summary>
        /// 通用数据
        /// </summary>
        [Description("普通数据"), Color("info")]
        Option0General = 0,
        /// <summary>
        /// 系统计算数据
        /// </summary>
        [Description("系统计算数据"), Color("warning")]
        Option1SystemCalculate = 1,
        /// <summary>
        /// 视图
        /// </summary>
        [Description("MySQL视图"), Color("warning")]
        Option3View = 3,
        /// <summary>
        /// Values continue at 4 after View's 3; 2 is never assigned among the table types.
        /// </summary>
        [Description("转换MongoDB数据"), Color("warning")]
        Option4TransitionMongoDBData = 4,
        [Description("机构同步数据"), Color("warning")]
        Option5OrgSyncData = 5,
        [Description("转换MySQL数据"), Color("primary")]
        Option6TransitioMySQLnData = 6,
        [Description("计算MySQL数据"), Color("primary")]
        Option7CalculateMySQLData = 7,
    }
    /// <summary>
    /// E0102010030000|MongoDB 集合类型
    /// </summary>
    public enum EtlMongoCollectionType
    {

        /// <summary>
        /// Option0Former at 0 is the collection type that an unset field holds.
        /// </summary>
        Option0Former = 0,
        /// <summary>
        /// 新建
        /// </summary>
        Option1NEW = 1,
    }
    /// <summary>
    /// E0102010050000|计算为空数据处理类型
    /// </summary>
    public enum CalculateNullDataHandleType
    {
        /// <summary>
        /// 默认
        /// </summary>
        [Description("默认")]
        Type0NULL = 0,

        [Description("置零")]
        Type1Zero = 1,

    }
    /// <summary>
    /// E0102010070000|标记作为数据表优先级
    /// </summary>
    public enum MainTablePriorityOption
    {
        /// <summary>
        /// Declared before Option0None, but declaration order does not change values:
        /// default(MainTablePriorityOption) is 0, which is Option0None, not Option1Default.
        /// </summary>
        Option1Default = 1,
        Option0None = 0,
    }


    /// <summary>
    /// E0102010090000|数据状态类型
    /// </summary>
    public enum EtlDataTableStatusOptions
    {
        /// <summary>
        /// 默认
        /// </summary>
        [Description("默认")]
        Option101None = 101,
        /// <summary>
        /// Status codes start at 101, so 0, the value of an unset field, names no member; only 101
        /// and 901 are defined.
        /// </summary>
        [Description("归档")]
        Option901Archived = 901,

    }
    /// <summary>
    /// E0102010100000|数据计算任务状態
    /// </summary>
    public enum EtlDataTableTaskStatusOptions
    {
        /// <summary>
        /// Task codes follow the same hundred-based pattern: 101 and 102 fall in the 100 range, and
        /// 201 is the only 200-range member.
        /// </summary>
        [Description("进行中")]
        Option101Runing = 101,
        [Description("撤销完成")]
        Option102RevocationComplete = 102,
        [Description("完成")]
        Option201Complete = 201,
    }

}
