using PRIRONOR.PACKAGE.ETLEFENTITY.Attribute;
using System.ComponentModel;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    /// <summary>
    /// 连接数据表分类辨识选项
    /// </summary>
    public enum EtlJoinTableDataCategoryTypeOptions
    {
        /// <summary>
        /// 沪深
        /// </summary>
        [ColorAttribute("primary")]
        [DescriptionAttribute("沪深")]
        Option0HS,

        /// <summary>
        /// 港股
        /// </summary>
        [ColorAttribute("primary")]
        [DescriptionAttribute("港股")]
        Option1HK,

        /// <summary>
        /// 基金
        /// </summary>
        [ColorAttribute("danger")]
        [DescriptionAttribute("基金")]
        Option2Fund,
    }
}
