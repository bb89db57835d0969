/*
 * Joins one data table to one table category by their ids, with an order value and navigation
 * properties to both records.
 */
using System.ComponentModel.DataAnnotations;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class EtlDataTableCategory: EtlBaseEntity
    {
        public uint Id { get; set; }
        public uint DataTableId { get; set; }
        public uint TableCategoryId { get; set; }
        /// <summary>
        /// Signed, unlike the unsigned ids; nothing here limits its range.
        /// </summary>
        public int Order { get; set; }
        public virtual EtlDataTable DataTable { get; set; }
        public virtual EtlTableCategory TableCategory { get; set; }

        public EtlDataTableCategory()
        {
        }
    }
}
