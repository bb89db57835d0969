/*
 * Defines a parameter type and its content: the encode it concerns, an option value and a list of
 * alternatives, each with display text, usage text and a list of condition strings. Parameters of
 * this type point back through EncodeParamTypeId.
 */
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlEncodeParamType : EtlBaseEntity
    {
        public UInt32 EncodeParamTypeId { get; set; }
        public String TypeName { get; set; }
        public EtlEncodeParamTypeContent Content { get; set; }


        public virtual ICollection<EtlEncodeParam> EncodeParams { get; set; }
    }

    public class EtlEncodeParamTypeContent
    {
        public string Encode { get; set; }
        public EtlEncodeParamTypeOption ParamTypeOption { get; set; }

        public List<EtlEncodeParamTypeContentItem> Alternative { get; set; }

    }

    public class EtlEncodeParamTypeContentItem
    {
        public string Display { get; set; }
        public string Usage { get; set; }
        public List<string> Condition { get; set; }
    }
}
