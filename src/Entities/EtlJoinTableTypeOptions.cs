/*
 * Defines the eight join-table type options, each tagged with a Description attribute holding its
 * Chinese display text and a Color attribute holding a colour keyword (primary, info, warning or
 * danger).
 */
using PRIRONOR.PACKAGE.ETLEFENTITY.Attribute;
using System.ComponentModel;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    /// <summary>
    /// Members get the implicit values 0 to 7 in declaration order, matching their Option prefixes,
    /// so inserting or reordering members shifts every later integer value. Colours repeat across
    /// options (two share info, three share danger), so a colour does not identify an option.
    /// </summary>
    public enum EtlJoinTableTypeOptions
    {
        /// <summary>
        /// 数据集转换
        /// </summary>
        [Description("数据集转换")]
        [Color("primary")]
        Option0TransitionCollection,

        /// <summary>
        /// 系统计算
        /// </summary>
        [Description("系统计算")]
        [Color("info")]
        Option1SystemCalculate,

        /// <summary>
        /// 自定义
        /// </summary>
        [Description("自定义")]
        [Color("info")]
        Option2CustomIndex,

        /// <summary>
        /// 视图
        /// </summary>
        [Description("视图")]
        [Color("warning")]
        Option3View,

        /// <summary>
        /// 增量接口
        /// </summary>
        [Description("增量接口")]
        [Color("primary")]
        Option4ApiAdd,

        /// <summary>
        /// 万得WDS
        /// </summary>
        [Description("万得WDS")]
        [Color("danger")]
        Option5WindWDS,

        /// <summary>
        /// 妙探标准数据
        /// </summary>
        [Description("妙探标准数据")]
        [Color("danger")]
        Option6NormalData,
        /// <summary>
        /// 妙探标准数据计算
        /// </summary>
        [Description("妙探标准数据计算")]
        [Color("danger")]
        Option7NormalDataCalculate

    }
}
