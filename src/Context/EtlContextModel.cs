/*
 * Defines the Entity Framework Core model of the ETL metadata context: one DbSet per entity type,
 * then OnModelCreating configures it. It sets the keys that naming conventions cannot find, the
 * foreign keys and navigation pairs of each relationship, soft-delete query filters, navigations
 * kept out of the model, and properties stored as JSON text through HasJson. As its last step it
 * hands the builder to OnModelCreatingCustom. The example program's EnsureCreated builds its
 * schema from this configuration, so a change here changes the tables it creates.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PRIRONOR.PACKAGE.ETLEFENTITY.Entities;
using Newtonsoft.Json;

namespace PRIRONOR.PACKAGE.ETLEFENTITY.Context
{
    /// <summary>
    /// 系统可读写数据库对象：实体集合与模型配置
    /// </summary>
    public partial class EtlContext
    {
        /// <summary>
        /// The example program builds the context through this constructor, from
        /// DbContextOptions&lt;EtlContext&gt; resolved from a service provider; the options go to
        /// the base class unchanged.
        /// </summary>
        public EtlContext(DbContextOptions<EtlContext> options) : base(options)
        {
        }

        /// <summary>
        /// Each set exposes one entity type for querying and saving; by EF Core convention the
        /// property name is also the default table name when no attribute or fluent call names
        /// another. The sets are virtual, so a subclass or mocking library can replace them.
        /// </summary>
        public virtual DbSet<EtlAccount> Account { get; set; }
        public virtual DbSet<EtlAccountRole> AccountRole { get; set; }
        public virtual DbSet<EtlCalculateTable> CalculateTable { get; set; }
        public virtual DbSet<EtlCalculateTableField> CalculateTableField { get; set; }
        public virtual DbSet<EtlCninfoApi> CninfoApi { get; set; }
        public virtual DbSet<EtlCninfoApiField> CninfoApiField { get; set; }
        public virtual DbSet<EtlDataApi> DataApi { get; set; }
        public virtual DbSet<EtlDataApiCategory> DataApiCategory { get; set; }
        public virtual DbSet<EtlDataApiLog> DataApiLog { get; set; }
        public virtual DbSet<EtlDataApiOrigin> DataApiOrigin { get; set; }
        public virtual DbSet<EtlDataApiParameter> DataApiParameter { get; set; }
        public virtual DbSet<EtlDataBase> DataBase { get; set; }
        public virtual DbSet<EtlDataProvider> DataProvider { get; set; }
        public virtual DbSet<EtlDataTable> DataTable { get; set; }
        public virtual DbSet<EtlDataTableCategory> DataTableCategory { get; set; }
        public virtual DbSet<EtlDataTableField> DataTableField { get; set; }
        public virtual DbSet<EtlDataTableFieldCategory> DataTableFieldCategory { get; set; }
        public virtual DbSet<EtlDataTableFieldRemarkData> DataTableFieldRemarkData { get; set; }
        public virtual DbSet<EtlDataTableFieldScreen> DataTableFieldScreen { get; set; }
        public virtual DbSet<EtlDataTableJoinQuery> DataTableJoinQuery { get; set; }
        public virtual DbSet<EtlDataTableStatus> DataTableStatus { get; set; }
        public virtual DbSet<EtlDataTableTask> DataTableTask { get; set; }
        public virtual DbSet<EtlDataTableTaskTag> DataTableTaskTag { get; set; }
        public virtual DbSet<EtlDataTableTaskTodo> DataTableTaskTodo { get; set; }
        public virtual DbSet<EtlDataWarehouse> DataWarehouse { get; set; }
        public virtual DbSet<EtlDictionaryBasic> DictionaryBasic { get; set; }
        public virtual DbSet<EtlEconomyIndex> EconomyIndex { get; set; }
        public virtual DbSet<EtlEconomyIndexCategory> EconomyIndexCategory { get; set; }
        public virtual DbSet<EtlEconomyIndexCategoryEconomyIndex> EconomyIndexCategoryEconomyIndex { get; set; }
        public virtual DbSet<EtlEconomyIndexType> EconomyIndexType { get; set; }
        public virtual DbSet<EtlEncode> Encode { get; set; }
        public virtual DbSet<EtlEncodeCategory> EncodeCategory { get; set; }
        public virtual DbSet<EtlEncodeCategoryEncode> EncodeCategoryEncode { get; set; }
        public virtual DbSet<EtlEncodeDataType> EncodeDataType { get; set; }
        public virtual DbSet<EtlEncodeParam> EncodeParam { get; set; }
        public virtual DbSet<EtlEncodeParamCombination> EncodeParamCombination { get; set; }
        public virtual DbSet<EtlEncodeParamType> EncodeParamType { get; set; }
        public virtual DbSet<EtlEncodeSeries> EncodeSeries { get; set; }
        public virtual DbSet<EtlEncodeWiki> EncodeWiki { get; set; }
        public virtual DbSet<EtlEncodeWorkFlow> EncodeWorkFlow { get; set; }
        public virtual DbSet<EtlEvalData> EvalData { get; set; }
        public virtual DbSet<EtlEvalDataJoinField> EvalDataJoinField { get; set; }
        public virtual DbSet<EtlEvalDataTableField> EvalDataTableField { get; set; }
        public virtual DbSet<EtlEvalMode> EvalMode { get; set; }
        public virtual DbSet<EtlEvalModeType> EvalModeType { get; set; }
        public virtual DbSet<EtlEvent> Event { get; set; }
        public virtual DbSet<EtlEventModel> EventModel { get; set; }
        public virtual DbSet<EtlEventModelData> EventModelData { get; set; }
        public virtual DbSet<EtlEventModelDataField> EventModelDataField { get; set; }
        public virtual DbSet<EtlFilter> Filter { get; set; }
        public virtual DbSet<EtlJoinDb> JoinDb { get; set; }
        public virtual DbSet<EtlJoinField> JoinField { get; set; }
        public virtual DbSet<EtlJoinTable> JoinTable { get; set; }
        public virtual DbSet<EtlJoinTableCategory> JoinTableCategory { get; set; }
        public virtual DbSet<EtlJoinTableTask> JoinTableTask { get; set; }
        public virtual DbSet<EtlJoinTableTaskTag> JoinTableTaskTag { get; set; }
        public virtual DbSet<EtlMongoCollection> MongoCollection { get; set; }
        public virtual DbSet<EtlMongoDB> MongoDB { get; set; }
        public virtual DbSet<EtlMongoDBHost> MongoDBHost { get; set; }
        public virtual DbSet<EtlParameter> Parameter { get; set; }
        public virtual DbSet<EtlParameterField> ParameterField { get; set; }
        public virtual DbSet<EtlParameterType> ParameterType { get; set; }
        public virtual DbSet<EtlPurviewMenu> PurviewMenu { get; set; }
        public virtual DbSet<EtlRequestHeader> RequestHeader { get; set; }
        public virtual DbSet<EtlRequestHeaderCategory> RequestHeaderCategory { get; set; }
        public virtual DbSet<EtlRole> Role { get; set; }
        public virtual DbSet<EtlRolePurviewMenu> RolePurviewMenu { get; set; }
        public virtual DbSet<EtlTableCategory> TableCategory { get; set; }
        public virtual DbSet<EtlTableCategoryDataTable> TableCategoryDataTable { get; set; }
        public virtual DbSet<EtlTableRelationship> TableRelationship { get; set; }
        public virtual DbSet<EtlTableRelationshipField> TableRelationshipField { get; set; }
        public virtual DbSet<EtlTableRelationshipJoinField> TableRelationshipJoinField { get; set; }
        public virtual DbSet<EtlTableRelationshipType> TableRelationshipType { get; set; }
        public virtual DbSet<EtlTableTaskTag> TableTaskTag { get; set; }
        public virtual DbSet<EtlTableTransition> TableTransition { get; set; }
        public virtual DbSet<EtlTableTransitionField> TableTransitionField { get; set; }
        public virtual DbSet<EtlTask> Task { get; set; }
        public virtual DbSet<EtlTaskCategory> TaskCategory { get; set; }
        public virtual DbSet<EtlTaskDataApi> TaskDataApi { get; set; }
        public virtual DbSet<EtlTaskTransitionTable> TaskTransitionTable { get; set; }
        public virtual DbSet<EtlTransitionDataLog> TransitionDataLog { get; set; }
        public virtual DbSet<EtlTransitionHandle> TransitionHandle { get; set; }
        public virtual DbSet<EtlTransitionHandleType> TransitionHandleType { get; set; }
        public virtual DbSet<EtlTransitionNormalData> TransitionNormalData { get; set; }
        public virtual DbSet<EtlUnit> Unit { get; set; }
        public virtual DbSet<EtlUniversalWorkflow> UniversalWorkflow { get; set; }
        public virtual DbSet<MtOrganization> MtOrganization { get; set; }
        public virtual DbSet<MtStock> MtStock { get; set; }
        public virtual DbSet<MtStockCategory> MtStockCategory { get; set; }
        public virtual DbSet<MtStockCategoryStock> MtStockCategoryStock { get; set; }

        /// <summary>
        /// EF runs this once per context type while building the model and caches the result, so
        /// every later instance reuses it instead of running this again.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Explicit keys for entities whose key is neither Id nor the type name plus Id: for
            // EtlAccount the convention looks for Id or EtlAccountId, so without this AccountId is
            // not found and model building fails for lack of a key.
            modelBuilder.Entity<EtlAccount>().HasKey(e => e.AccountId);
            // A composite key, which naming conventions never find, makes each account-role pair
            // unique.
            modelBuilder.Entity<EtlAccountRole>().HasKey(e => new { e.AccountId, e.RoleId });
            modelBuilder.Entity<EtlCninfoApi>().HasKey(e => e.CninfoApiId);
            modelBuilder.Entity<EtlCninfoApiField>().HasKey(e => e.CninfoApiFieldId);
            modelBuilder.Entity<EtlDataTableStatus>().HasKey(e => e.DataTableStatusId);
            modelBuilder.Entity<EtlDataTableTask>().HasKey(e => e.DataTableTaskId);
            modelBuilder.Entity<EtlDataTableTaskTag>().HasKey(e => e.DataTableTaskTagId);
            modelBuilder.Entity<EtlDataTableTaskTodo>().HasKey(e => e.DataTableTaskTodoId);
            modelBuilder.Entity<EtlEconomyIndexCategory>().HasKey(e => e.EconomyIndexCategoryId);
            modelBuilder.Entity<EtlEconomyIndexType>().HasKey(e => e.EconomyIndexTypeId);
            modelBuilder.Entity<EtlEncodeParam>().HasKey(e => e.EncodeParamId);
            modelBuilder.Entity<EtlEncodeParamCombination>().HasKey(e => e.EncodeParamCombinationId);
            modelBuilder.Entity<EtlEncodeSeries>().HasKey(e => e.EncodeSeriesId);
            modelBuilder.Entity<EtlEvalModeType>().HasKey(e => e.EvalModeTypeId);
            modelBuilder.Entity<EtlEventModel>().HasKey(e => e.EventModelId);
            modelBuilder.Entity<EtlEventModelData>().HasKey(e => e.EventModelDataId);
            modelBuilder.Entity<EtlEventModelDataField>().HasKey(e => e.EventModelDataFieldId);
            modelBuilder.Entity<EtlJoinTableTask>().HasKey(e => e.JoinTableTaskId);
            modelBuilder.Entity<EtlJoinTableTaskTag>().HasKey(e => e.JoinTableTaskTagId);
            modelBuilder.Entity<EtlRole>().HasKey(e => e.RoleId);
            modelBuilder.Entity<EtlTableTaskTag>().HasKey(e => e.TableTaskTagId);
            modelBuilder.Entity<EtlUniversalWorkflow>().HasKey(e => e.WorkflowId);
            modelBuilder.Entity<MtOrganization>().HasKey(e => e.OrganizationId);
            modelBuilder.Entity<MtStock>().HasKey(e => e.StockId);

            // The calculated table takes part in two relationships: one-to-one with its own data
            // table and many-to-one with its origin table.
            modelBuilder.Entity<EtlCalculateTable>(entity =>
            {
                entity.HasKey(e => e.CalculateTableId);
                // In a one-to-one EF cannot tell which side holds the key, so
                // HasForeignKey<EtlCalculateTable> puts TableId here; EF also gives TableId a
                // unique index, so a second calculated table pointing at the same data table fails
                // on insert.
                entity.HasOne(e => e.DataTable).WithOne(e => e.CalculateTable).HasForeignKey<EtlCalculateTable>(e => e.TableId);
                // OriginTableId has no such index: many calculated tables may share one origin,
                // and that origin lists them in BaseCalculateTables.
                entity.HasOne(e => e.OriginTable).WithMany(e => e.BaseCalculateTables).HasForeignKey(e => e.OriginTableId);
            });

            modelBuilder.Entity<EtlCalculateTableField>(entity =>
            {
                entity.HasKey(e => e.CalculateTableFieldId);
                // Same split for fields: FieldId is unique per calculated field, while
                // OriginFieldId may repeat and is collected in BaseCalculateTableFields.
                entity.HasOne(e => e.TableField).WithOne(e => e.CalculateTableField).HasForeignKey<EtlCalculateTableField>(e => e.FieldId);
                entity.HasOne(e => e.OriginTableField).WithMany(e => e.BaseCalculateTableFields).HasForeignKey(e => e.OriginFieldId);
            });

            modelBuilder.Entity<EtlDataApi>().HasOne(e => e.DataOrigin).WithMany(e => e.Api).HasForeignKey(e => e.DataApiOriginId);

            // Response is stored as JSON text through HasJson, so a LINQ filter on its members
            // cannot be translated to SQL.
            modelBuilder.Entity<EtlDataApiLog>().Property(e => e.Response).HasJson();

            // 关系表的左右表保存的是EtlJoinTable的Id，EtlDataTable一侧不进入模型
            modelBuilder.Entity<EtlDataTable>().Ignore(e => e.RelationshipLeftTable).Ignore(e => e.RelationshipRightTable);

            // Each foreign key named here is a column on the field row, pointing at an encode, a
            // unit, a field category and a transition handle.
            modelBuilder.Entity<EtlDataTableField>(entity =>
            {
                // Encode holds an encode's Code, the key set on EtlEncode below; because EtlEncode
                // has a query filter, navigating from a field reaches only encodes whose IsDelete
                // is 0.
                entity.HasOne(e => e.EtlEncode).WithMany(e => e.DataTableFields).HasForeignKey(e => e.Encode);
                entity.HasOne(e => e.EtlUnit).WithMany(e => e.DataTableFields).HasForeignKey(e => e.UnitId);
                entity.HasOne(e => e.DataTableFieldCategory).WithMany(e => e.DataTableFields).HasForeignKey(e => e.FieldCategoryId);
                entity.HasOne(e => e.TransitionHandle).WithMany(e => e.DataTableFields).HasForeignKey(e => e.HandleId);
            });

            modelBuilder.Entity<EtlDataTableFieldCategory>().HasKey(e => e.FieldCategoryId);

            // TableQuery and Data each get the HasJson comparer, so an edit inside either object
            // marks the row modified.
            modelBuilder.Entity<EtlDataTableFieldRemarkData>(entity =>
            {
                entity.HasKey(e => e.DataTableFieldRemarkDataId);
                entity.Property(e => e.TableQuery).HasJson();
                entity.Property(e => e.Data).HasJson();
            });

            modelBuilder.Entity<EtlDataTableFieldScreen>(entity =>
            {
                entity.HasKey(e => e.DataTableFieldScreenId);
                entity.Property(e => e.Items).HasJson();
            });

            modelBuilder.Entity<EtlDataTableJoinQuery>(entity =>
            {
                entity.HasKey(e => e.DataTableJoinQueryId);
                entity.Property(e => e.Content).HasJson();
            });

            modelBuilder.Entity<EtlDictionaryBasic>().HasKey(e => e.DictionaryId);

            modelBuilder.Entity<EtlEconomyIndex>().HasKey(e => e.EconomyIndexCode);

            // Category id plus index code is the key, so an index appears at most once per
            // category; the code column is also the foreign key to EconomyIndex.
            modelBuilder.Entity<EtlEconomyIndexCategoryEconomyIndex>(entity =>
            {
                entity.HasKey(e => new { e.EconomyIndexCategoryId, e.EconomyIndexCode });
                entity.HasOne(e => e.EconomyIndex).WithMany(e => e.EconomyIndexCategoryEconomyIndex).HasForeignKey(e => e.EconomyIndexCode);
            });

            // Encodes are identified by Code; the data-table-field, join-field, wiki and workflow
            // relationships store that value in a column named Encode.
            modelBuilder.Entity<EtlEncode>(entity =>
            {
                entity.HasKey(e => e.Code);
                // Every query on EtlEncode, including Include and navigation loads, skips rows
                // whose IsDelete is not 0 unless it calls IgnoreQueryFilters.
                entity.HasQueryFilter(e => e.IsDelete == 0);
                entity.Property(e => e.Algorithm).HasJson();
                // DataType holds the Code of an EtlEncodeDataType, whose key is Code as set below.
                entity.HasOne(e => e.EncodeDataType).WithMany(e => e.Encode).HasForeignKey(e => e.DataType);
            });

            // Categories use the same Code key and IsDelete filter as encodes.
            modelBuilder.Entity<EtlEncodeCategory>(entity =>
            {
                entity.HasKey(e => e.Code);
                entity.HasQueryFilter(e => e.IsDelete == 0);
                entity.HasOne(e => e.SlaveEnCode).WithMany(e => e.SlaveEncodeCategory).HasForeignKey(e => e.SlaveCode);
                // ParentCode links a category to its Parent, whose Children collection lists it.
                entity.HasOne(e => e.Parent).WithMany(e => e.Children).HasForeignKey(e => e.ParentCode);
            });

            // Code plus CategoryCode is the key, so a code is listed once per category; only the
            // category side of this link is configured here.
            modelBuilder.Entity<EtlEncodeCategoryEncode>(entity =>
            {
                entity.HasKey(e => new { e.Code, e.CategoryCode });
                entity.HasOne(e => e.EncodeCategory).WithMany(e => e.EncodeCategoryEncode).HasForeignKey(e => e.CategoryCode);
            });

            // Args, like every HasJson property, is read back with Newtonsoft's default settings
            // into its declared type.
            modelBuilder.Entity<EtlEncodeDataType>(entity =>
            {
                entity.HasKey(e => e.Code);
                entity.Property(e => e.Args).HasJson();
            });

            modelBuilder.Entity<EtlEncodeParamType>(entity =>
            {
                entity.HasKey(e => e.EncodeParamTypeId);
                entity.Property(e => e.Content).HasJson();
            });

            modelBuilder.Entity<EtlEncodeWiki>(entity =>
            {
                entity.HasKey(e => e.WikiId);
                // Wikis and workflows both hang off an encode through its Code in their Encode
                // column.
                entity.HasOne(e => e.EtlEncode).WithMany(e => e.EncodeWiki).HasForeignKey(e => e.Encode);
            });

            modelBuilder.Entity<EtlEncodeWorkFlow>(entity =>
            {
                entity.HasKey(e => e.WorkFlowId);
                entity.HasOne(e => e.EtlEncode).WithMany(e => e.EncodeWorkFlow).HasForeignKey(e => e.Encode);
            });

            modelBuilder.Entity<EtlEvalMode>().Property(e => e.Content).HasJson();

            // EventDatas and Data are stored as two separate JSON text columns.
            modelBuilder.Entity<EtlEvent>(entity =>
            {
                entity.HasKey(e => e.EventId);
                entity.Property(e => e.EventDatas).HasJson();
                entity.Property(e => e.Data).HasJson();
            });

            modelBuilder.Entity<EtlEventModel>().Property(e => e.EventNameFormat).HasJson();

            // These navigations are outside the model, so EF neither loads them through Include
            // nor saves them with a JoinDb.
            modelBuilder.Entity<EtlJoinDb>().Ignore(e => e.DictionaryBasic).Ignore(e => e.MongoCollection);

            modelBuilder.Entity<EtlJoinField>(entity =>
            {
                entity.Property(e => e.SortingValues).HasJson();
                entity.HasOne(e => e.EtlEncode).WithMany(e => e.JoinField).HasForeignKey(e => e.Encode);
                // WithMany() with no argument leaves EtlUnit without a collection of join fields,
                // unlike the DataTableFields collection that data table fields fill.
                entity.HasOne(e => e.EtlUnit).WithMany().HasForeignKey(e => e.UnitId);
                // With these three navigations ignored, EF builds no relationship from them on the
                // join-field side.
                entity.Ignore(e => e.TransitionNormalData).Ignore(e => e.BaseWithNormalData).Ignore(e => e.EventModelDataFields);
            });

            modelBuilder.Entity<EtlJoinTable>().Ignore(e => e.TransitionDataLog).Ignore(e => e.EventModelData);

            // A collection reaches its MongoDB through DbId, and each MongoDB its host through
            // HostId, the key set on EtlMongoDBHost.
            modelBuilder.Entity<EtlMongoCollection>().HasOne(e => e.MongoDB).WithMany(e => e.MongoCollection).HasForeignKey(e => e.DbId);

            modelBuilder.Entity<EtlMongoDB>().HasOne(e => e.MongoDBHost).WithMany(e => e.MongoDBs).HasForeignKey(e => e.HostId);

            modelBuilder.Entity<EtlMongoDBHost>().HasKey(e => e.HostId);

            // ParentMenuId links each menu to ParentPurviewMenu, whose ChildrenPurviewMenu
            // collection lists it.
            modelBuilder.Entity<EtlPurviewMenu>(entity =>
            {
                entity.HasKey(e => e.MenuId);
                entity.HasOne(e => e.ParentPurviewMenu).WithMany(e => e.ChildrenPurviewMenu).HasForeignKey(e => e.ParentMenuId);
            });

            // MenuId plus RoleId is the key, so granting one menu to the same role twice fails on
            // insert.
            modelBuilder.Entity<EtlRolePurviewMenu>(entity =>
            {
                entity.HasKey(e => new { e.MenuId, e.RoleId });
                entity.HasOne(e => e.PurviewMenu).WithMany(e => e.RolePurviewMenu).HasForeignKey(e => e.MenuId);
            });

            modelBuilder.Entity<EtlTableCategory>().HasOne(e => e.DataWarehouse).WithMany(e => e.TableCategories).HasForeignKey(e => e.DWId);

            modelBuilder.Entity<EtlTableRelationship>(entity =>
            {
                entity.HasKey(e => e.RelationshipId);
                // LeftTable and RightTable stay outside the model; the navigation-less
                // HasOne<EtlJoinTable>() calls below still point the ids at EtlJoinTable rows.
                entity.Ignore(e => e.LeftTable).Ignore(e => e.RightTable);
                // Two relationships to one principal each need their own inverse collection, or EF
                // could not pair the foreign keys with them: LeftTableId fills
                // TableRelationshipLeft, RightTableId fills TableRelationshipRight.
                entity.HasOne<EtlJoinTable>().WithMany(e => e.TableRelationshipLeft).HasForeignKey(e => e.LeftTableId);
                entity.HasOne<EtlJoinTable>().WithMany(e => e.TableRelationshipRight).HasForeignKey(e => e.RightTableId);
                entity.HasOne(e => e.TableRelationshipType).WithMany(e => e.TableRelationship).HasForeignKey(e => e.RelationshipTypeId);
            });

            modelBuilder.Entity<EtlTableRelationshipField>(entity =>
            {
                // The key joins the relationship with both field ids, so one left-right field pair
                // appears once per relationship.
                entity.HasKey(e => new { e.RelationshipId, e.LeftFieldId, e.RightFieldId });
                entity.HasOne(e => e.LeftField).WithMany(e => e.TableRelationshipLeftFields).HasForeignKey(e => e.LeftFieldId);
                entity.HasOne(e => e.RightField).WithMany(e => e.TableRelationshipRightFields).HasForeignKey(e => e.RightFieldId);
            });

            modelBuilder.Entity<EtlTableRelationshipJoinField>(entity =>
            {
                entity.HasKey(e => new { e.RelationshipId, e.LeftFieldId, e.RightFieldId });
                entity.HasOne(e => e.LeftField).WithMany(e => e.TableRelationshipJoinFieldLeft).HasForeignKey(e => e.LeftFieldId);
                entity.HasOne(e => e.RightField).WithMany(e => e.TableRelationshipJoinFieldRight).HasForeignKey(e => e.RightFieldId);
                // RelationshipId is both the first key column and the foreign key to the owning
                // relationship, whose TableRefJoinField collection lists these rows.
                entity.HasOne(e => e.TableRelationship).WithMany(e => e.TableRefJoinField).HasForeignKey(e => e.RelationshipId);
            });

            modelBuilder.Entity<EtlTableRelationshipType>(entity =>
            {
                entity.HasKey(e => e.RelationshipTypeId);
                entity.Property(e => e.Content).HasJson();
            });

            modelBuilder.Entity<EtlTransitionHandle>(entity =>
            {
                entity.HasKey(e => e.HandleId);
                entity.Property(e => e.Content).HasJson();
                entity.HasOne(e => e.TransitionHandleType).WithMany(e => e.TransitionHandles).HasForeignKey(e => e.HandleTypeId);
            });

            modelBuilder.Entity<EtlTransitionHandleType>().HasKey(e => e.HandleTypeId);

            modelBuilder.Entity<EtlTransitionNormalData>(entity =>
            {
                entity.HasKey(e => e.TransitionNormalDataId);
                // As with calculated tables, HasForeignKey<EtlTransitionNormalData> puts
                // DataTableFieldId on this side with a unique index, so each data table field has
                // at most one normal-data row; OriginFieldId may repeat and is collected in
                // BaseWithNormalData.
                entity.HasOne(e => e.DataTableField).WithOne(e => e.TransitionNormalData).HasForeignKey<EtlTransitionNormalData>(e => e.DataTableFieldId);
                entity.HasOne(e => e.OriginField).WithMany(e => e.BaseWithNormalData).HasForeignKey(e => e.OriginFieldId);
            });

            modelBuilder.Entity<MtStockCategory>(entity =>
            {
                entity.HasKey(e => e.StockCategoryId);
                entity.HasOne(e => e.Parent).WithMany(e => e.Children).HasForeignKey(e => e.ParentCategoryId);
            });

            // Runs after everything above, so a call there on the same entity or property setting
            // wins over what this method set.
            OnModelCreatingCustom(modelBuilder);
        }
    }

    /// <summary>
    /// 以Newtonsoft的JSON文本保存没有列映射的属性
    /// </summary>
    internal static class EtlJsonPropertyExtension
    {
        /// <summary>
        /// Stores a property as its Newtonsoft JSON text and returns the same builder so calls can
        /// chain.
        /// </summary>
        public static PropertyBuilder<T> HasJson<T>(this PropertyBuilder<T> property)
        {
            // The converter serializes on save and deserializes to T on load. A comparer is
            // supplied because EF's default comparison uses Equals, which for most classes
            // compares references: adding an item to a list held in the property would leave the
            // reference unchanged and the change unsaved. Here two values are equal when their
            // JSON text is equal, the hash is that text's hash, and the snapshot is a
            // serialize-deserialize round trip, so in-place edits never reach it.
            property.HasConversion(
                v => JsonConvert.SerializeObject(v),
                v => JsonConvert.DeserializeObject<T>(v),
                new ValueComparer<T>(
                    (a, b) => JsonConvert.SerializeObject(a) == JsonConvert.SerializeObject(b),
                    v => JsonConvert.SerializeObject(v).GetHashCode(),
                    v => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(v))));
            return property;
        }
    }
}
