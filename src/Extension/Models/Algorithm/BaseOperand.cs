/*
 * Base for algorithm operands; OperandType records the operand kind, which the typed subclasses
 * set in their implicit conversions.
 */
using PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Models.WdIndexEnums;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Models.Algorithm
{
    public class BaseOperand
    {
        public AlgorithmOperandType OperandType { get; set; }
    }
}
