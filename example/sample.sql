-- Sample rows for the example: one data database with a small table of stock rows, and the metadata
-- (EtlJoinDb, EtlJoinTable, EtlJoinField, EtlEncode) that lets the encode query find it.
CREATE DATABASE IF NOT EXISTS `etl_sample_data`;
DROP TABLE IF EXISTS `etl_sample_data`.`stock_report`;
CREATE TABLE `etl_sample_data`.`stock_report` (
  `ID` INT AUTO_INCREMENT PRIMARY KEY,
  `stock_code` VARCHAR(16) NOT NULL,
  `stock_name` VARCHAR(64) NOT NULL,
  `report_date` DATE NOT NULL,
  `revenue` DECIMAL(18,2) NULL
);
INSERT INTO `etl_sample_data`.`stock_report` (`stock_code`, `stock_name`, `report_date`, `revenue`) VALUES
  ('000001', 'Ping An Bank', '2023-12-31', 1646.99),
  ('000001', 'Ping An Bank', '2024-12-31', 1466.95),
  ('600000', 'SPD Bank', '2023-12-31', 1734.34),
  ('600000', 'SPD Bank', '2024-12-31', 1707.48);

INSERT INTO `JoinDb` (`Name`, `Comment`) VALUES ('etl_sample_data', 'sample data');
INSERT INTO `JoinTable` (`TableName`, `Comment`, `DataCount`, `JoinDbId`, `NormalDataTables`, `Type`, `IsDelete`, `Active`)
  SELECT 'stock_report', 'stock rows', 4, `Id`, '[]', 0, 0, 1 FROM `JoinDb` WHERE `Name` = 'etl_sample_data';
INSERT INTO `Encode` (`Code`, `Name`, `Ignore`, `MainTablePriority`, `IsCustom`, `Version`, `Checked`, `CurrentStatus`, `IsDelete`, `Active`) VALUES
  ('F90001V', 'stock code', 0, 0, 0, 1, 0, 401, 0, 1),
  ('F90002V', 'stock name', 0, 0, 0, 1, 0, 401, 0, 1),
  ('F91996D', 'report date', 0, 0, 0, 1, 0, 401, 0, 1),
  ('S00001N', 'revenue', 0, 0, 0, 1, 0, 401, 0, 1);
INSERT INTO `JoinField` (`FieldName`, `Encode`, `JoinTableId`, `IsUniqueKey`, `Fixed`, `MayCalculate`, `IsSorting`, `Order`, `MainTableUseLevel`, `InputType`, `IsDelete`, `Active`)
  SELECT f.`FieldName`, f.`Encode`, t.`Id`, 0, 0, 0, 0, f.`Order`, 1, 0, 0, 1
  FROM (SELECT 'stock_code' AS `FieldName`, 'F90001V' AS `Encode`, 1 AS `Order`
        UNION ALL SELECT 'stock_name', 'F90002V', 2
        UNION ALL SELECT 'report_date', 'F91996D', 3
        UNION ALL SELECT 'revenue', 'S00001N', 4) f
  JOIN `JoinTable` t ON t.`TableName` = 'stock_report';
