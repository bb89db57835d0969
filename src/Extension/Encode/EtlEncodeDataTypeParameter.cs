/*
 * Describes one parameter of an encode data type: its encode and name, a list of untyped default
 * values, a required flag stored as an int, and the state and value options applied when querying
 * data.
 */
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Encode
{
    public class EtlEncodeDataTypeParameter
    {
        public string Encode { get; set; }

        public string Name { get; set; }

        public List<Object> DefaultValues { get; set; }

        /// <summary>
        /// 是否必填 0: 否, 1: 是
        /// </summary>
        public int Required { get; set; }
       
        /// <summary>
        /// 查询数据状态选项
        /// </summary>
        public WdWhereOptions StateOption { get; set; }

        /// <summary>
        /// 查询数据值选项
        /// </summary>
        public EtlParameterValueOptions ValueOption { get; set; }

    }
}
