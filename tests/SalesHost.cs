/*
 * Builds a data database with two small tables and registers them as join metadata, which the
 * table-query tests reference by generated id. The five sales rows and three target rows are
 * chosen so that a region-and-product join matches two pairs (north/apple and south/pear). North
 * and south also appear in both tables, east only in sales and west only in target. Field ids
 * become known only after SaveChanges, so FieldIds, SalesId and TargetId are filled after saving.
 * Dispose drops the data database and then lets the base class clean up.
 */
using System.Collections.Generic;
using System.Linq;
using PRIRONOR.PACKAGE.ETLEFENTITY.Entities;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Tests
{
    /// <summary>
    /// A data database with a sales table (five rows) and a target table keyed by region and product,
    /// each registered as an EtlJoinTable whose join fields name every column (the ID fields as "sales.ID" and "target.ID").
    /// </summary>
    public class SalesHost : EtlTestHost
    {
        public const string DataDb = "Etl_Test_Sales_Data";
        /// <summary>
        /// Keyed by column name, except that each table's ID column is keyed as table name plus
        /// ".ID" because both tables have one.
        /// </summary>
        public Dictionary<string, uint> FieldIds { get; } = new Dictionary<string, uint>();
        public uint SalesId { get; }
        public uint TargetId { get; }

        public SalesHost() : base("etl_test_sales")
        {
            Sql($@"DROP DATABASE IF EXISTS `{DataDb}`; CREATE DATABASE `{DataDb}`;
CREATE TABLE `{DataDb}`.`sales` (`ID` INT AUTO_INCREMENT PRIMARY KEY, `region` VARCHAR(16), `product` VARCHAR(16), `sold_on` DATE,
  `amount` DECIMAL(18,2), `qty` INT, `note` VARCHAR(32) NULL);
INSERT INTO `{DataDb}`.`sales` (`region`,`product`,`sold_on`,`amount`,`qty`,`note`) VALUES
 ('north','apple','2024-01-15',100.50,10,'first'), ('north','pear','2024-02-20',200.00,20,NULL),
 ('south','apple','2024-02-25',150.00,15,'rush order'), ('south','pear','2025-03-10',50.00,5,'late'),
 ('east','apple','2025-03-12',80.00,8,NULL);
CREATE TABLE `{DataDb}`.`target` (`ID` INT AUTO_INCREMENT PRIMARY KEY, `region_code` VARCHAR(16), `product_code` VARCHAR(16), `target_qty` INT);
INSERT INTO `{DataDb}`.`target` (`region_code`,`product_code`,`target_qty`) VALUES ('north','apple',12), ('south','pear',4), ('west','apple',30);");

            using var context = NewContext();
            // Both join tables share one EtlJoinDb, and adding the fields is enough to save the
            // tables and the database through their navigation properties.
            var db = new EtlJoinDb { Name = DataDb };
            var sales = new EtlJoinTable { TableName = "sales", JoinDb = db };
            var target = new EtlJoinTable { TableName = "target", JoinDb = db };
            var fields = new[] { "ID", "region", "product", "sold_on", "amount", "qty", "note" }.Select(n => new EtlJoinField { JoinTable = sales, FieldName = n })
                .Concat(new[] { "ID", "region_code", "product_code", "target_qty" }.Select(n => new EtlJoinField { JoinTable = target, FieldName = n })).ToList();
            context.JoinField.AddRange(fields);
            context.SaveChanges();
            // Every other column name appears in only one of the tables, so these keys never
            // collide.
            fields.ForEach(f => FieldIds[f.FieldName == "ID" ? f.JoinTable.TableName + ".ID" : f.FieldName] = f.Id);
            SalesId = sales.Id;
            TargetId = target.Id;
        }

        public override void Dispose()
        {
            Sql($"DROP DATABASE IF EXISTS `{DataDb}`");
            base.Dispose();
        }
    }
}
