/*
 * Wraps a double as an operand; converting a double creates an instance with OperandType set to
 * Number.
 */
using PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Models.WdIndexEnums;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Models.Algorithm
{
    public class NumberOperand : BaseOperand
    {
        private double _value;

        public double Value { get => _value; set => _value = value; }

        public static implicit operator NumberOperand(double value) => new NumberOperand { _value = value, OperandType = AlgorithmOperandType.Number };
        /// <summary>
        /// Throws NullReferenceException if the operand itself is null, since double cannot hold
        /// null.
        /// </summary>
        public static implicit operator double(NumberOperand numberOperand) => numberOperand.Value;
    }
}
