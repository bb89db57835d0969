/*
 * Wraps a string as an operand; converting a string creates an instance with OperandType set to
 * String.
 */
using PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Models.WdIndexEnums;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Models.Algorithm
{
    public class StringOperand : BaseOperand
    {
        private string _value;
        public string Value { get => _value; set => _value = value; }

        public static implicit operator StringOperand(string value) => new StringOperand { _value = value, OperandType = AlgorithmOperandType.String };
        /// <summary>
        /// Returns Value, which may be null; throws NullReferenceException if the operand itself is
        /// null.
        /// </summary>
        public static implicit operator string(StringOperand stringOperand) => stringOperand.Value;
    }
}
