/*
 * A named warehouse with a mark; table categories point at it through their DWId and are gathered
 * in TableCategories.
 */
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlDataWarehouse : EtlBaseEntity
    {
        public UInt32 Id { get; set; }
        public String Name { get; set; }// 获取或设置 数据库名称
        public String Mark { get; set; }// 获取或设置 说明     

        public virtual ICollection<EtlTableCategory> TableCategories { get; set; }
    }
}
