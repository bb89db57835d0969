/*
 * Holds one evaluation setting: an option, an integer Diff and a pattern.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Extension.EvalData
{
    public class EtlEval
    {
        public EtlEvalOptions Option { get; set; }

        public int Diff { get; set; }

        public EtlEvalPatterns Pattern { get; set; }


    }


}
