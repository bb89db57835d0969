/*
 * Names one formula parameter, lists its evaluation settings, and lists other field names its
 * value may be found under.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Extension.EvalData
{
    public class EtlEvalModeParameter
    {
        public string Name { get; set; }

        public List<EtlEval> Eval { get; set; }

        public List<string> PossibleFieldNames { get; set; } // 可能的属性名
    }
}
