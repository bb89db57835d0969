/*
 * A data type for encodes, keyed by a string code, with a color and typed arguments; encodes of
 * this type are listed in Encode.
 */
using System;
using System.Collections.Generic;
using PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Encode;


namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlEncodeDataType : EtlBaseEntity
    {
        public String Code { get; set; }// 获取或设置 编码
        public String Name { get; set; }// 获取或设置 编码名称
        public string Color { get; set; }
        public EtlEncodeDataTypeContent Args { get; set; }

        public virtual ICollection<EtlEncode> Encode { get; set; }
    }
}
