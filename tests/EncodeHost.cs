/*
 * Builds the data that the encode query tests run against. After the base host creates the
 * metadata schema, the constructor creates and fills the data database with raw SQL. It then
 * stores providers, join fields, codes and one relationship through EtlContext. Providers are
 * saved first, AddCodes saves the codes through a second context, and the relationship is added
 * only after a save has given tables and fields their Ids. Dispose drops the data database before
 * the base drops the metadata one.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using PRIRONOR.PACKAGE.ETLEFENTITY.CommonQuery.Model;
using PRIRONOR.PACKAGE.ETLEFENTITY.Entities;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Tests
{
    /// <summary>
    /// A data database with two tables (report: nine rows of three stocks; extra: four rows keyed by code and report_date),
    /// and the codes, join fields and relationship that point at them. Plain codes are stored with no Algorithm.
    /// </summary>
    public class EncodeHost : EtlTestHost
    {
        /// <summary>
        /// The metadata name plus "_data", for example etl_test_encode_data for the default host.
        /// </summary>
        public string DataDb { get; }

        public EncodeHost() : this("etl_test_encode") { }

        /// <summary>
        /// Protected, so a derived host can pass another metadata name and get a matching data
        /// database.
        /// </summary>
        protected EncodeHost(string metaDb) : base(metaDb)
        {
            DataDb = metaDb + "_data";
            // The whole script runs as one command through Sql, which connects without a default
            // database, so every table name carries the data database as qualifier.
            Sql($@"DROP DATABASE IF EXISTS `{DataDb}`; CREATE DATABASE `{DataDb}` CHARACTER SET utf8mb4;
CREATE TABLE `{DataDb}`.`report` (`ID` INT AUTO_INCREMENT PRIMARY KEY, `stock_code` VARCHAR(16), `stock_name` VARCHAR(32),
  `report_date` DATE, `merge_type` VARCHAR(16), `revenue` DECIMAL(18,2), `profit` DOUBLE NULL, `remark` VARCHAR(32) NULL);
INSERT INTO `{DataDb}`.`report` (`stock_code`,`stock_name`,`report_date`,`merge_type`,`revenue`,`profit`,`remark`) VALUES
 ('000001','平安银行','2023-12-31','合并报表',100.00,10,'alpha'),
 ('000001','平安银行','2023-12-31','母公司报表',80.00,8,'beta'),
 ('000001','平安银行','2024-12-31','合并报表',120.00,12,'alpha two'),
 ('000001','平安银行','2024-12-31','母公司报表',90.00,-9,NULL),
 ('600000','浦发银行','2023-12-31','合并报表',200.00,20,'gamma'),
 ('600000','浦发银行','2023-12-31','母公司报表',150.00,15,'delta'),
 ('600000','浦发银行','2024-12-31','合并报表',210.00,21,'epsilon'),
 ('600000','浦发银行','2024-12-31','母公司报表',160.00,-16,'zeta'),
 ('000002','万科A','2024-12-31','合并报表',50.00,NULL,'orphan');
CREATE TABLE `{DataDb}`.`extra` (`ID` INT AUTO_INCREMENT PRIMARY KEY, `code` VARCHAR(16), `report_date` DATE, `employees` INT, `city` VARCHAR(16));
INSERT INTO `{DataDb}`.`extra` (`code`,`report_date`,`employees`,`city`) VALUES
 ('000001','2023-12-31',3000,'深圳'), ('000001','2024-12-31',3100,'深圳'), ('600000','2024-12-31',5000,'上海'), ('688001','2024-12-31',700,'苏州');");

            using var context = NewContext();
            // Three providers: 1 owns report, 2 owns extra and 3 owns no table, which is why S007N
            // later finds no usable field.
            context.DataProvider.AddRange(new EtlDataProvider { Id = 1 }, new EtlDataProvider { Id = 2 }, new EtlDataProvider { Id = 3 });
            context.SaveChanges();
            var db = new EtlJoinDb { Name = DataDb };
            var report = new EtlJoinTable { TableName = "report", JoinDb = db, DataProviderId = 1 };
            var extra = new EtlJoinTable { TableName = "extra", JoinDb = db, DataProviderId = 2 };
            // Local helper whose level defaults to 0; only the stock_code and code fields passed
            // below get MainTableUseLevel 1 or 2.
            EtlJoinField Field(EtlJoinTable table, string name, string code, sbyte level = 0) =>
                new EtlJoinField { JoinTable = table, FieldName = name, Encode = code, MainTableUseLevel = level };
            var reportCode = Field(report, "stock_code", "F90001V", 1);
            var reportDate = Field(report, "report_date", "F91996D");
            var extraCode = Field(extra, "code", "F90001V");
            var extraDate = Field(extra, "report_date", "F91996D");
            // Some codes sit on several tables. F90001V and F91996D are on both tables as join
            // keys, S006V is on report at level 1 and on extra at level 2, and S007N points at
            // report although its code belongs to provider 3.
            context.JoinField.AddRange(reportCode, reportDate, extraCode, extraDate,
                Field(report, "stock_name", "F90002V"), Field(report, "merge_type", "F91997V"),
                Field(report, "revenue", "S001N"), Field(report, "profit", "S002N"), Field(report, "remark", "S003V"),
                Field(extra, "employees", "S004N"), Field(extra, "city", "S005V"),
                Field(report, "stock_code", "S006V", 1), Field(extra, "code", "S006V", 2), Field(report, "revenue", "S007N"));
            // AddCodes writes and saves the codes through its own context before this context
            // saves the fields.
            AddCodes("F90001V:1", "F90002V", "F91996D", "F91997V", "S001N", "S002N", "S003V", "S004N:2", "S005V:2", "S006V", "S007N:3");
            context.SaveChanges();
            // Report and extra are joined on two pairs, code with code and date with date. Six
            // report rows find a match, and the extra row for 688001 finds none.
            context.TableRelationship.Add(new EtlTableRelationship
            {
                LeftTableId = report.Id,
                RightTableId = extra.Id,
                TableRefJoinField = new List<EtlTableRelationshipJoinField>
                {
                    new EtlTableRelationshipJoinField { LeftFieldId = reportCode.Id, RightFieldId = extraCode.Id },
                    new EtlTableRelationshipJoinField { LeftFieldId = reportDate.Id, RightFieldId = extraDate.Id },
                }
            });
            context.SaveChanges();
        }

        /// <summary>"CODE" is an Option0None code; "CODE:n" an Option1Default code of data provider n. All are State Query (401).</summary>
        public void AddCodes(params string[] codes)
        {
            // Each call opens, saves and disposes its own context, independent of whatever context
            // the caller holds.
            using var context = NewContext();
            foreach (var item in codes)
            {
                // "S004N:2" splits into code S004N and provider 2. "S003V" gives one part, so it
                // gets Option0None and no provider.
                var parts = item.Split(':');
                context.Encode.Add(new EtlEncode
                {
                    Code = parts[0],
                    Name = parts[0],
                    CurrentStatus = 401,
                    MainTablePriority = parts.Length > 1 ? MainTablePriorityOption.Option1Default : MainTablePriorityOption.Option0None,
                    DataProviderId = parts.Length > 1 ? uint.Parse(parts[1]) : null,
                });
            }
            context.SaveChanges();
        }

        /// <summary>
        /// Newtonsoft reads the single-quoted strings and unquoted property names used in the
        /// tests' JSON.
        /// </summary>
        public static WdEncodeQueryCondition Condition(string json) => JsonConvert.DeserializeObject<WdEncodeQueryCondition>(json);

        public override void Dispose()
        {
            // The data database is dropped here; base.Dispose then drops the metadata database.
            Sql($"DROP DATABASE IF EXISTS `{DataDb}`");
            base.Dispose();
        }
    }
}
