namespace PRIRONOR.PACKAGE.ETLEFENTITY.Models.Event
{
    /// <summary>
    /// One field of an event model as key, encode and value, plus 0/1 flags.
    /// </summary>
    public class EtlEventModelDataModel
    {
        public string Key { get; set; }

        public string Encode { get; set; }

        /// <summary>
        /// Kept as object, so the value's type is fixed only when it is read.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// 是否是目标元数据, 0:否, 1:是
        /// </summary>
        public sbyte IsTarget { get; set; }

        /// <summary>
        ///  是否发布: 0: 否, 1: 是
        /// </summary>
        public sbyte IsPublished { get; set; }

        /// <summary>
        /// 是否是唯一键: 0: 否, 1: 是(一个模型只可以有一个唯一键)
        /// </summary>
        public sbyte IsUniquekey { get; set; }
    }
}
