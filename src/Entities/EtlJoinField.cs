using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    /// <summary>
    /// 表结构字段
    /// </summary>
    public class EtlJoinField: EtlBaseEntity
    {
        /// <summary>
        /// 表结构字段Id
        /// </summary>
        public uint Id { get; set; }

        /// <summary>
        /// 监听的Mongo文档字段名称
        /// </summary>
        public string CollectionFieldName { get; set; }

        /// <summary>
        /// 字段名称
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// 字段类型
        /// </summary>
        public string FieldType { get; set; }

        /// <summary>
        /// 字段备注
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// 是否属于数据唯一键
        /// 非0  属于数据唯一键的一部分
        /// 0    不属于数据唯一键的一部分
        /// </summary>
        public sbyte IsUniqueKey { get; set; }

        /// <summary>
        /// 数据传输是否复制,该值不为0时按照DataConvertOption选项进行复制操作
        /// 非0  后面的所有字段都是固定的, 需要用于数据比对, 一张表只有一个固定字段，用于标记是否为已删除数据
        /// 0    不是固定字段
        /// </summary>
        public sbyte Fixed { get; set; }

        /// <summary>
        /// 是否可以参与计算
        /// 非0  可以参数计算
        /// 0    不可参与计算
        /// </summary>
        public sbyte MayCalculate { get; set; }

        /// <summary>
        /// 是否排序字段
        /// 非0  需要进行排序
        /// 0    不需要排序
        /// </summary>
        public sbyte IsSorting { get; set; }

        /// <summary>
        /// 排序规则(为空不限制)
        /// </summary>
        public List<Object> SortingValues { get; set; }

        /// <summary>
        /// 字段描述
        /// </summary>
        public string Desc { get; set; }

        /// <summary>
        /// 数据表Id
        /// </summary>
        public uint? JoinTableId { get; set; }

        /// <summary>
        /// 计量单位Id
        /// </summary>
        public uint? UnitId { get; set; }

        /// <summary>
        /// 复制源字段Id
        /// </summary>
        public uint? CopyFieldId { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// 该字段是主表使用的层级
        /// </summary>
        public sbyte MainTableUseLevel { get; set; }

        /// <summary>
        /// 当拉取数据计算时没有数据或者数据为空则为字段设置默认值
        /// </summary>
        public string DefaultValue { get; set; }

        /// <summary>
        /// 字段编辑类型
        /// </summary>
        public sbyte InputType { get; set; }

        /// <summary>
        /// 编码Id
        /// </summary>
        public string Encode { get; set; }

        /// <summary>
        /// 字段公式计算配置Id
        /// </summary>
        public uint? EvalDataId { get; set; }
        /// <summary>
        /// 该字段所属于触发公式计算的字段公式计算配置
        /// </summary>
        public virtual EtlEvalData EvalData { get; set; }
        /// <summary>
        /// Measurement unit for this field, linked through UnitId; null when UnitId is null.
        /// </summary>
        public  virtual EtlUnit EtlUnit { get; set; }
        /// <summary>
        /// Encoding referenced by Encode, which is stored as a string rather than a numeric id.
        /// </summary>
        public virtual EtlEncode EtlEncode { get; set; }
        /// <summary>
        /// Source field this field copies from, linked through CopyFieldId; it points back into
        /// this same entity type, so a field can chain to another field.
        /// </summary>
        public virtual EtlJoinField CopyField { get; set; }
        /// <summary>
        /// Normal-data transition records tied to this field; BaseWithNormalData is a second
        /// collection of the same type, so each side needs its own relationship mapping.
        /// </summary>
        public virtual ICollection<EtlTransitionNormalData> TransitionNormalData { get; set; }
        /// <summary>
        /// Owning table, linked through the nullable JoinTableId, so a field can exist without a
        /// table.
        /// </summary>
        public virtual EtlJoinTable JoinTable { get; set; }
        /// <summary>
        /// Inverse of CopyField: fields that copy from this one; excluded from JSON so serializing
        /// a copy chain does not loop back.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<EtlJoinField>  UseCopyJoinField { get; set; }
        /// <summary>
        /// Relationship rows where this field is the left (A) side; ignored in JSON to avoid cycles
        /// through the relationship back to this field.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<EtlTableRelationshipJoinField> TableRelationshipJoinFieldLeft { get; set; }
        /// <summary>
        /// Relationship rows where this field is the right (B) side; kept separate from the left
        /// side because both point to the same entity type.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<EtlTableRelationshipJoinField> TableRelationshipJoinFieldRight { get; set; }
        /// <summary>
        /// Calculation parameters that use this field as input, distinct from EvalData, which is
        /// the calculation this field triggers.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<EtlEvalDataJoinField> EvalDataJoinField { get; set; }
        /// <summary>
        /// Event model data fields that reference this field; ignored in JSON to keep field
        /// serialization free of back-references.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<EtlEventModelDataField> EventModelDataFields { get; set; }
        /// <summary>
        /// Second set of normal-data transitions pointing at this field as their base; ignored in
        /// JSON unlike TransitionNormalData.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<EtlTransitionNormalData> BaseWithNormalData { get; set; }
    }
}
