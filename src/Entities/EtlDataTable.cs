/*
 * Describes one data table and ties it to most other parts of the model: the database, provider
 * and MongoDB collection it lives in, an optional join query, a table it comments on, a data flow
 * target, its fields, categories, tasks, relationships and calculated tables. Every foreign key is
 * nullable, so a table may stand alone; status, source type, series and calculation type are
 * enums, the last two optional.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;

#nullable disable

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlDataTable : EtlBaseEntity
    {
        public uint Id { get; set; }
        public string TableName { get; set; }
        public string Comment { get; set; }
        public uint? MongoCollectionId { get; set; }
        public int DataCount { get; set; }  //数据量
        public uint? DataBaseId { get; set; }  //数据库

        public uint? DataProviderId { get; set; }  //数据源

        /// <summary>
        /// Self reference: EvalOriginTableId with EvalOriginTable points to another EtlDataTable,
        /// and EvalDataTable below is a collection of the same type.
        /// </summary>
        public uint? EvalOriginTableId { get; set; } //评论目标表

        /// <summary>
        /// Only the target id is stored, with no matching reference property;
        /// TransitionDataCondition holds the condition as JSON text.
        /// </summary>
        public uint? TransitionDataTableId { get; set; } //数据流向目标表

        public uint? DataTableJoinQueryId { get; set; } //查询组合

        public string TransitionDataCondition { get; set; } //数据流向Json

        public string Desc { get; set; } //描述

        public string OriginDocUrl { get; set; } //本地文件存储地址
        public string FilterTargetKey { get; set; } //筛选关联键

        public EtlDataTableStatusOptions CurrentStatus { get; set; }//状态

        public EtlDataTableType Type { get; set; } //字段来源

        public EtlDataTableDataSeriesOptions? Series { get; set; }

        public EtlDataTableCalculateTypeOptions? CalculateType { get; set; }

        public virtual EtlDataTableJoinQuery DataTableJoinQuery { get; set; }
        //数据提供者
        public virtual EtlDataProvider DataProvider { get; set; }
        //数据库
        public virtual EtlDataBase DataBase { get; set; }
        //mongodb集合
        public virtual EtlMongoCollection MongoCollection { get; set; }
        //评论的数据表
        public virtual EtlDataTable EvalOriginTable { get; set; }

        /// <summary>
        /// A single reference, while BaseCalculateTables below is a collection; EtlCalculateTable
        /// links to data tables twice, through TableId and OriginTableId.
        /// </summary>
        public virtual EtlCalculateTable CalculateTable { get; set; }

        //表字段
        public virtual ICollection<EtlDataTableField> DataTableFields { get; set; }
        public virtual ICollection<EtlTransitionDataLog> TransitionDataLog { get; set; }

        public virtual ICollection<EtlTableCategoryDataTable> DataTableCategory { get; set; }

        public virtual ICollection<EtlDataTableTaskTag> DataTableTaskTag { get; set; }

        public virtual ICollection<EtlEventModelData> EventModelData { get; set; } //事件库数据表用词典评论

        public virtual ICollection<EtlDataTable> EvalDataTable { get; set; }     //（词典）评论数据表

        /// <summary>
        /// Two collections of EtlTableRelationship, one for each side a table can take in a
        /// relationship.
        /// </summary>
        public virtual ICollection<EtlTableRelationship> RelationshipRightTable { get; set; }     //表结构关系

        public virtual ICollection<EtlTableRelationship> RelationshipLeftTable { get; set; }     //表结构关系

        public virtual ICollection<EtlDataTableTask> DataTableTask { get; set; }

        public virtual ICollection<EtlTaskTransitionTable> TaskTransitionTable { get; set; }     //任务数据流向表

        public virtual ICollection<EtlCalculateTable> BaseCalculateTables { get; set; }

        public virtual ICollection<EtlDataTableFieldCategory> TableFieldCategories { get; set; }

        /// <summary>
        /// 数据表字段筛选关系
        /// </summary>
        public virtual ICollection<EtlDataTableFieldScreen> DataTableFieldScreens { get; set; }

    }
}
