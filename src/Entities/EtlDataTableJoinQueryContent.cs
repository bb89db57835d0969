/*
 * Shapes the content of a join query: a list of fields to display, each with id, name, type,
 * comment and order, and a list of join items taken from the common query model.
 */
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlDataTableJoinQueryContent
    {
        public List<EtlDataTableJoinQueryContentField> DisplayFields { get; set; }

        public List<WdTableQueryJoinItem> Joins { get; set; }
    }

    public class EtlDataTableJoinQueryContentField
    {
        public UInt32 Id { get; set; }

        //获取或设置 字段名称
        public String FieldName { get; set; }

        public String FieldType { get; set; }

        //获取或设置 字段定义/解释
        public String Comment { get; set; }

        public Int32 Order { get; set; }
    }
}
