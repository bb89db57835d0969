/*
 * Describes one MongoDB collection: its name, unique key list, stored, unchecked and undeployed
 * counts, and a type. It links to its database and to data APIs, a data table and Cninfo API
 * nodes.
 */
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlMongoCollection : EtlBaseEntity
    {
        public uint Id { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// 集合名
        /// </summary>
        public string CollectionName { get; set; }

        /// <summary>
        /// 唯一键列表
        /// </summary>
        public List<string> UniqueKey { get; set; }

        /// <summary>
        /// 集合中的数据量(存量)
        /// </summary>
        public int DataCount { get; set; }

        /// <summary>
        /// 未校验数据量(存量)
        /// </summary>
        public int NotCheckedAmount { get; set; }

        /// <summary>
        /// 未部署数据量(存量)
        /// </summary>
        public int NotDeployedAmount { get; set; }

        /// <summary>
        /// Nullable, unlike Id, so a collection record can have no database id.
        /// </summary>
        public uint? DbId { get; set; }

        public EtlMongoCollectionType Type { get; set; }

        /// <summary>
        /// Navigations are virtual so EF Core lazy-loading proxies can override them when enabled.
        /// </summary>
        public virtual EtlMongoDB MongoDB { get; set; }
        public virtual ICollection<EtlDataApi> DataApi { get; set; }
        public virtual EtlDataTable DataTable { get; set; }
        public virtual ICollection<EtlCninfoApi> CninfoApiTree { get; set; }
    }
}
