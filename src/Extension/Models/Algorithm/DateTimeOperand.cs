/*
 * Wraps a nullable DateTime as an operand; converting a DateTime? creates an instance with
 * OperandType set to DateTime.
 */
using PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Models.WdIndexEnums;
using System;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Extension.Models.Algorithm
{
    public class DateTimeOperand : BaseOperand
    {
        private DateTime? _value;

        public DateTime? Value { get => _value; set => _value = value; }

        public static implicit operator DateTimeOperand(DateTime? value) => new DateTimeOperand { _value = value, OperandType = AlgorithmOperandType.DateTime };
        /// <summary>
        /// Returns Value, which may be null; throws NullReferenceException if the operand itself is
        /// null.
        /// </summary>
        public static implicit operator DateTime?(DateTimeOperand dateTimeOperand) => dateTimeOperand.Value;
    }
}
