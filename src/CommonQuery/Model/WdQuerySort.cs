namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model
{
    /// <summary>
    /// Sort entry keyed by an encoded field name rather than a column name.
    /// </summary>
    public class WdQuerySort
    {
        /// <summary>
        /// 编码
        /// </summary>
        public string Encode { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        public WdSortOptions State { get; set; }
    }
}
