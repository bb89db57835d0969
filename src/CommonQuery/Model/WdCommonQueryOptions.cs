namespace PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model
{
    /// <summary>
    /// Wind数据库连接配置选项
    /// </summary>
    public class WdCommonQueryOptions
    {
        /// <summary>
        /// RW数据库
        /// </summary>
        public WdCommonQueryConnectionModel RW { get; set; }

        /// <summary>
        /// RO数据库
        /// </summary>
        public WdCommonQueryConnectionModel RO { get; set; }
    }
    /// <summary>
    /// Wind数据库连接配置选项
    /// </summary>
    public class WdCommonQueryConnectionModel
    {
        /// <summary>
        /// 连接地址
        /// </summary>
        public string Host { get; set; }

        /// <summary>
        /// 连接端口
        /// </summary>
        public int Port { get; set; }
        /// <summary>
        /// 登录用户名
        /// </summary>
        public string UserID { get; set; }
        /// <summary>
        /// 登录密码
        /// </summary>
        public string Password { get; set; }
    }
}
