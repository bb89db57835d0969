using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    /// <summary>
    /// 当前系统连接的数据库设置
    /// </summary>
    public class EtlJoinDb
    {
        /// <summary>
        /// 当前系统连接的数据库Id
        /// </summary>
        public uint Id { get; set; }

        /// <summary>
        /// 连接数据库名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 连接数据库备注
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// 数据提供者Id
        /// </summary>
        public uint? DataProviderId { get; set; }

        /// <summary>
        /// 所属数据提供者
        /// </summary>
        public EtlDataProvider DataProvider { get; set; }

        /// <summary>
        /// 数据字典
        /// </summary>
        public virtual ICollection<EtlDictionaryBasic> DictionaryBasic { get; set; }
        /// <summary>
        /// 数据库中的表结构
        /// </summary>
        public virtual ICollection<EtlJoinTable> JoinTable { get; set; }
        /// <summary>
        /// 监听MongoDB数据库的Collection
        /// </summary>
        public virtual ICollection<EtlMongoCollection> MongoCollection { get; set; }
    }
}
