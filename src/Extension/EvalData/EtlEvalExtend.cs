using PRIRONOR.PACKAGE.ETLEFENTITY.Entities;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Extension.EvalData
{
    /// <summary>
    /// 参数选项枚举
    /// </summary>
    public enum EtlWhereOptions
    {
        /// <summary>
        /// These values must stay equal to the first seven WdWhereOptions members if conditions are
        /// ever cast between the two enums.
        /// </summary>
        WhereOption1Eq = 1,
        WhereOption2Ct = 2,
        WhereOption3Gt = 3,
        WhereOption4Ge = 4,
        WhereOption5Lt = 5,
        WhereOption6Le = 6,
        WhereOption7Isd = 7,
    }
    /// <summary>
    /// 查询偏移选项
    /// </summary>
    public enum EtlEvalOptions
    {
        /// <summary>
        /// 0 applies no offset and is what an unset option holds.
        /// </summary>
        EvalOption0None = 0,
        /// <summary>
        /// 加一年
        /// </summary>
        EvalOption1AddYear = 1,
        /// <summary>
        /// 加一季度（季度年底拆解）
        /// </summary>
        EvalOption2AddQuarter = 2,
        /// <summary>
        /// 今年数据
        /// </summary>
        EvalOption3Year = 3,
        /// <summary>
        /// 单季度数据
        /// </summary>
        EvalOption3Quarterr = 4,
    }
    /// <summary>
    /// 0 is the plain pattern; the recursive pattern works through the table column by column.
    /// </summary>
    public enum EtlEvalPatterns
    {
        /// <summary>
        /// 模式一，没有复杂运算的列
        /// </summary>
        EvalPattern0Default = 0,

        /// <summary>
        /// 递归模式，按列执行
        /// </summary> 
        EvalPattern1Recursion = 1,
    }
   
}
