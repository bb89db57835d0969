namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model
{
    /// <summary>
    /// 表合并方式枚举
    /// </summary>
    public enum JoinTableWay
    {
        /// <summary>
        /// 内连接(默认)
        /// </summary>
        Inner = 0,
        /// <summary>
        /// 左连接
        /// </summary>
        Left = 1,
        /// <summary>
        /// 右连接
        /// </summary>
        Right = 2
    }
}
