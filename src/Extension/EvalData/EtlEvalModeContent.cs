/*
 * Pairs a formula string with a list of parameters, each holding its own evaluation settings.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Extension.EvalData
{
    public class EtlEvalModeContent
    {
        public string Formula { get; set; }

        public List<EtlEvalModeParameter> Params { get; set; }
    }
}
