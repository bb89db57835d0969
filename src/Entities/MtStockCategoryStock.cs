/*
 * Link row placing one stock in one category; the stock is referenced by string id, the category
 * by number.
 */
namespace PRIRONOR.PACKAGE.ETLEFENTITY.Entities
{
    public class MtStockCategoryStock : EtlBaseEntity
    {
        public uint Id { get; set; }
        public uint StockCategoryId { get; set; }
        public string StockId { get; set; }

        public virtual MtStockCategory StockCategory { get; set; }
        public virtual MtStock Stock { get; set; }
    }
}
