using PRIRONOR.PACKAGE.ETLEFENTITY.Attribute;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model
{
    /// <summary>
    /// 条件连接方式
    /// </summary>
    public enum WdConditionOptions
    {
        /// <summary>
        /// 并且
        /// </summary>
        [System.ComponentModel.Description("并且")]
        ConditionOption1And = 1,

        /// <summary>
        /// 或者
        /// </summary>
        [System.ComponentModel.Description("或者")]
        ConditionOption2Or = 2,


        /// <summary>
        /// 或者数组并且
        /// </summary>
        [System.ComponentModel.Description("或者数组并且")]
        ConditionOption3OrArrayAnd = 3
    }
}
