/*
 * Describes one encode entry keyed by a string Code: names, data type, format, mark, sbyte flags,
 * version, status and a list of JSON objects for its algorithms. Nullable ids link it to a unit, a
 * data provider and a parameter combination. Collections list the fields, join fields, wiki
 * entries, workflow entries and category links that refer back to it.
 */
using PRIRONOR.PACKAGE.ETLEFENTITY;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlEncode : EtlBaseEntity
    {
        public String Code { get; set; }
        public String Name { get; set; }
        public String ShortName { get; set; }
        public string ReportName { get; set; }

        public string DataType { get; set; }

        public String Format { get; set; }

        public String Mark { get; set; }

        /// <summary>
        /// 1 忽略，不计算显示
        /// </summary>
        public SByte Ignore { get; set; } = 0;

        public MainTablePriorityOption MainTablePriority { get; set; }
        public UInt32? UnitId { get; set; }
        public UInt32? DataProviderId { get; set; }

        public SByte IsCustom { get; set; }
        public Int32 Version { get; set; }
        public  SByte Checked { get; set; }

        /// <summary>
        /// Each algorithm is held as an untyped Newtonsoft JObject, so nothing in this type checks
        /// its keys or shape.
        /// </summary>
        public List<JObject> Algorithm { get; set; }//使用的算法

        public String Wiki { get; set; }

        public int CurrentStatus { get; set; }

        public UInt32? EncodeParamCombinationId { get; set; }

        public virtual EtlEncodeParamCombination EncodeParamCombination { get; set; }

        public virtual EtlUnit Unit { get; set; }

        public virtual EtlEncodeDataType EncodeDataType { get; set; }

        public virtual EtlDataProvider DataProvider { get; set; }

        public virtual ICollection<EtlDataTableField> DataTableFields { get; set; }

        public virtual ICollection<EtlJoinField> JoinField { get; set; }

        public virtual ICollection<EtlEncodeWiki> EncodeWiki { get; set; }

        public virtual ICollection<EtlEncodeWorkFlow> EncodeWorkFlow { get; set; }

       public virtual ICollection<EtlEncodeCategoryEncode> EncodeCategoryEncode { get; set; }
               
        /// <summary>
        /// Collects EtlEncodeCategory rows apart from the ordinary category links in
        /// EncodeCategoryEncode; EtlEncodeCategory keeps a matching SlaveCode string and
        /// SlaveEnCode navigation.
        /// </summary>
        public virtual ICollection<EtlEncodeCategory> SlaveEncodeCategory { get; set; }


    }
}
