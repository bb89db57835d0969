/*
 * Describes one column of a data table: its name, declared type, comment and yes/no flags, plus
 * nullable ids that tie it to its table, a unit, an evaluation, a handle, a screen, a category,
 * remark data and another field it copies from. Each id sits beside a virtual navigation property
 * that carries the linked object. Collections list the rows on the other side of each link, such
 * as relationship fields where this column is the left or the right side.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlDataTableField : EtlBaseEntity
    {
        public UInt32 Id { get; set; }
        public string CollectionFieldName { get; set; }
        public string FieldName { get; set; }
        public string FieldType { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// The sbyte flags here start at 0 when not set; IsTarget and IsTime have no initializer
        /// but also start at 0 as the type default.
        /// </summary>
        public sbyte IsUniqueKey { get; set; } = 0;
        public sbyte MayCalculate { get; set; } = 0;
        public sbyte IsSorting { get; set; } = 0;
        /// <summary>
        /// SortingValues stays null unless assigned, since nothing in this type creates the list.
        /// </summary>
        public List<string> SortingValues { get; set; }
        public string Desc { get; set; }
        /// <summary>
        /// A null id leaves the field without a table; DataTable is the matching navigation.
        /// </summary>
        public UInt32? DataTableId { get; set; }
        public UInt32? UnitId { get; set; }
        /// <summary>
        /// Points at another field of this same type, held in CopyField; UseCopyDataTableField is a
        /// collection of the same type, so one field links to one source and can be listed against
        /// many others.
        /// </summary>
        public UInt32? CopyFieldId { get; set; }
        public int Order { get; set; } = 0;
        public sbyte MainTableUseLevel { get; set; } = 0;
        public sbyte IsAddScreen { get; set; } = 0;
        public sbyte IsAddHeader { get; set; } = 0;
        public string DefaultValue { get; set; }
        public string Encode { get; set; }

        public UInt32? EvalDataId { get; set; }

        public UInt32? HandleId { get; set; }

        public UInt32? DataTableFieldScreenId { get; set; }

        public UInt32? FieldCategoryId { get; set; }

        public UInt32? DataTableFieldRemarkDataId { get; set; }

        public sbyte IsTarget { get; set; }
        public sbyte IsTime { get; set; }

        public virtual EtlDataTableFieldRemarkData DataTableFieldRemarkData { get; set; }
        public virtual EtlEvalData EvalData { get; set; }
        public virtual EtlUnit EtlUnit { get; set; }
        public virtual EtlEncode EtlEncode { get; set; }
        public virtual EtlDataTableField CopyField { get; set; }

        public virtual EtlTransitionHandle TransitionHandle { get; set; }

        public virtual EtlDataTableFieldScreen DataTableFieldScreen { get; set; }

        public virtual EtlDataTableFieldCategory DataTableFieldCategory { get; set; }

        public virtual EtlTransitionNormalData TransitionNormalData { get; set; }

        public virtual EtlDataTable DataTable { get; set; }
        public virtual EtlCalculateTableField CalculateTableField { get; set; }
        public virtual ICollection<EtlDataTableField> UseCopyDataTableField { get; set; }
        /// <summary>
        /// A field can sit on either side of a table relationship, so two separate collections
        /// match the LeftField and RightField links of EtlTableRelationshipField.
        /// </summary>
        public virtual ICollection<EtlTableRelationshipField> TableRelationshipLeftFields { get; set; }
        public virtual ICollection<EtlTableRelationshipField> TableRelationshipRightFields { get; set; }
        public virtual ICollection<EtlEvalDataTableField> EvalDataTableField { get; set; }
        public virtual ICollection<EtlEventModelDataField> EventModelDataFields { get; set; }

        public virtual ICollection<EtlTransitionNormalData> BaseWithNormalData { get; set; }

        public virtual ICollection<EtlCalculateTableField> BaseCalculateTableFields { get; set; }
    }

}
