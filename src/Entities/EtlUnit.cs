/*
 * A named unit with a mark; fields and encodes point at it through their nullable UnitId and are
 * listed in DataTableFields and Encode.
 */
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlUnit : EtlBaseEntity
    {
        public UInt32 Id { get; set; }//获取或设置 此值指示器主键
        public String Name { get; set; }// 获取或设置 此值指示器名称
        public String Mark { get; set; }
        public virtual ICollection<EtlDataTableField> DataTableFields { get; set; }

        public virtual ICollection<EtlEncode> Encode { get; set; }
    }
}
