/*
 * An operand carrying an index action together with its arguments, given as a list of lists of
 * JSON objects.
 */
using PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Models.WdIndexEnums;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Models.Algorithm
{
    public class ActionOperand : BaseOperand
    {
        public IndexAction Action { get; set; }
        public List<List<JObject>> Args { get; set; }
    }
}
