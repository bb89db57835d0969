/*
 * Defines shared option sets for workflow kinds, connection access, data-source handling and table
 * data conversion.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    /// <summary>
    /// 工作流类型
    /// </summary>
    public enum UniversalWorkflowTypeOption
    {
        /// <summary>
        /// 证券信息
        /// </summary>
        [Description("证券信息")]
        Option1Stock = 1,
        /// <summary>
        /// 表任务
        /// </summary>
        [Description("表任务")]
        Option1TableTask = 2,
        /// <summary>
        /// 数据表状态
        /// </summary>
        [Description("数据表状态")]
        Option3TableStatus = 3,
    }

    /// <summary>
    /// 链接类型
    /// </summary>
    public enum EtlConnectionOption
    {
        /// <summary>
        /// ReadOnly is 0, so a connection option left unset reads as read-only.
        /// </summary>
        ReadOnly = 0,
        ReadWrite = 1,
    }
    /// <summary>
    /// 数据来源方式
    /// </summary>
    public enum EtlDataApiHandWayOptions
    {
        /// <summary>
        /// Option0None at 0 is the value of an unset handling way.
        /// </summary>
        Option0None = 0,
        Option1General = 1,
        Option2VipIncrement = 2,
    }
    /// <summary>
    /// 表数据转换处理类型
    /// </summary>
    public enum EtlTransitionHandleTypeOption
    {
        /// <summary>
        /// Conversion handling starts at 1; the three members are copy, replace and number-to-date.
        /// </summary>
        [Description("复制")]
        Option1Copy = 1,
        [Description("替换")]
        Option2Replace = 2,
        [Description("数字转日期")]
        Option3NumberToDate = 3,
    }
}
