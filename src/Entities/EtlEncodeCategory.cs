/*
 * A category of encodes arranged as a tree: ParentCode holds a code of the same type as Code,
 * while Parent and Children carry the links and Order holds position. A category can also be tied
 * to a data table, a data series and a slave encode named by the string SlaveCode, and it lists
 * its member encodes through EtlEncodeCategoryEncode link rows.
 */
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlEncodeCategory : EtlBaseEntity
    {
        public UInt32 Code { get; set; }

        public String Name { get; set; }

        public String Mark { get; set; }

        public UInt32? ParentCode { get; set; }

        public String ChildPrefix { get; set; }

        public SByte IsDataTable { get; set; }

        public UInt32? DataTableId { get; set; }

        public SByte IsCustom { get; set; }

        public EncodeCategoryTypeOption Type { get; set; }

        public string SlaveCode { get; set; }

        public int Order { get; set; }

        /// <summary>
        /// I.分类的数据系列
        /// </summary>
        public UInt32? EncodeSeriesId { get; set; }

        public virtual EtlEncodeSeries EncodeSeries { get; set; }

        public virtual EtlEncode SlaveEnCode { get; set; }

        public virtual EtlEncodeCategory Parent { get; set; }

        public virtual ICollection<EtlEncodeCategory> Children { get; set; }

        public virtual ICollection<EtlEncodeCategoryEncode> EncodeCategoryEncode { get; set; }
    }
}
