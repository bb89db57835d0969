using PRIRONOR.PACKAGE.ETLEFENTITY.Attribute;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model
{
    /// <summary>
    /// 分组方式
    /// </summary>
    public enum WdGroupOptions
    {
        /// <summary>
        /// 默认
        /// </summary>
        Option0Def = 0,

        /// <summary>
        /// 最大
        /// </summary>
        Option1Max = 1,

        /// <summary>
        /// 最小
        /// </summary>
        Option2Min = 2,

        /// <summary>
        /// 平均
        /// </summary>
        Option3Avg = 3,

        /// <summary>
        /// 求和
        /// </summary>
        Option4Sum = 4,

        /// <summary>
        /// 统计数量
        /// </summary>
        Option5Count = 5
    }
}
