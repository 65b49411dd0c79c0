/*
 * Builds the EF Core model as it stands once this migration has been applied. For each entity it
 * names the PostgreSQL schema and table, maps every property to a snake_case column with its type,
 * length and nullability, and declares the primary key, plain indexes and unique indexes. The
 * method only records metadata and runs no SQL; the database is changed by the raw SQL in Up.
 * Entities are declared first, and a trailing block adds the three foreign-key relationships, so
 * every referenced entity already exists when a dependent points at it. The model also covers
 * tenancy.tenants and identity.users, which Up expects to exist already.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace Core.Persistence.Migrations
{
    public partial class _20260622_CompleteCorePersistenceSchema : Migration
    {
        /// <summary>
        /// EF Core reads this model as the state after this migration. Each call below only adds
        /// metadata. Editing a line changes what EF Core believes the schema to be, but it does not
        /// change the database; that still takes SQL in a migration's Up.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // ProductVersion records the EF Core release the model was built against.
            // MaxIdentifierLength 63 matches the PostgreSQL limit on identifier length. That limit
            // is why index names in Up that would run past 63 characters are cut short and end in
            // ~, for example IX_automation_audit_logs_tenant_uid_product_area_occurred_at_u~.
            modelBuilder
                .HasAnnotation("ProductVersion", "10.0.3")
                .HasAnnotation("Relational:MaxIdentifierLength", 63);

            // Makes integer key columns identity columns generated by default. Every key in this
            // model is a uuid or a string, so the setting shapes no column here. It would apply
            // only if an integer key were configured.
            NpgsqlModelBuilderExtensions.UseIdentityByDefaultColumns(modelBuilder);

            // Api key rows live in apigateway.api_keys. This table is the principal for
            // scoped_api_key_rules: the relationship block at the end of this method gives those
            // rules a required foreign key to api_key_uid and a cascade delete.
            modelBuilder.Entity("Core.Persistence.Entities.ApiGateway.ApiKeyEntity", b =>
            {
                // ValueGeneratedOnAdd with no database default means EF Core supplies the uuid
                // itself when the entity is added. The column Up creates has no DEFAULT clause, so
                // a raw SQL insert must provide api_key_uid explicitly.
                b.Property<Guid>("ApiKeyUid")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uuid")
                    .HasColumnName("api_key_uid");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<DateTime?>("ExpiresAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("expires_at_utc");

                // Required and capped at 500 characters by the varchar column. The index on it,
                // declared below, is not unique. The database therefore does not stop two rows
                // from holding the same value, and a lookup by this column can return more than
                // one row.
                b.Property<string>("HashedKey")
                    .IsRequired()
                    .HasMaxLength(500)
                    .HasColumnType("character varying(500)")
                    .HasColumnName("hashed_key");

                b.Property<string>("KeyName")
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("key_name");

                // KeyType and Status are required, while KeyName and ProductArea may be null. No
                // check constraint limits these columns to a fixed set of words, so any string
                // within the length is accepted.
                b.Property<string>("KeyType")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("key_type");

                b.Property<DateTime?>("LastUsedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("last_used_at_utc");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                // ExpiresAtUtc, LastUsedAtUtc and RevokedAtUtc are independent nullable
                // timestamps. Nothing in the model ties them to Status or to each other. For
                // example, a row with a RevokedAtUtc value and any Status string is accepted as
                // written.
                b.Property<DateTime?>("RevokedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("revoked_at_utc");

                // ScopesJson is varchar(500), not jsonb. PostgreSQL stores the text as is, without
                // checking that it parses as JSON, and the 500-character cap is enforced by the
                // column type itself.
                b.Property<string>("ScopesJson")
                    .HasMaxLength(500)
                    .HasColumnType("character varying(500)")
                    .HasColumnName("scopes_json");

                b.Property<string>("Status")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("character varying(50)")
                    .HasColumnName("status");

                // TenantUid and UserUid are nullable uuids with no foreign key in this model. A
                // key row can name a tenant or user that has no matching row, and deleting a
                // tenant or user leaves the key untouched.
                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.Property<Guid?>("UserUid")
                    .HasColumnType("uuid")
                    .HasColumnName("user_uid");

                b.HasKey("ApiKeyUid");

                b.HasIndex("HashedKey");

                b.HasIndex("TenantUid");

                // The composite index helps queries that filter on a leading run of its columns:
                // tenant alone, tenant plus product area, and so on down to all four. A query on
                // ProductArea or KeyType without TenantUid cannot seek on it. The single-column
                // TenantUid index above covers tenant-only filters with a smaller index.
                b.HasIndex("TenantUid", "ProductArea", "KeyType", "KeyName");

                // Places the table in the apigateway schema. Up creates that schema under an IF
                // NOT EXISTS guard before creating any table in it.
                b.ToTable("api_keys", "apigateway");
            });

            // Each rule belongs to exactly one api key through the required ApiKeyUid. The foreign
            // key, the ApiKey navigation and the cascade delete are configured in the relationship
            // block at the end of this method.
            modelBuilder.Entity("Core.Persistence.Entities.ApiGateway.ScopedApiKeyRuleEntity", b =>
            {
                // Like ApiKeyUid, this key is generated by EF Core on add, because the column has
                // no database default.
                b.Property<Guid>("ScopeUid")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uuid")
                    .HasColumnName("scope_uid");

                // Both allowed-list columns are varchar rather than jsonb, so the database keeps
                // their text without parsing it. Path patterns get 4000 characters and methods
                // 2000; longer text is rejected by the column, not cut.
                b.Property<string>("AllowedMethodsJson")
                    .HasMaxLength(2000)
                    .HasColumnType("character varying(2000)")
                    .HasColumnName("allowed_methods_json");

                b.Property<string>("AllowedPathPatternsJson")
                    .HasMaxLength(4000)
                    .HasColumnType("character varying(4000)")
                    .HasColumnName("allowed_path_patterns_json");

                // A required, non-nullable uuid. Up creates a foreign key from api_key_uid to
                // apigateway.api_keys, so inserting a rule whose ApiKeyUid matches no key fails.
                b.Property<Guid>("ApiKeyUid")
                    .HasColumnType("uuid")
                    .HasColumnName("api_key_uid");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                // This TenantUid is stored separately from the TenantUid on the key itself. No
                // constraint keeps the two equal, so a rule may carry a different tenant, or null,
                // while its key names a tenant.
                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                // UpdatedAtUtc is a non-nullable DateTime here. EF Core therefore always writes a
                // value, which is DateTime's default if the caller sets none. Several other
                // entities use a nullable UpdatedAtUtc instead.
                b.Property<DateTime>("UpdatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("updated_at_utc");

                b.HasKey("ScopeUid");

                // Indexes the foreign-key column. Finding one key's rules uses it, and so does the
                // cascade delete, which has to locate every rule pointing at a key being removed.
                b.HasIndex("ApiKeyUid");

                b.ToTable("scoped_api_key_rules", "apigateway");
            });

            // General audit rows in audit.audit_logs. AuditUid has no value generation configured,
            // so the code that inserts a row must assign the uuid itself.
            modelBuilder.Entity("Core.Persistence.Entities.AuditLogEntity", b =>
            {
                b.Property<Guid>("AuditUid")
                    .HasColumnType("uuid")
                    .HasColumnName("audit_uid");

                b.Property<string>("ActionType")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("action_type");

                // BeforeJson and AfterJson are jsonb, so PostgreSQL rejects text that does not
                // parse as JSON. The 8000 set by HasMaxLength does not reach the database: Up
                // creates both columns as plain jsonb with no length limit.
                b.Property<string>("AfterJson")
                    .HasMaxLength(8000)
                    .HasColumnType("jsonb")
                    .HasColumnName("after_json");

                b.Property<string>("BeforeJson")
                    .HasMaxLength(8000)
                    .HasColumnType("jsonb")
                    .HasColumnName("before_json");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<string>("EntityType")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("entity_type");

                // EntityUid and UserUid are varchar(100) rather than uuid. They can hold
                // identifiers of any format. Comparing them with the uuid columns in other tables
                // needs an explicit cast, because PostgreSQL has no implicit varchar-to-uuid
                // comparison.
                b.Property<string>("EntityUid")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("entity_uid");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.Property<string>("UserUid")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("user_uid");

                b.HasKey("AuditUid");

                // Serves the history of one entity: filter on entity_type alone, or on entity_type
                // plus entity_uid. Rows with a null entity_type are indexed as well, but an
                // equality filter does not match them.
                b.HasIndex("EntityType", "EntityUid");

                // Ordered tenant, product area, then time. A query fixing the first two can read
                // matching rows already sorted by CreatedAtUtc. A query on product area without
                // tenant cannot use this as a leading prefix.
                b.HasIndex("TenantUid", "ProductArea", "CreatedAtUtc");

                // Uses its own audit schema, which Up creates only when absent.
                b.ToTable("audit_logs", "audit");
            });

            // Grants link a user to a role, optionally within a tenant, between EffectiveFromUtc
            // and an optional EffectiveToUtc. The three foreign keys and their delete rules are
            // set in the relationship block at the end.
            modelBuilder.Entity("Core.Persistence.Entities.Authorization.CoreGrantEntity", b =>
            {
                // The key has both ValueGeneratedOnAdd and a uuidv7() database default, and Up
                // creates grant_uid with DEFAULT (uuidv7()). When EF Core leaves the column out of
                // an insert, the database fills it and EF Core reads the value back. The CREATE
                // TABLE needs the database to provide a uuidv7() function.
                b.Property<Guid>("GrantUid")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uuid")
                    .HasColumnName("grant_uid")
                    .HasDefaultValueSql("uuidv7()");

                // AttributesJson is jsonb with no length set in the model or the column, so its
                // size is bounded only by PostgreSQL's own limits on a value.
                b.Property<string>("AttributesJson")
                    .HasColumnType("jsonb")
                    .HasColumnName("attributes_json");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                // EffectiveFromUtc is required and EffectiveToUtc may be null. No check keeps the
                // end after the start, so a row whose EffectiveToUtc falls before its
                // EffectiveFromUtc is stored as given.
                b.Property<DateTime>("EffectiveFromUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("effective_from_utc");

                b.Property<DateTime?>("EffectiveToUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("effective_to_utc");

                b.Property<Guid>("RoleUid")
                    .HasColumnType("uuid")
                    .HasColumnName("role_uid");

                // TenantUid is nullable because the tenant foreign key uses SetNull. Deleting a
                // tenant keeps its grants and clears this column, instead of removing the rows.
                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.Property<Guid>("UserUid")
                    .HasColumnType("uuid")
                    .HasColumnName("user_uid");

                b.HasKey("GrantUid");

                b.HasIndex("RoleUid");

                b.HasIndex("TenantUid");

                // Leads with user, then role, then tenant. Looking up one user's grants, or one
                // user's grants of one role, can seek on it. The separate RoleUid and TenantUid
                // indexes cover filters that start from those columns, and the cascade and SetNull
                // actions when a role or tenant is deleted.
                b.HasIndex("UserUid", "RoleUid", "TenantUid");

                b.ToTable("grants", "auth");
            });

            // Roles in auth.roles, keyed by uuid. They are the principal of the grants role
            // foreign key, so deleting a role cascades to every grant that names it. These are
            // separate from identity.core_roles, which is keyed by a string.
            modelBuilder.Entity("Core.Persistence.Entities.Authorization.CoreRoleEntity", b =>
            {
                // Generated by EF Core on add; the column has no database default.
                b.Property<Guid>("RoleUid")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uuid")
                    .HasColumnName("role_uid");

                b.Property<string>("Description")
                    .HasMaxLength(400)
                    .HasColumnType("character varying(400)")
                    .HasColumnName("description");

                b.Property<string>("DisplayName")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("display_name");

                b.Property<bool>("IsSystemRole")
                    .HasColumnType("boolean")
                    .HasColumnName("is_system_role");

                // RoleCode is required, and the unique index below makes it distinct across all
                // rows. A second role with code 'admin' fails to insert whatever its DisplayName,
                // because the index covers RoleCode alone.
                b.Property<string>("RoleCode")
                    .IsRequired()
                    .HasMaxLength(120)
                    .HasColumnType("character varying(120)")
                    .HasColumnName("role_code");

                b.HasKey("RoleUid");

                b.HasIndex("RoleCode")
                    .IsUnique();

                b.ToTable("roles", "auth");
            });

            // Automation audit rows. AuditUid has no value generation, so the writer must assign
            // it before insert.
            modelBuilder.Entity("Core.Persistence.Entities.AutomationAuditLogEntity", b =>
            {
                b.Property<Guid>("AuditUid")
                    .HasColumnType("uuid")
                    .HasColumnName("audit_uid");

                // DetailsJson is jsonb and must parse as JSON. The 2000 in the model does not
                // reach the column, which Up creates as jsonb with no limit. ErrorMessage, by
                // contrast, is varchar(2000), so longer text there is rejected.
                b.Property<string>("DetailsJson")
                    .HasMaxLength(2000)
                    .HasColumnType("jsonb")
                    .HasColumnName("details_json");

                b.Property<string>("ErrorMessage")
                    .HasMaxLength(2000)
                    .HasColumnType("character varying(2000)")
                    .HasColumnName("error_message");

                // EventUid, JobUid and RuleUid are nullable uuids without foreign keys. A log row
                // may name none of them, or ones whose rows no longer exist.
                b.Property<Guid?>("EventUid")
                    .HasColumnType("uuid")
                    .HasColumnName("event_uid");

                b.Property<Guid?>("JobUid")
                    .HasColumnType("uuid")
                    .HasColumnName("job_uid");

                b.Property<string>("Message")
                    .HasMaxLength(500)
                    .HasColumnType("character varying(500)")
                    .HasColumnName("message");

                b.Property<DateTime>("OccurredAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("occurred_at_utc");

                // Outcome is a required string of at most 50 characters, and it is indexed on its
                // own below. That index lets rows be filtered by outcome across every tenant.
                b.Property<string>("Outcome")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("character varying(50)")
                    .HasColumnName("outcome");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.Property<Guid?>("RuleUid")
                    .HasColumnType("uuid")
                    .HasColumnName("rule_uid");

                // TenantUid is required here, unlike on audit.audit_logs, so every automation
                // audit row carries a tenant.
                b.Property<Guid>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.HasKey("AuditUid");

                b.HasIndex("Outcome");

                // Leads with RuleUid, so lookups by rule, or by rule and event, can use it. A
                // search by JobUid or EventUid alone does not start with the leading column and
                // cannot seek on it.
                b.HasIndex("RuleUid", "EventUid", "JobUid");

                // Tenant, product area and time in that order, for reading one tenant's history in
                // one area by OccurredAtUtc. The index name in Up is cut to 63 characters and ends
                // in occurred_at_u~.
                b.HasIndex("TenantUid", "ProductArea", "OccurredAtUtc");

                b.ToTable("automation_audit_logs", "automation");
            });

            // Events in automation.automation_events. TenantUid, ProductArea and EventType are all
            // required here and are indexed in the same order as the automation_rules index. No
            // foreign key joins the two tables.
            modelBuilder.Entity("Core.Persistence.Entities.AutomationEventEntity", b =>
            {
                // No value generation is configured, so the inserting code assigns EventUid.
                b.Property<Guid>("EventUid")
                    .HasColumnType("uuid")
                    .HasColumnName("event_uid");

                b.Property<string>("EventType")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("event_type");

                b.Property<DateTime>("OccurredAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("occurred_at_utc");

                b.Property<string>("PayloadJson")
                    .HasMaxLength(8000)
                    .HasColumnType("jsonb")
                    .HasColumnName("payload_json");

                // ProductArea is required on this table, whereas most entities in the model allow
                // it to be null.
                b.Property<string>("ProductArea")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.Property<Guid>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.HasKey("EventUid");

                // A standalone time index. It serves range reads over OccurredAtUtc that do not
                // filter by tenant first.
                b.HasIndex("OccurredAtUtc");

                b.HasIndex("TenantUid", "ProductArea", "EventType");

                b.ToTable("automation_events", "automation");
            });

            modelBuilder.Entity("Core.Persistence.Entities.AutomationRuleEntity", b =>
            {
                // RuleUid has no value generation; the inserting code must set it.
                b.Property<Guid>("RuleUid")
                    .HasColumnType("uuid")
                    .HasColumnName("rule_uid");

                // ActionsJson (8000 in the model) and ConditionsJson (4000) are jsonb, so each
                // must be valid JSON. Up creates both as jsonb without length limits, so those
                // numbers are not enforced by the database.
                b.Property<string>("ActionsJson")
                    .HasMaxLength(8000)
                    .HasColumnType("jsonb")
                    .HasColumnName("actions_json");

                b.Property<string>("ConditionsJson")
                    .HasMaxLength(4000)
                    .HasColumnType("jsonb")
                    .HasColumnName("conditions_json");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<string>("Description")
                    .HasMaxLength(500)
                    .HasColumnType("character varying(500)")
                    .HasColumnName("description");

                // Enabled is a non-nullable boolean with its own index below. An index on a
                // two-valued column mainly pays off when one of the values is rare in the table.
                b.Property<bool>("Enabled")
                    .HasColumnType("boolean")
                    .HasColumnName("enabled");

                b.Property<string>("EventType")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("event_type");

                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("name");

                b.Property<string>("ProductArea")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.Property<Guid>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                // UpdatedAtUtc is nullable here while CreatedAtUtc is not, so a row can be stored
                // with no update time at all.
                b.Property<DateTime?>("UpdatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("updated_at_utc");

                b.HasKey("RuleUid");

                b.HasIndex("Enabled");

                // The same three columns in the same order as the automation_events index. An
                // equality lookup with a tenant, area and event type can seek on either table's
                // index with the same values.
                b.HasIndex("TenantUid", "ProductArea", "EventType");

                b.ToTable("automation_rules", "automation");
            });

            // Scheduled automation jobs with run and retry bookkeeping. JobUid is not generated,
            // so it must be assigned before insert.
            modelBuilder.Entity("Core.Persistence.Entities.AutomationScheduledJobEntity", b =>
            {
                b.Property<Guid>("JobUid")
                    .HasColumnType("uuid")
                    .HasColumnName("job_uid");

                b.Property<string>("ActionsJson")
                    .HasMaxLength(4000)
                    .HasColumnType("jsonb")
                    .HasColumnName("actions_json");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<bool>("Enabled")
                    .HasColumnType("boolean")
                    .HasColumnName("enabled");

                b.Property<Guid?>("EventUid")
                    .HasColumnType("uuid")
                    .HasColumnName("event_uid");

                // LastAttemptAtUtc, LastRunAtUtc and NextRunAtUtc are independent nullable
                // timestamps. The model sets no order between them.
                b.Property<DateTime?>("LastAttemptAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("last_attempt_at_utc");

                b.Property<DateTime?>("LastRunAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("last_run_at_utc");

                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("name");

                b.Property<DateTime?>("NextRunAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("next_run_at_utc");

                b.Property<string>("ProductArea")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                // RetryCount is a non-nullable integer. Neither the model nor the column in Up
                // gives it a default, so EF Core writes the property's value on every insert.
                b.Property<int>("RetryCount")
                    .HasColumnType("integer")
                    .HasColumnName("retry_count");

                b.Property<Guid?>("RuleUid")
                    .HasColumnType("uuid")
                    .HasColumnName("rule_uid");

                // ScheduleConfigJson is jsonb while ScheduleType is a nullable varchar(100).
                // Nothing in the database ties the shape of the JSON to the type string.
                b.Property<string>("ScheduleConfigJson")
                    .HasMaxLength(2000)
                    .HasColumnType("jsonb")
                    .HasColumnName("schedule_config_json");

                b.Property<string>("ScheduleType")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("schedule_type");

                b.Property<string>("Status")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("character varying(50)")
                    .HasColumnName("status");

                b.Property<Guid>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.Property<DateTime?>("UpdatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("updated_at_utc");

                b.HasKey("JobUid");

                b.HasIndex("TenantUid", "ProductArea");

                // Puts the two equality-style columns, Enabled and Status, ahead of the range
                // column NextRunAtUtc. A query for enabled rows in one status with NextRunAtUtc up
                // to a given time then reads one contiguous slice of the index. Rows with a null
                // NextRunAtUtc sort last in ascending order.
                b.HasIndex("Enabled", "Status", "NextRunAtUtc");

                b.ToTable("automation_scheduled_jobs", "automation");
            });

            // Configuration entries in config.configuration_entries. ConfigUid is generated by EF
            // Core on add, because no database default exists for it.
            modelBuilder.Entity("Core.Persistence.Entities.Config.CoreConfigurationEntryEntity", b =>
            {
                b.Property<Guid>("ConfigUid")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uuid")
                    .HasColumnName("config_uid");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                // Key is required, but the index below on ScopeType, TenantUid and Key is not
                // unique. The database accepts two entries with the same scope, tenant and key,
                // and a lookup may return both.
                b.Property<string>("Key")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("key");

                b.Property<string>("ScopeType")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("character varying(50)")
                    .HasColumnName("scope_type");

                // TenantUid may be null. An equality filter on tenant_uid never matches a null, so
                // reaching rows without a tenant takes an IS NULL condition.
                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.Property<DateTime?>("UpdatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("updated_at_utc");

                // ValueJson is varchar(8000), not jsonb. Its text is not checked as JSON, and the
                // 8000-character limit is enforced by the column, unlike the jsonb columns
                // elsewhere, where HasMaxLength reaches no database limit.
                b.Property<string>("ValueJson")
                    .HasMaxLength(8000)
                    .HasColumnType("character varying(8000)")
                    .HasColumnName("value_json");

                b.HasKey("ConfigUid");

                b.HasIndex("ScopeType", "TenantUid", "Key");

                b.ToTable("configuration_entries", "config");
            });

            // Secret entries match configuration entries column for column, except that the
            // required EncryptedValue takes the place of the optional ValueJson.
            modelBuilder.Entity("Core.Persistence.Entities.Config.CoreSecretEntryEntity", b =>
            {
                // Generated by EF Core on add; the column has no database default.
                b.Property<Guid>("SecretUid")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uuid")
                    .HasColumnName("secret_uid");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                // Required and stored as varchar(8000), so PostgreSQL rejects any value longer
                // than 8000 characters instead of cutting it.
                b.Property<string>("EncryptedValue")
                    .IsRequired()
                    .HasMaxLength(8000)
                    .HasColumnType("character varying(8000)")
                    .HasColumnName("encrypted_value");

                b.Property<string>("Key")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("key");

                b.Property<string>("ScopeType")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("character varying(50)")
                    .HasColumnName("scope_type");

                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.Property<DateTime?>("UpdatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("updated_at_utc");

                b.HasKey("SecretUid");

                // Not unique, like the configuration entry index. Rows sharing scope, tenant and
                // key can coexist, and a lookup may return more than one.
                b.HasIndex("ScopeType", "TenantUid", "Key");

                b.ToTable("secret_entries", "config");
            });

            // Each row pairs the integer LegacyConsumerId and LegacyTenantId with the uuid
            // TenantUid and PrincipalUid, plus a required MigrationState string. It is stored in
            // identity.consumer_identity_links.
            modelBuilder.Entity("Core.Persistence.Entities.ConsumerIdentityLinkEntity", b =>
            {
                // ValueGeneratedOnAdd plus a uuidv7() default. Up creates the column with DEFAULT
                // (uuidv7()), so the database supplies the key when the insert leaves it out.
                b.Property<Guid>("ConsumerIdentityLinkUid")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uuid")
                    .HasColumnName("consumer_identity_link_uid")
                    .HasDefaultValueSql("uuidv7()");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                // LegacyConsumerId and LegacyTenantId are non-nullable integers. Only TenantUid
                // with LegacyConsumerId is unique, so LegacyTenantId plays no part in preventing
                // duplicates.
                b.Property<int>("LegacyConsumerId")
                    .HasColumnType("integer")
                    .HasColumnName("legacy_consumer_id");

                b.Property<string>("LegacyEmailAddress")
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("legacy_email_address");

                b.Property<int>("LegacyTenantId")
                    .HasColumnType("integer")
                    .HasColumnName("legacy_tenant_id");

                b.Property<string>("LegacyUsername")
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("legacy_username");

                // MigrationState is a required string of up to 64 characters. The model lists no
                // allowed values for it.
                b.Property<string>("MigrationState")
                    .IsRequired()
                    .HasMaxLength(64)
                    .HasColumnType("character varying(64)")
                    .HasColumnName("migration_state");

                b.Property<string>("PrimaryProvider")
                    .HasMaxLength(64)
                    .HasColumnType("character varying(64)")
                    .HasColumnName("primary_provider");

                b.Property<Guid>("PrincipalUid")
                    .HasColumnType("uuid")
                    .HasColumnName("principal_uid");

                b.Property<Guid>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.Property<DateTime>("UpdatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("updated_at_utc");

                b.HasKey("ConsumerIdentityLinkUid");

                // Unique over two non-nullable columns. Within one tenant each integer id appears
                // once: inserting (T, 42) twice fails, while (T, 42) and (U, 42) for another
                // tenant U both succeed.
                b.HasIndex("TenantUid", "LegacyConsumerId")
                    .IsUnique();

                // Not unique, so the same email can sit on several links in one tenant. Rows with
                // a null email are indexed too, but only IS NULL reaches them.
                b.HasIndex("TenantUid", "LegacyEmailAddress");

                // Finds the links for one principal in one tenant. The index is not unique, so a
                // principal may have several rows.
                b.HasIndex("TenantUid", "PrincipalUid");

                b.ToTable("consumer_identity_links", "identity");
            });

            // Events in identity.events, a table apart from automation.automation_events. Here the
            // payload is required, and the property EventPayloadJson maps to a column named
            // event_payload.
            modelBuilder.Entity("Core.Persistence.Entities.CoreEventEntity", b =>
            {
                // Generated by EF Core on add; the column has no database default.
                b.Property<Guid>("EventUid")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uuid")
                    .HasColumnName("event_uid");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                // Required jsonb with no length limit. The NOT NULL column in Up rejects an insert
                // without a payload, and any payload given must parse as JSON.
                b.Property<string>("EventPayloadJson")
                    .IsRequired()
                    .HasColumnType("jsonb")
                    .HasColumnName("event_payload");

                b.Property<string>("EventType")
                    .IsRequired()
                    .HasMaxLength(128)
                    .HasColumnType("character varying(128)")
                    .HasColumnName("event_type");

                b.Property<string>("ProductCode")
                    .IsRequired()
                    .HasMaxLength(64)
                    .HasColumnType("character varying(64)")
                    .HasColumnName("product_code");

                b.Property<Guid>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.Property<Guid?>("UserUid")
                    .HasColumnType("uuid")
                    .HasColumnName("user_uid");

                b.HasKey("EventUid");

                // Four single-column indexes: EventType, ProductCode, TenantUid and UserUid. Each
                // helps a filter on its own column. A filter on two of them can combine indexes
                // through a bitmap scan instead of using a composite.
                b.HasIndex("EventType");

                b.HasIndex("ProductCode");

                b.HasIndex("TenantUid");

                b.HasIndex("UserUid");

                b.ToTable("events", "identity");
            });

            // File records in files.files. FileUid is not generated, so callers must assign it.
            // Variants in files.file_variants carry a FileUid with no foreign key back to this
            // table.
            modelBuilder.Entity("Core.Persistence.Entities.CoreFileEntity", b =>
            {
                b.Property<Guid>("FileUid")
                    .HasColumnType("uuid")
                    .HasColumnName("file_uid");

                // At most 64 characters, the length of a SHA-256 digest written in hex. The column
                // is nullable, and its index is not unique, so several rows may hold the same
                // checksum.
                b.Property<string>("ChecksumSha256")
                    .HasMaxLength(64)
                    .HasColumnType("character varying(64)")
                    .HasColumnName("checksum_sha256");

                b.Property<string>("ContentType")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("content_type");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<string>("MetadataJson")
                    .HasMaxLength(4000)
                    .HasColumnType("jsonb")
                    .HasColumnName("metadata_json");

                b.Property<string>("OriginalFilename")
                    .IsRequired()
                    .HasMaxLength(500)
                    .HasColumnType("character varying(500)")
                    .HasColumnName("original_filename");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                // SizeBytes is bigint, so sizes past 2,147,483,647 bytes, the limit of a 32-bit
                // integer, still fit.
                b.Property<long>("SizeBytes")
                    .HasColumnType("bigint")
                    .HasColumnName("size_bytes");

                // Required, up to 2000 characters, and unique through the index below across all
                // tenants and providers. Two rows cannot point at the same path even when their
                // StorageProvider values differ.
                b.Property<string>("StoragePath")
                    .IsRequired()
                    .HasMaxLength(2000)
                    .HasColumnType("character varying(2000)")
                    .HasColumnName("storage_path");

                b.Property<string>("StorageProvider")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("character varying(50)")
                    .HasColumnName("storage_provider");

                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.HasKey("FileUid");

                b.HasIndex("ChecksumSha256");

                b.HasIndex("StoragePath")
                    .IsUnique();

                // Tenant, product area, then time: lists one tenant's files in one area in
                // CreatedAtUtc order.
                b.HasIndex("TenantUid", "ProductArea", "CreatedAtUtc");

                b.ToTable("files", "files");
            });

            // Variants of a file in files.file_variants. The unique index below allows one variant
            // per key for each file. No foreign key to files.files is configured.
            modelBuilder.Entity("Core.Persistence.Entities.CoreFileVariantEntity", b =>
            {
                // No value generation is configured, so the caller assigns VariantUid.
                b.Property<Guid>("VariantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("variant_uid");

                b.Property<string>("ContentType")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("content_type");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<Guid>("FileUid")
                    .HasColumnType("uuid")
                    .HasColumnName("file_uid");

                // Width and Height are nullable integers, so a variant stored without pixel
                // dimensions holds nulls in both.
                b.Property<int?>("Height")
                    .HasColumnType("integer")
                    .HasColumnName("height");

                b.Property<long>("SizeBytes")
                    .HasColumnType("bigint")
                    .HasColumnName("size_bytes");

                // Unlike files.files, StoragePath here has no unique index, so two variants may
                // record the same path.
                b.Property<string>("StoragePath")
                    .IsRequired()
                    .HasMaxLength(2000)
                    .HasColumnType("character varying(2000)")
                    .HasColumnName("storage_path");

                b.Property<string>("VariantKey")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("character varying(50)")
                    .HasColumnName("variant_key");

                // VariantType is capped at 20 characters and indexed alone. VariantKey, at 50
                // characters, belongs to the unique pair with FileUid.
                b.Property<string>("VariantType")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("character varying(20)")
                    .HasColumnName("variant_type");

                b.Property<int?>("Width")
                    .HasColumnType("integer")
                    .HasColumnName("width");

                b.HasKey("VariantUid");

                b.HasIndex("VariantType");

                // Both columns are non-nullable, so the rule is strict. File F may hold variant
                // key 'thumb' once; a second 'thumb' for F fails, while 'thumb' for a different
                // file succeeds.
                b.HasIndex("FileUid", "VariantKey")
                    .IsUnique();

                b.ToTable("file_variants", "files");
            });

            // In-app notification rows, each carrying a NotificationUid, a read flag and a user
            // id. The key has no generation configured, so the inserting code assigns it.
            modelBuilder.Entity("Core.Persistence.Entities.CoreInAppNotificationEntity", b =>
            {
                b.Property<Guid>("InAppNotificationUid")
                    .HasColumnType("uuid")
                    .HasColumnName("in_app_notification_uid");

                b.Property<string>("Body")
                    .HasMaxLength(2000)
                    .HasColumnType("character varying(2000)")
                    .HasColumnName("body");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<bool>("IsRead")
                    .HasColumnType("boolean")
                    .HasColumnName("is_read");

                // NotificationUid is a required uuid with no foreign key. No index in this model
                // leads with it.
                b.Property<Guid>("NotificationUid")
                    .HasColumnType("uuid")
                    .HasColumnName("notification_uid");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.Property<string>("Title")
                    .HasMaxLength(500)
                    .HasColumnType("character varying(500)")
                    .HasColumnName("title");

                // UserUid is a required varchar(100), whereas identity.users keys users by uuid.
                // Matching the two needs a cast.
                b.Property<string>("UserUid")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("user_uid");

                b.HasKey("InAppNotificationUid");

                // IsRead is indexed alone. Because it has only two values, the index helps most
                // when one of them is rare in the table.
                b.HasIndex("IsRead");

                // User, tenant, product area, then time. Fixing the first three reads one user's
                // notifications already in CreatedAtUtc order; a filter on UserUid alone also
                // seeks on the leading column.
                b.HasIndex("UserUid", "TenantUid", "ProductArea", "CreatedAtUtc");

                b.ToTable("in_app_notifications", "notifications");
            });

            // Indexing work items. Each names an IndexName, a DocumentUid and an Operation, with
            // Status, RetryCount and LastAttemptAtUtc for bookkeeping. JobUid is assigned by the
            // caller.
            modelBuilder.Entity("Core.Persistence.Entities.CoreIndexingJobEntity", b =>
            {
                b.Property<Guid>("JobUid")
                    .HasColumnType("uuid")
                    .HasColumnName("job_uid");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<string>("DocumentUid")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("document_uid");

                b.Property<string>("IndexName")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("index_name");

                b.Property<DateTime?>("LastAttemptAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("last_attempt_at_utc");

                // Operation is a required string of at most 20 characters. Nothing restricts which
                // words it may hold.
                b.Property<string>("Operation")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("character varying(20)")
                    .HasColumnName("operation");

                // PayloadJson is jsonb; the 16000 in the model is not a database limit, because Up
                // creates the column as jsonb with no length.
                b.Property<string>("PayloadJson")
                    .HasMaxLength(16000)
                    .HasColumnType("jsonb")
                    .HasColumnName("payload_json");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.Property<int>("RetryCount")
                    .HasColumnType("integer")
                    .HasColumnName("retry_count");

                b.Property<string>("Status")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("character varying(50)")
                    .HasColumnName("status");

                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.HasKey("JobUid");

                b.HasIndex("CreatedAtUtc");

                // Leads with IndexName, then Status. Finding rows in one status for one index
                // seeks on it, but a status-only query across all indexes does not start with the
                // leading column.
                b.HasIndex("IndexName", "Status");

                b.HasIndex("TenantUid", "ProductArea");

                b.ToTable("indexing_jobs", "indexing");
            });

            // Outgoing messages with optional HTML and text bodies. MessageUid is caller-assigned,
            // and Channel is indexed on its own.
            modelBuilder.Entity("Core.Persistence.Entities.CoreMessageEntity", b =>
            {
                b.Property<Guid>("MessageUid")
                    .HasColumnType("uuid")
                    .HasColumnName("message_uid");

                // BodyHtml (20000) and BodyText (10000) are varchar with hard caps. PostgreSQL
                // rejects a longer body with an error rather than storing part of it.
                b.Property<string>("BodyHtml")
                    .HasMaxLength(20000)
                    .HasColumnType("character varying(20000)")
                    .HasColumnName("body_html");

                b.Property<string>("BodyText")
                    .HasMaxLength(10000)
                    .HasColumnType("character varying(10000)")
                    .HasColumnName("body_text");

                b.Property<string>("Channel")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("character varying(50)")
                    .HasColumnName("channel");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<string>("FromAddress")
                    .HasMaxLength(500)
                    .HasColumnType("character varying(500)")
                    .HasColumnName("from_address");

                b.Property<string>("MetadataJson")
                    .HasMaxLength(2000)
                    .HasColumnType("jsonb")
                    .HasColumnName("metadata_json");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.Property<string>("Subject")
                    .HasMaxLength(500)
                    .HasColumnType("character varying(500)")
                    .HasColumnName("subject");

                // TemplateKey is a nullable string with no foreign key to
                // messaging.message_templates, whose Key is unique only in combination with tenant
                // and product area.
                b.Property<string>("TemplateKey")
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("template_key");

                b.Property<string>("TemplateVariablesJson")
                    .HasMaxLength(4000)
                    .HasColumnType("jsonb")
                    .HasColumnName("template_variables_json");

                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                // ToAddress is required while FromAddress may be null; both allow up to 500
                // characters.
                b.Property<string>("ToAddress")
                    .IsRequired()
                    .HasMaxLength(500)
                    .HasColumnType("character varying(500)")
                    .HasColumnName("to_address");

                b.HasKey("MessageUid");

                b.HasIndex("Channel");

                b.HasIndex("TenantUid", "ProductArea", "CreatedAtUtc");

                b.ToTable("messages", "messaging");
            });

            // Message templates in messaging.message_templates. TemplateUid is caller-assigned.
            modelBuilder.Entity("Core.Persistence.Entities.CoreMessageTemplateEntity", b =>
            {
                b.Property<Guid>("TemplateUid")
                    .HasColumnType("uuid")
                    .HasColumnName("template_uid");

                b.Property<string>("BodyHtmlTemplate")
                    .HasMaxLength(20000)
                    .HasColumnType("character varying(20000)")
                    .HasColumnName("body_html_template");

                b.Property<string>("BodyTextTemplate")
                    .HasMaxLength(10000)
                    .HasColumnType("character varying(10000)")
                    .HasColumnName("body_text_template");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<string>("Key")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("key");

                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("name");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.Property<string>("SubjectTemplate")
                    .HasMaxLength(2000)
                    .HasColumnType("character varying(2000)")
                    .HasColumnName("subject_template");

                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                // UpdatedAtUtc is nullable here but non-nullable on notification templates.
                b.Property<DateTime?>("UpdatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("updated_at_utc");

                b.HasKey("TemplateUid");

                // Unique over tenant, product area and key. Both TenantUid and ProductArea are
                // nullable, and Up builds the index with NULLS NOT DISTINCT, so nulls compare as
                // equal. Two templates with null tenant, null area and key 'welcome' therefore
                // collide. Under PostgreSQL's default, nulls count as distinct and both rows would
                // be accepted.
                b.HasIndex("TenantUid", "ProductArea", "Key")
                    .IsUnique();

                b.ToTable("message_templates", "messaging");
            });

            // Categories identified by CategoryKey within a product area. Notifications and
            // notification templates carry the same CategoryKey string, but no foreign key links
            // them to this table.
            modelBuilder.Entity("Core.Persistence.Entities.CoreNotificationCategoryEntity", b =>
            {
                // No value generation is configured, so CategoryUid is set by the caller.
                b.Property<Guid>("CategoryUid")
                    .HasColumnType("uuid")
                    .HasColumnName("category_uid");

                b.Property<string>("CategoryKey")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("category_key");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                // DefaultChannelsJson is jsonb; the 500 in the model is not carried into the
                // column.
                b.Property<string>("DefaultChannelsJson")
                    .HasMaxLength(500)
                    .HasColumnType("jsonb")
                    .HasColumnName("default_channels_json");

                b.Property<string>("DefaultTemplateKey")
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("default_template_key");

                // MaxNotificationsInWindow and ThrottlingWindowSeconds are nullable integers
                // stored side by side. The model neither requires them to be set together nor
                // limits them to positive values.
                b.Property<int?>("MaxNotificationsInWindow")
                    .HasColumnType("integer")
                    .HasColumnName("max_notifications_in_window");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.Property<bool>("Required")
                    .HasColumnType("boolean")
                    .HasColumnName("required");

                b.Property<int?>("ThrottlingWindowSeconds")
                    .HasColumnType("integer")
                    .HasColumnName("throttling_window_seconds");

                b.HasKey("CategoryUid");

                // Unique over ProductArea and CategoryKey, and Up adds NULLS NOT DISTINCT. Among
                // rows with a null ProductArea, each CategoryKey can therefore appear only once.
                b.HasIndex("ProductArea", "CategoryKey")
                    .IsUnique();

                b.ToTable("notification_categories", "notifications");
            });

            // Delivery rows per notification and channel, tracking AttemptCount, LastAttemptAtUtc
            // and Status. NotificationUid is indexed but has no foreign key.
            modelBuilder.Entity("Core.Persistence.Entities.CoreNotificationDeliveryEntity", b =>
            {
                b.Property<Guid>("DeliveryUid")
                    .HasColumnType("uuid")
                    .HasColumnName("delivery_uid");

                // AttemptCount is a non-nullable integer without a default, so EF Core writes it
                // on every insert.
                b.Property<int>("AttemptCount")
                    .HasColumnType("integer")
                    .HasColumnName("attempt_count");

                // Channel is capped at 20 characters here and on notification templates, 50 on
                // messages and outbox records, and 32 on platform.notification_outbox. A value
                // that fits one table may be rejected by another.
                b.Property<string>("Channel")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("character varying(20)")
                    .HasColumnName("channel");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<DateTime?>("LastAttemptAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("last_attempt_at_utc");

                b.Property<string>("MetadataJson")
                    .HasMaxLength(2000)
                    .HasColumnType("jsonb")
                    .HasColumnName("metadata_json");

                b.Property<Guid>("NotificationUid")
                    .HasColumnType("uuid")
                    .HasColumnName("notification_uid");

                b.Property<string>("Status")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("character varying(50)")
                    .HasColumnName("status");

                b.HasKey("DeliveryUid");

                b.HasIndex("NotificationUid");

                // Channel, then Status: finds deliveries in one state for one channel.
                b.HasIndex("Channel", "Status");

                b.ToTable("notification_deliveries", "notifications");
            });

            modelBuilder.Entity("Core.Persistence.Entities.CoreNotificationEntity", b =>
            {
                // NotificationUid has no value generation; the inserting code assigns it.
                b.Property<Guid>("NotificationUid")
                    .HasColumnType("uuid")
                    .HasColumnName("notification_uid");

                // CategoryKey is required. The index below pairs it with CreatedAtUtc, so one
                // category's notifications can be read in time order.
                b.Property<string>("CategoryKey")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("category_key");

                b.Property<string>("ChannelPreferencesJson")
                    .HasMaxLength(2000)
                    .HasColumnType("jsonb")
                    .HasColumnName("channel_preferences_json");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<string>("PayloadJson")
                    .HasMaxLength(8000)
                    .HasColumnType("jsonb")
                    .HasColumnName("payload_json");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                // UserUid is a required varchar(100), as on in-app notifications, rather than a
                // uuid.
                b.Property<string>("UserUid")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("user_uid");

                b.HasKey("NotificationUid");

                b.HasIndex("CategoryKey", "CreatedAtUtc");

                // Tenant, product area, then user. A lookup by UserUid alone cannot seek on it,
                // unlike the in-app notification index, which leads with UserUid.
                b.HasIndex("TenantUid", "ProductArea", "UserUid");

                b.ToTable("notifications", "notifications");
            });

            // Preferences for a user, tenant and product area, with one row per combination
            // enforced by the unique index below. The four JSON columns are jsonb, so each must
            // parse as JSON if set.
            modelBuilder.Entity("Core.Persistence.Entities.CoreNotificationPreferencesEntity", b =>
            {
                b.Property<Guid>("PreferencesUid")
                    .HasColumnType("uuid")
                    .HasColumnName("preferences_uid");

                b.Property<string>("CategoryPreferencesJson")
                    .HasMaxLength(4000)
                    .HasColumnType("jsonb")
                    .HasColumnName("category_preferences_json");

                b.Property<string>("ChannelPreferencesJson")
                    .HasMaxLength(2000)
                    .HasColumnType("jsonb")
                    .HasColumnName("channel_preferences_json");

                b.Property<string>("DeviceTokensJson")
                    .HasMaxLength(4000)
                    .HasColumnType("jsonb")
                    .HasColumnName("device_tokens_json");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.Property<string>("QuietHoursJson")
                    .HasMaxLength(1000)
                    .HasColumnType("jsonb")
                    .HasColumnName("quiet_hours_json");

                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                // Only UpdatedAtUtc is kept; this entity has no CreatedAtUtc column.
                b.Property<DateTime>("UpdatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("updated_at_utc");

                b.Property<string>("UserUid")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("user_uid");

                b.HasKey("PreferencesUid");

                // Unique with NULLS NOT DISTINCT in Up. User U with null tenant and null area can
                // hold one row, and a second such row for U fails. A row for U under tenant T is a
                // different combination and succeeds.
                b.HasIndex("UserUid", "TenantUid", "ProductArea")
                    .IsUnique();

                b.ToTable("notification_preferences", "notifications");
            });

            // Schedule rows pair a NotificationUid with an ExecuteAtUtc time and a Status. No
            // foreign key links them to notifications.
            modelBuilder.Entity("Core.Persistence.Entities.CoreNotificationScheduleEntity", b =>
            {
                b.Property<Guid>("ScheduleUid")
                    .HasColumnType("uuid")
                    .HasColumnName("schedule_uid");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<DateTime>("ExecuteAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("execute_at_utc");

                b.Property<Guid>("NotificationUid")
                    .HasColumnType("uuid")
                    .HasColumnName("notification_uid");

                b.Property<string>("Status")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("character varying(50)")
                    .HasColumnName("status");

                b.HasKey("ScheduleUid");

                // Status comes before ExecuteAtUtc, so the equality column leads. A query for one
                // status with ExecuteAtUtc at or before a given time reads a single contiguous
                // index range.
                b.HasIndex("Status", "ExecuteAtUtc");

                b.ToTable("notification_schedules", "notifications");
            });

            // Notification templates per category and channel. TemplateUid is caller-assigned.
            modelBuilder.Entity("Core.Persistence.Entities.CoreNotificationTemplateEntity", b =>
            {
                b.Property<Guid>("TemplateUid")
                    .HasColumnType("uuid")
                    .HasColumnName("template_uid");

                // BodyTemplate (4000) and TitleTemplate (500) are varchar, so oversized text is
                // rejected by the column.
                b.Property<string>("BodyTemplate")
                    .HasMaxLength(4000)
                    .HasColumnType("character varying(4000)")
                    .HasColumnName("body_template");

                b.Property<string>("CategoryKey")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("category_key");

                b.Property<string>("Channel")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("character varying(20)")
                    .HasColumnName("channel");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<string>("MetadataJson")
                    .HasMaxLength(2000)
                    .HasColumnType("jsonb")
                    .HasColumnName("metadata_json");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.Property<string>("TitleTemplate")
                    .HasMaxLength(500)
                    .HasColumnType("character varying(500)")
                    .HasColumnName("title_template");

                b.Property<DateTime>("UpdatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("updated_at_utc");

                b.HasKey("TemplateUid");

                // Unique per tenant, area, category and channel, with NULLS NOT DISTINCT in Up. A
                // null-tenant, null-area template for category C on channel 'email' can exist
                // once, while the same category on 'sms' is a separate, allowed row.
                b.HasIndex("TenantUid", "ProductArea", "CategoryKey", "Channel")
                    .IsUnique();

                b.ToTable("notification_templates", "notifications");
            });

            // Push registrations in notifications.push_registrations. Here UserUid and TenantUid
            // are both required uuids, unlike the varchar user ids in the other notification
            // tables.
            modelBuilder.Entity("Core.Persistence.Entities.CorePushRegistrationEntity", b =>
            {
                b.Property<Guid>("PushRegistrationUid")
                    .HasColumnType("uuid")
                    .HasColumnName("push_registration_uid");

                b.Property<string>("AppIdentifier")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("app_identifier");

                b.Property<DateTime?>("LastSeenAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("last_seen_at_utc");

                b.Property<string>("Platform")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("character varying(50)")
                    .HasColumnName("platform");

                b.Property<string>("ProductCode")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_code");

                b.Property<DateTime>("RegisteredAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("registered_at_utc");

                b.Property<Guid>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                // Token is a required varchar(4000) with no index and no uniqueness, so the same
                // token can appear in several rows.
                b.Property<string>("Token")
                    .IsRequired()
                    .HasMaxLength(4000)
                    .HasColumnType("character varying(4000)")
                    .HasColumnName("token");

                b.Property<Guid>("UserUid")
                    .HasColumnType("uuid")
                    .HasColumnName("user_uid");

                b.HasKey("PushRegistrationUid");

                // Leads with AppIdentifier, then Platform: finds registrations for one app, or for
                // one app on one platform.
                b.HasIndex("AppIdentifier", "Platform");

                // Tenant, then user: lists one user's registrations within a tenant.
                b.HasIndex("TenantUid", "UserUid");

                b.ToTable("push_registrations", "notifications");
            });

            // Sessions in identity.sessions. SessionUid is generated by EF Core on add, since the
            // column has no database default.
            modelBuilder.Entity("Core.Persistence.Entities.CoreSessionEntity", b =>
            {
                b.Property<Guid>("SessionUid")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uuid")
                    .HasColumnName("session_uid");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                // DeviceInfo is unbounded, nullable text.
                b.Property<string>("DeviceInfo")
                    .HasColumnType("text")
                    .HasColumnName("device_info");

                // ExpiresAtUtc is required and indexed alone, so sessions on either side of a
                // cut-off time can be found by a range scan without filtering by user or tenant.
                b.Property<DateTime>("ExpiresAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("expires_at_utc");

                b.Property<string>("ProductCode")
                    .IsRequired()
                    .HasMaxLength(64)
                    .HasColumnType("character varying(64)")
                    .HasColumnName("product_code");

                b.Property<Guid>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.Property<Guid>("UserUid")
                    .HasColumnType("uuid")
                    .HasColumnName("user_uid");

                b.HasKey("SessionUid");

                b.HasIndex("ExpiresAtUtc");

                b.HasIndex("TenantUid");

                b.HasIndex("UserUid");

                b.ToTable("sessions", "identity");
            });

            // Tokens stored by TokenHash, with expiry, use time and failed-attempt tracking. Four
            // indexes cover lookups by hash, by tenant and user, by tenant and expiry, and by
            // tenant, user and purpose.
            modelBuilder.Entity("Core.Persistence.Entities.ExternalPasswordResetTokenEntity", b =>
            {
                // Same pattern as the grant key: ValueGeneratedOnAdd plus a uuidv7() default that
                // Up writes as DEFAULT (uuidv7()).
                b.Property<Guid>("TokenUid")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uuid")
                    .HasColumnName("token_uid")
                    .HasDefaultValueSql("uuidv7()");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<string>("DeliveryAddress")
                    .IsRequired()
                    .HasMaxLength(320)
                    .HasColumnType("character varying(320)")
                    .HasColumnName("delivery_address");

                b.Property<DateTime>("ExpiresAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("expires_at_utc");

                // Up gives the column DEFAULT 0, and the property is ValueGeneratedOnAdd. When the
                // property still holds 0, EF Core omits it and the database stores the same 0; any
                // other count is written as given.
                b.Property<int>("FailedAttemptCount")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("integer")
                    .HasColumnName("failed_attempt_count")
                    .HasDefaultValue(0);

                // LastFailedAttemptAtUtc and LockedUntilUtc are nullable. The columns alone impose
                // no lockout and have no rule linking them to FailedAttemptCount.
                b.Property<DateTime?>("LastFailedAttemptAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("last_failed_attempt_at_utc");

                b.Property<DateTime?>("LockedUntilUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("locked_until_utc");

                // The four PendingProvider columns are all nullable, so a row may carry none, some
                // or all of them. Email and user id share the 320-character cap also used by
                // DeliveryAddress.
                b.Property<string>("PendingProviderDisplayName")
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("pending_provider_display_name");

                b.Property<string>("PendingProviderEmail")
                    .HasMaxLength(320)
                    .HasColumnType("character varying(320)")
                    .HasColumnName("pending_provider_email");

                b.Property<string>("PendingProviderKey")
                    .HasMaxLength(64)
                    .HasColumnType("character varying(64)")
                    .HasColumnName("pending_provider_key");

                b.Property<string>("PendingProviderUserId")
                    .HasMaxLength(320)
                    .HasColumnType("character varying(320)")
                    .HasColumnName("pending_provider_user_id");

                b.Property<string>("ProductCode")
                    .IsRequired()
                    .HasMaxLength(64)
                    .HasColumnType("character varying(64)")
                    .HasColumnName("product_code");

                b.Property<string>("Purpose")
                    .IsRequired()
                    .HasMaxLength(64)
                    .HasColumnType("character varying(64)")
                    .HasColumnName("purpose");

                b.Property<Guid>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                // Required, at most 128 characters, and unique across every tenant and user
                // through the index below. Inserting a hash already present fails, whatever the
                // tenant, user or purpose.
                b.Property<string>("TokenHash")
                    .IsRequired()
                    .HasMaxLength(128)
                    .HasColumnType("character varying(128)")
                    .HasColumnName("token_hash");

                // UsedAtUtc is nullable. The two composite indexes below put it last, after tenant
                // and expiry, or after tenant, user and purpose. That order suits queries that fix
                // the earlier columns and then test UsedAtUtc, for example IS NULL.
                b.Property<DateTime?>("UsedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("used_at_utc");

                b.Property<Guid>("UserUid")
                    .HasColumnType("uuid")
                    .HasColumnName("user_uid");

                b.HasKey("TokenUid");

                b.HasIndex("TokenHash")
                    .IsUnique();

                b.HasIndex("TenantUid", "UserUid");

                b.HasIndex("TenantUid", "ExpiresAtUtc", "UsedAtUtc");

                // Up cuts this index's name to 63 characters, ending in purpose_~.
                b.HasIndex("TenantUid", "UserUid", "Purpose", "UsedAtUtc");

                b.ToTable("external_password_reset_tokens", "identity");
            });

            // One profile per user, tenant and product code, enforced by the unique index below.
            // The payload is required jsonb.
            modelBuilder.Entity("Core.Persistence.Entities.ExternalProfileEntity", b =>
            {
                // Generated by EF Core on add; the column has no database default.
                b.Property<Guid>("ExternalProfileUid")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uuid")
                    .HasColumnName("external_profile_uid");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<string>("ProductCode")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_code");

                // Maps to column profile_payload. Required jsonb with no length limit, so a null
                // payload fails the NOT NULL column.
                b.Property<string>("ProfilePayloadJson")
                    .IsRequired()
                    .HasColumnType("jsonb")
                    .HasColumnName("profile_payload");

                b.Property<Guid>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.Property<DateTime>("UpdatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("updated_at_utc");

                b.Property<Guid>("UserUid")
                    .HasColumnType("uuid")
                    .HasColumnName("user_uid");

                b.HasKey("ExternalProfileUid");

                b.HasIndex("ProductCode");

                b.HasIndex("TenantUid");

                b.HasIndex("UserUid");

                // All three columns are non-nullable, so uniqueness is plain: user U can hold one
                // profile for tenant T and product code P. Because UserUid is the leading column,
                // this index also serves lookups by user alone.
                b.HasIndex("UserUid", "TenantUid", "ProductCode")
                    .IsUnique();

                b.ToTable("external_profiles", "identity");
            });

            // One row per experiment, tenant, area and user, recording the VariantKey chosen.
            // ExperimentUid has no foreign key to experiments.
            modelBuilder.Entity("Core.Persistence.Entities.Features.ExperimentAssignmentEntity", b =>
            {
                // No value generation is configured, so AssignmentUid is set by the caller.
                b.Property<Guid>("AssignmentUid")
                    .HasColumnType("uuid")
                    .HasColumnName("assignment_uid");

                b.Property<DateTime>("AssignedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("assigned_at_utc");

                b.Property<Guid>("ExperimentUid")
                    .HasColumnType("uuid")
                    .HasColumnName("experiment_uid");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                // UserUid and VariantKey are required varchar(100). The database does not check
                // VariantKey against the experiment's VariantsJson.
                b.Property<string>("UserUid")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("user_uid");

                b.Property<string>("VariantKey")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("variant_key");

                b.HasKey("AssignmentUid");

                b.HasIndex("ExperimentUid");

                // Unique with NULLS NOT DISTINCT in Up. A user in an experiment with null tenant
                // and null area can be assigned once; a second row for that combination fails even
                // with a different VariantKey.
                b.HasIndex("ExperimentUid", "TenantUid", "ProductArea", "UserUid")
                    .IsUnique();

                b.ToTable("experiment_assignments", "features");
            });

            // Experiments in features.experiments. ExperimentUid is caller-assigned.
            modelBuilder.Entity("Core.Persistence.Entities.Features.ExperimentEntity", b =>
            {
                b.Property<Guid>("ExperimentUid")
                    .HasColumnType("uuid")
                    .HasColumnName("experiment_uid");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<string>("Key")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("key");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.Property<string>("Status")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("character varying(50)")
                    .HasColumnName("status");

                // TargetingRulesJson (8000 in the model) and VariantsJson (2000) are jsonb, so
                // both must parse as JSON, and neither length reaches the column.
                b.Property<string>("TargetingRulesJson")
                    .HasMaxLength(8000)
                    .HasColumnType("jsonb")
                    .HasColumnName("targeting_rules_json");

                b.Property<DateTime>("UpdatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("updated_at_utc");

                b.Property<string>("VariantsJson")
                    .HasMaxLength(2000)
                    .HasColumnType("jsonb")
                    .HasColumnName("variants_json");

                b.HasKey("ExperimentUid");

                // Key is unique across all experiments regardless of ProductArea. Report
                // definitions, by contrast, are unique per product area.
                b.HasIndex("Key")
                    .IsUnique();

                // ProductArea, then Status: lists one area's experiments in a given status.
                b.HasIndex("ProductArea", "Status");

                b.ToTable("experiments", "features");
            });

            // Exposure records in features.feature_exposures. ExposureUid is caller-assigned.
            modelBuilder.Entity("Core.Persistence.Entities.Features.FeatureExposureEntity", b =>
            {
                b.Property<Guid>("ExposureUid")
                    .HasColumnType("uuid")
                    .HasColumnName("exposure_uid");

                // One column holds either a flag key or an experiment key, so the row itself does
                // not say which kind it names. The index below pairs it with TimestampUtc for
                // time-ordered reads per key.
                b.Property<string>("FlagOrExperimentKey")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("flag_or_experiment_key");

                b.Property<string>("MetadataJson")
                    .HasMaxLength(2000)
                    .HasColumnType("jsonb")
                    .HasColumnName("metadata_json");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.Property<DateTime>("TimestampUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("timestamp_utc");

                b.Property<string>("UserUid")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("user_uid");

                // VariantOrValue is a nullable varchar(500) holding plain text, not JSON.
                b.Property<string>("VariantOrValue")
                    .HasMaxLength(500)
                    .HasColumnType("character varying(500)")
                    .HasColumnName("variant_or_value");

                b.HasKey("ExposureUid");

                b.HasIndex("FlagOrExperimentKey", "TimestampUtc");

                b.HasIndex("TenantUid", "ProductArea", "UserUid");

                b.ToTable("feature_exposures", "features");
            });

            // Feature flags in features.feature_flags, keyed by a caller-assigned FlagUid.
            modelBuilder.Entity("Core.Persistence.Entities.Features.FeatureFlagEntity", b =>
            {
                b.Property<Guid>("FlagUid")
                    .HasColumnType("uuid")
                    .HasColumnName("flag_uid");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<string>("DefaultValueJson")
                    .HasMaxLength(2000)
                    .HasColumnType("jsonb")
                    .HasColumnName("default_value_json");

                b.Property<string>("Description")
                    .HasMaxLength(500)
                    .HasColumnType("character varying(500)")
                    .HasColumnName("description");

                b.Property<string>("Key")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("key");

                // KillSwitch is a required boolean with its own index below.
                b.Property<bool>("KillSwitch")
                    .HasColumnType("boolean")
                    .HasColumnName("kill_switch");

                // Type is a required string of up to 50 characters. DefaultValueJson is jsonb, and
                // the database does not check that the JSON matches Type.
                b.Property<string>("Type")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("character varying(50)")
                    .HasColumnName("type");

                b.Property<DateTime>("UpdatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("updated_at_utc");

                b.HasKey("FlagUid");

                // Flag keys are unique across the whole table; flags carry no tenant or product
                // area column.
                b.HasIndex("Key")
                    .IsUnique();

                b.HasIndex("KillSwitch");

                b.ToTable("feature_flags", "features");
            });

            // Overrides point at a flag through FlagUid, which is indexed but has no foreign key.
            // They narrow by TenantUid, ProductArea and UserUid, all nullable.
            modelBuilder.Entity("Core.Persistence.Entities.Features.FeatureFlagOverrideEntity", b =>
            {
                b.Property<Guid>("OverrideUid")
                    .HasColumnType("uuid")
                    .HasColumnName("override_uid");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<Guid>("FlagUid")
                    .HasColumnType("uuid")
                    .HasColumnName("flag_uid");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.Property<string>("UserUid")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("user_uid");

                // ValueJson is jsonb, so it must parse as JSON; the 2000 in the model is not a
                // column limit.
                b.Property<string>("ValueJson")
                    .HasMaxLength(2000)
                    .HasColumnType("jsonb")
                    .HasColumnName("value_json");

                b.HasKey("OverrideUid");

                b.HasIndex("FlagUid");

                // No unique index spans FlagUid with tenant, area and user, so several overrides
                // for the same flag and target can coexist. The model does not say which one
                // applies.
                b.HasIndex("TenantUid", "ProductArea", "UserUid");

                b.ToTable("feature_flag_overrides", "features");
            });

            // Permissions keyed by their own string. There is no uuid surrogate key.
            modelBuilder.Entity("Core.Persistence.Entities.Identity.CoreIdentityPermissionEntity", b =>
            {
                // The primary key is the varchar(100) PermissionKey itself, so renaming a
                // permission means changing a primary key value.
                b.Property<string>("PermissionKey")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("permission_key");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<string>("Description")
                    .HasMaxLength(500)
                    .HasColumnType("character varying(500)")
                    .HasColumnName("description");

                b.HasKey("PermissionKey");

                b.ToTable("core_permissions", "identity");
            });

            // Roles keyed by the string RoleKey, with permissions listed in PermissionsJson rather
            // than a join table to core_permissions. auth.roles is a separate table keyed by uuid.
            modelBuilder.Entity("Core.Persistence.Entities.Identity.CoreIdentityRoleEntity", b =>
            {
                b.Property<string>("RoleKey")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("role_key");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<string>("Description")
                    .HasMaxLength(500)
                    .HasColumnType("character varying(500)")
                    .HasColumnName("description");

                // jsonb, so it must be valid JSON. The database does not check its entries against
                // core_permissions keys.
                b.Property<string>("PermissionsJson")
                    .HasMaxLength(4000)
                    .HasColumnType("jsonb")
                    .HasColumnName("permissions_json");

                b.HasKey("RoleKey");

                b.ToTable("core_roles", "identity");
            });

            // Users in identity.users, the target of the grants foreign key on user_uid. Up
            // creates neither this table nor the identity schema, so both must exist before Up
            // builds auth.grants.
            modelBuilder.Entity("Core.Persistence.Entities.IdentityUserEntity", b =>
            {
                // No value generation is configured, so the inserting code assigns UserUid.
                b.Property<Guid>("UserUid")
                    .HasColumnType("uuid")
                    .HasColumnName("user_uid");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<string>("DisplayName")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("display_name");

                // EmailAddress and Username are nullable and have no index or uniqueness in this
                // model, so two users may share either.
                b.Property<string>("EmailAddress")
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("email_address");

                b.Property<string>("FirstName")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("first_name");

                b.Property<bool>("IsActive")
                    .HasColumnType("boolean")
                    .HasColumnName("is_active");

                b.Property<string>("LastName")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("last_name");

                // PasswordHash is nullable, so a user row may have none. Its 255-character cap is
                // enforced by the column.
                b.Property<string>("PasswordHash")
                    .HasMaxLength(255)
                    .HasColumnType("character varying(255)")
                    .HasColumnName("password_hash");

                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.Property<DateTime>("UpdatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("updated_at_utc");

                b.Property<string>("UserType")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("character varying(50)")
                    .HasColumnName("user_type");

                b.Property<string>("Username")
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("username");

                b.HasKey("UserUid");

                // TenantUid and UserType are each indexed alone; TenantUid is nullable and has no
                // foreign key to tenancy.tenants.
                b.HasIndex("TenantUid");

                b.HasIndex("UserType");

                b.ToTable("users", "identity");
            });

            // Received webhook events. There is no uniqueness beyond the caller-assigned EventUid,
            // so rows sharing Provider and EventType are all kept. Compare
            // billing_processed_webhook_events, which is unique on Provider and EventId.
            modelBuilder.Entity("Core.Persistence.Entities.InboundWebhookEventEntity", b =>
            {
                b.Property<Guid>("EventUid")
                    .HasColumnType("uuid")
                    .HasColumnName("event_uid");

                b.Property<string>("EventType")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("event_type");

                b.Property<string>("PayloadJson")
                    .HasMaxLength(8000)
                    .HasColumnType("jsonb")
                    .HasColumnName("payload_json");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.Property<string>("Provider")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("provider");

                b.Property<DateTime>("ReceivedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("received_at_utc");

                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.HasKey("EventUid");

                // Provider, then EventType: finds one provider's events, or one provider's events
                // of a type.
                b.HasIndex("Provider", "EventType");

                // Up cuts this name to 63 characters, ending in received_at_~.
                b.HasIndex("TenantUid", "ProductArea", "ReceivedAtUtc");

                b.ToTable("inbound_webhook_events", "webhooks");
            });

            // Dead-letter rows keep a job's type, payload and error. The JobUid index is not
            // unique and there is no foreign key to jobs.jobs, so the same job id can appear in
            // several rows.
            modelBuilder.Entity("Core.Persistence.Entities.Jobs.CoreDeadLetterJobEntity", b =>
            {
                b.Property<Guid>("DeadLetterUid")
                    .HasColumnType("uuid")
                    .HasColumnName("dead_letter_uid");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<string>("ErrorMessage")
                    .HasMaxLength(2000)
                    .HasColumnType("character varying(2000)")
                    .HasColumnName("error_message");

                // ErrorStack is unbounded text, while ErrorMessage is capped at 2000 characters.
                b.Property<string>("ErrorStack")
                    .HasColumnType("text")
                    .HasColumnName("error_stack");

                b.Property<DateTime>("FailedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("failed_at_utc");

                b.Property<string>("JobType")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("job_type");

                b.Property<Guid>("JobUid")
                    .HasColumnType("uuid")
                    .HasColumnName("job_uid");

                b.Property<string>("PayloadJson")
                    .HasMaxLength(16000)
                    .HasColumnType("jsonb")
                    .HasColumnName("payload_json");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.HasKey("DeadLetterUid");

                // FailedAtUtc alone supports range reads by failure time across tenants.
                b.HasIndex("FailedAtUtc");

                b.HasIndex("JobUid");

                b.HasIndex("TenantUid", "ProductArea", "JobType");

                b.ToTable("dead_letter_jobs", "jobs");
            });

            // Queue rows with dedupe, locking, retry and priority columns. JobUid is assigned by
            // the caller.
            modelBuilder.Entity("Core.Persistence.Entities.Jobs.CoreJobEntity", b =>
            {
                b.Property<Guid>("JobUid")
                    .HasColumnType("uuid")
                    .HasColumnName("job_uid");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                // DedupeKey is nullable and its index below is not unique, so the database never
                // rejects a duplicate key. DedupeWindowSeconds is a nullable integer stored beside
                // it. Any check combining the two rests on code that reads both.
                b.Property<string>("DedupeKey")
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("dedupe_key");

                b.Property<int?>("DedupeWindowSeconds")
                    .HasColumnType("integer")
                    .HasColumnName("dedupe_window_seconds");

                b.Property<string>("JobType")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("job_type");

                // LockedAtUtc and LockedByWorkerId are nullable and set independently. No
                // constraint requires both or neither.
                b.Property<DateTime?>("LockedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("locked_at_utc");

                b.Property<string>("LockedByWorkerId")
                    .HasMaxLength(500)
                    .HasColumnType("character varying(500)")
                    .HasColumnName("locked_by_worker_id");

                // MaxRetries and RetryCount are non-nullable integers with no check keeping
                // RetryCount at or below MaxRetries.
                b.Property<int>("MaxRetries")
                    .HasColumnType("integer")
                    .HasColumnName("max_retries");

                b.Property<DateTime?>("NextAttemptAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("next_attempt_at_utc");

                b.Property<string>("PayloadJson")
                    .HasMaxLength(16000)
                    .HasColumnType("jsonb")
                    .HasColumnName("payload_json");

                // Priority is a string of up to 20 characters, not a number. Ordering by this
                // column sorts alphabetically, for example 'high' before 'low' before 'normal'.
                b.Property<string>("Priority")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("character varying(20)")
                    .HasColumnName("priority");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.Property<int>("RetryCount")
                    .HasColumnType("integer")
                    .HasColumnName("retry_count");

                b.Property<string>("Status")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("character varying(50)")
                    .HasColumnName("status");

                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.Property<DateTime>("UpdatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("updated_at_utc");

                b.HasKey("JobUid");

                b.HasIndex("DedupeKey");

                // Status, then NextAttemptAtUtc: a poll for one status with NextAttemptAtUtc up to
                // the current time reads a single index range. Rows with a null NextAttemptAtUtc
                // sort last within each status in ascending order.
                b.HasIndex("Status", "NextAttemptAtUtc");

                b.HasIndex("TenantUid", "ProductArea", "JobType");

                b.ToTable("jobs", "jobs");
            });

            // Recurring job definitions in jobs.recurring_jobs. RecurringUid is caller-assigned.
            modelBuilder.Entity("Core.Persistence.Entities.Jobs.CoreRecurringJobEntity", b =>
            {
                b.Property<Guid>("RecurringUid")
                    .HasColumnType("uuid")
                    .HasColumnName("recurring_uid");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                // CronExpression is required and capped at 100 characters. The database stores it
                // as text and does not check its syntax.
                b.Property<string>("CronExpression")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("cron_expression");

                b.Property<bool>("IsEnabled")
                    .HasColumnType("boolean")
                    .HasColumnName("is_enabled");

                b.Property<string>("JobType")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("job_type");

                b.Property<DateTime?>("LastRunAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("last_run_at_utc");

                b.Property<string>("PayloadJson")
                    .HasMaxLength(16000)
                    .HasColumnType("jsonb")
                    .HasColumnName("payload_json");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.Property<DateTime>("UpdatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("updated_at_utc");

                b.HasKey("RecurringUid");

                // IsEnabled, then LastRunAtUtc: enabled rows can be read ordered by last run, with
                // null LastRunAtUtc values at the end in ascending order.
                b.HasIndex("IsEnabled", "LastRunAtUtc");

                b.HasIndex("TenantUid", "ProductArea");

                b.ToTable("recurring_jobs", "jobs");
            });

            // Rows link an identifier made of tenant, source product area, user kind and a string
            // user id to a uuid PrincipalUid. Uniqueness covers those four columns.
            modelBuilder.Entity("Core.Persistence.Entities.LegacyUserLinkEntity", b =>
            {
                // ValueGeneratedOnAdd plus a uuidv7() default, which Up writes as DEFAULT
                // (uuidv7()).
                b.Property<Guid>("LegacyUserLinkUid")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uuid")
                    .HasColumnName("legacy_user_link_uid")
                    .HasDefaultValueSql("uuidv7()");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<string>("LegacyEmailAddress")
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("legacy_email_address");

                b.Property<int>("LegacyTenantId")
                    .HasColumnType("integer")
                    .HasColumnName("legacy_tenant_id");

                // LegacyUserId is a required string of up to 128 characters, whereas consumer
                // identity links use an integer id.
                b.Property<string>("LegacyUserId")
                    .IsRequired()
                    .HasMaxLength(128)
                    .HasColumnType("character varying(128)")
                    .HasColumnName("legacy_user_id");

                b.Property<string>("LegacyUserKind")
                    .IsRequired()
                    .HasMaxLength(64)
                    .HasColumnType("character varying(64)")
                    .HasColumnName("legacy_user_kind");

                b.Property<string>("LegacyUsername")
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("legacy_username");

                b.Property<string>("MigrationState")
                    .IsRequired()
                    .HasMaxLength(64)
                    .HasColumnType("character varying(64)")
                    .HasColumnName("migration_state");

                b.Property<string>("PrimaryProvider")
                    .HasMaxLength(64)
                    .HasColumnType("character varying(64)")
                    .HasColumnName("primary_provider");

                b.Property<Guid>("PrincipalUid")
                    .HasColumnType("uuid")
                    .HasColumnName("principal_uid");

                b.Property<string>("SourceProductArea")
                    .IsRequired()
                    .HasMaxLength(64)
                    .HasColumnType("character varying(64)")
                    .HasColumnName("source_product_area");

                b.Property<Guid>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.Property<DateTime>("UpdatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("updated_at_utc");

                b.HasKey("LegacyUserLinkUid");

                b.HasIndex("TenantUid", "LegacyEmailAddress");

                b.HasIndex("TenantUid", "PrincipalUid");

                // All four columns are non-nullable, so the rule is exact. (T, A, K, '123') can
                // exist once; the same id under a different kind or source area is a separate,
                // allowed row.
                b.HasIndex("TenantUid", "SourceProductArea", "LegacyUserKind", "LegacyUserId")
                    .IsUnique();

                b.ToTable("legacy_user_links", "identity");
            });

            // Localization strings per product area, key and language. ResourceUid is
            // caller-assigned.
            modelBuilder.Entity("Core.Persistence.Entities.Localization.LocalizationResourceEntity", b =>
            {
                b.Property<Guid>("ResourceUid")
                    .HasColumnType("uuid")
                    .HasColumnName("resource_uid");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<string>("Key")
                    .IsRequired()
                    .HasMaxLength(500)
                    .HasColumnType("character varying(500)")
                    .HasColumnName("key");

                b.Property<string>("LanguageCode")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("character varying(20)")
                    .HasColumnName("language_code");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.Property<DateTime>("UpdatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("updated_at_utc");

                // Value is required, unbounded text.
                b.Property<string>("Value")
                    .IsRequired()
                    .HasColumnType("text")
                    .HasColumnName("value");

                b.HasKey("ResourceUid");

                // Unique over ProductArea, Key and LanguageCode, with NULLS NOT DISTINCT in Up.
                // With a null area, key 'greeting' in language 'en' can appear once.
                b.HasIndex("ProductArea", "Key", "LanguageCode")
                    .IsUnique();

                b.ToTable("localization_resources", "localization");
            });

            // Same columns as localization resources plus a nullable TenantUid. Uniqueness is
            // extended to include the tenant.
            modelBuilder.Entity("Core.Persistence.Entities.Localization.TenantLocalizationOverrideEntity", b =>
            {
                b.Property<Guid>("OverrideUid")
                    .HasColumnType("uuid")
                    .HasColumnName("override_uid");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<string>("Key")
                    .IsRequired()
                    .HasMaxLength(500)
                    .HasColumnType("character varying(500)")
                    .HasColumnName("key");

                b.Property<string>("LanguageCode")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("character varying(20)")
                    .HasColumnName("language_code");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.Property<DateTime>("UpdatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("updated_at_utc");

                b.Property<string>("Value")
                    .IsRequired()
                    .HasColumnType("text")
                    .HasColumnName("value");

                b.HasKey("OverrideUid");

                // Unique per tenant, area, key and language. NULLS NOT DISTINCT in Up makes a null
                // tenant count as one value, so only one null-tenant override can exist for a
                // given area, key and language.
                b.HasIndex("TenantUid", "ProductArea", "Key", "LanguageCode")
                    .IsUnique();

                b.ToTable("tenant_localization_overrides", "localization");
            });

            // Outbox records with a required jsonb payload, a Status and a RetryCount. OutboxUid
            // is caller-assigned.
            modelBuilder.Entity("Core.Persistence.Entities.OutboxRecordEntity", b =>
            {
                b.Property<Guid>("OutboxUid")
                    .HasColumnType("uuid")
                    .HasColumnName("outbox_uid");

                b.Property<string>("Channel")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("character varying(50)")
                    .HasColumnName("channel");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<DateTime?>("LastAttemptAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("last_attempt_at_utc");

                b.Property<string>("OperationType")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("operation_type");

                // Required, unlike most jsonb columns here, so a null payload fails the NOT NULL
                // column. The 16000 in the model is not a column limit.
                b.Property<string>("PayloadJson")
                    .IsRequired()
                    .HasMaxLength(16000)
                    .HasColumnType("jsonb")
                    .HasColumnName("payload_json");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.Property<int>("RetryCount")
                    .HasColumnType("integer")
                    .HasColumnName("retry_count");

                b.Property<string>("Status")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("character varying(50)")
                    .HasColumnName("status");

                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.HasKey("OutboxUid");

                b.HasIndex("Channel", "OperationType");

                // Status, then CreatedAtUtc: reads the rows in one status oldest first.
                b.HasIndex("Status", "CreatedAtUtc");

                b.HasIndex("TenantUid", "ProductArea");

                b.ToTable("outbox_records", "outbox");
            });

            // Checkout sessions in platform.billing_checkout_sessions. Every column is
            // non-nullable, and SessionId is unique.
            modelBuilder.Entity("Core.Persistence.Entities.Platform.BillingCheckoutSessionEntity", b =>
            {
                b.Property<Guid>("BillingCheckoutSessionUid")
                    .HasColumnType("uuid")
                    .HasColumnName("billing_checkout_session_uid");

                b.Property<string>("CancelUrl")
                    .IsRequired()
                    .HasMaxLength(1024)
                    .HasColumnType("character varying(1024)")
                    .HasColumnName("cancel_url");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<string>("Email")
                    .IsRequired()
                    .HasMaxLength(320)
                    .HasColumnType("character varying(320)")
                    .HasColumnName("email");

                b.Property<string>("PlanCode")
                    .IsRequired()
                    .HasMaxLength(64)
                    .HasColumnType("character varying(64)")
                    .HasColumnName("plan_code");

                b.Property<string>("ProductArea")
                    .IsRequired()
                    .HasMaxLength(64)
                    .HasColumnType("character varying(64)")
                    .HasColumnName("product_area");

                b.Property<string>("Provider")
                    .IsRequired()
                    .HasMaxLength(32)
                    .HasColumnType("character varying(32)")
                    .HasColumnName("provider");

                // SessionId is unique across all providers, not per provider. Two providers
                // issuing the same id would collide on insert.
                b.Property<string>("SessionId")
                    .IsRequired()
                    .HasMaxLength(128)
                    .HasColumnType("character varying(128)")
                    .HasColumnName("session_id");

                b.Property<string>("Status")
                    .IsRequired()
                    .HasMaxLength(64)
                    .HasColumnType("character varying(64)")
                    .HasColumnName("status");

                b.Property<string>("SuccessUrl")
                    .IsRequired()
                    .HasMaxLength(1024)
                    .HasColumnType("character varying(1024)")
                    .HasColumnName("success_url");

                // TenantUid is a required string of up to 256 characters here, not a uuid as in
                // the tenant-scoped tables. Comparing it with a uuid tenant column needs a cast.
                b.Property<string>("TenantUid")
                    .IsRequired()
                    .HasMaxLength(256)
                    .HasColumnType("character varying(256)")
                    .HasColumnName("tenant_uid");

                b.Property<DateTime>("UpdatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("updated_at_utc");

                b.HasKey("BillingCheckoutSessionUid");

                b.HasIndex("SessionId")
                    .IsUnique();

                b.HasIndex("TenantUid", "CreatedAtUtc");

                b.ToTable("billing_checkout_sessions", "platform");
            });

            // Processed webhook events for billing. The unique Provider plus EventId index makes a
            // second insert of the same pair fail with a unique violation.
            modelBuilder.Entity("Core.Persistence.Entities.Platform.BillingProcessedWebhookEventEntity", b =>
            {
                b.Property<Guid>("BillingProcessedWebhookEventUid")
                    .HasColumnType("uuid")
                    .HasColumnName("billing_processed_webhook_event_uid");

                b.Property<string>("EventId")
                    .IsRequired()
                    .HasMaxLength(128)
                    .HasColumnType("character varying(128)")
                    .HasColumnName("event_id");

                b.Property<string>("EventType")
                    .IsRequired()
                    .HasMaxLength(128)
                    .HasColumnType("character varying(128)")
                    .HasColumnName("event_type");

                // PayloadHash is nullable and not indexed, so it plays no part in rejecting
                // repeats.
                b.Property<string>("PayloadHash")
                    .HasMaxLength(128)
                    .HasColumnType("character varying(128)")
                    .HasColumnName("payload_hash");

                b.Property<DateTime>("ProcessedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("processed_at_utc");

                b.Property<string>("Provider")
                    .IsRequired()
                    .HasMaxLength(32)
                    .HasColumnType("character varying(32)")
                    .HasColumnName("provider");

                // TenantUid is an optional string here, while the checkout and subscription tables
                // require it.
                b.Property<string>("TenantUid")
                    .HasMaxLength(256)
                    .HasColumnType("character varying(256)")
                    .HasColumnName("tenant_uid");

                b.HasKey("BillingProcessedWebhookEventUid");

                // Provider P with event id E can be recorded once; the same E from a different
                // provider is a separate, allowed row.
                b.HasIndex("Provider", "EventId")
                    .IsUnique();

                // Provider, then ProcessedAtUtc: reads one provider's processed events in time
                // order.
                b.HasIndex("Provider", "ProcessedAtUtc");

                b.ToTable("billing_processed_webhook_events", "platform");
            });

            // Subscription state keyed by a caller-assigned uuid. The unique index on TenantUid
            // allows one row per tenant string.
            modelBuilder.Entity("Core.Persistence.Entities.Platform.BillingSubscriptionStateEntity", b =>
            {
                b.Property<Guid>("BillingSubscriptionStateUid")
                    .HasColumnType("uuid")
                    .HasColumnName("billing_subscription_state_uid");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<string>("EntitlementState")
                    .IsRequired()
                    .HasMaxLength(64)
                    .HasColumnType("character varying(64)")
                    .HasColumnName("entitlement_state");

                b.Property<string>("LastEventType")
                    .IsRequired()
                    .HasMaxLength(128)
                    .HasColumnType("character varying(128)")
                    .HasColumnName("last_event_type");

                b.Property<string>("PlanCode")
                    .IsRequired()
                    .HasMaxLength(64)
                    .HasColumnType("character varying(64)")
                    .HasColumnName("plan_code");

                b.Property<string>("ProductArea")
                    .IsRequired()
                    .HasMaxLength(64)
                    .HasColumnType("character varying(64)")
                    .HasColumnName("product_area");

                b.Property<string>("Provider")
                    .IsRequired()
                    .HasMaxLength(32)
                    .HasColumnType("character varying(32)")
                    .HasColumnName("provider");

                b.Property<string>("Status")
                    .IsRequired()
                    .HasMaxLength(64)
                    .HasColumnType("character varying(64)")
                    .HasColumnName("status");

                // SubscriptionId is the only nullable value column here apart from the key's
                // generation; every other column is required.
                b.Property<string>("SubscriptionId")
                    .HasMaxLength(128)
                    .HasColumnType("character varying(128)")
                    .HasColumnName("subscription_id");

                b.Property<string>("TenantUid")
                    .IsRequired()
                    .HasMaxLength(256)
                    .HasColumnType("character varying(256)")
                    .HasColumnName("tenant_uid");

                b.Property<DateTime>("UpdatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("updated_at_utc");

                b.HasKey("BillingSubscriptionStateUid");

                // Unique on TenantUid alone, so a tenant cannot hold two rows even with different
                // ProductArea or Provider values.
                b.HasIndex("TenantUid")
                    .IsUnique();

                // ProductArea, then UpdatedAtUtc: reads one area's states ordered by last update.
                b.HasIndex("ProductArea", "UpdatedAtUtc");

                b.ToTable("billing_subscription_states", "platform");
            });

            // Queued contact submissions in platform.contact_intake_queue. ContactIntakeUid is
            // caller-assigned.
            modelBuilder.Entity("Core.Persistence.Entities.Platform.ContactIntakeQueueEntity", b =>
            {
                b.Property<Guid>("ContactIntakeUid")
                    .HasColumnType("uuid")
                    .HasColumnName("contact_intake_uid");

                b.Property<int>("AttemptCount")
                    .HasColumnType("integer")
                    .HasColumnName("attempt_count");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                // Message and Notes are both required, unbounded text, so every insert must supply
                // non-null values for both.
                b.Property<string>("Message")
                    .IsRequired()
                    .HasColumnType("text")
                    .HasColumnName("message");

                b.Property<string>("Notes")
                    .IsRequired()
                    .HasColumnType("text")
                    .HasColumnName("notes");

                // ProcessedAtUtc is the one nullable timestamp. CreatedAtUtc and UpdatedAtUtc are
                // always written.
                b.Property<DateTime?>("ProcessedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("processed_at_utc");

                b.Property<string>("ProductAreaCode")
                    .IsRequired()
                    .HasMaxLength(64)
                    .HasColumnType("character varying(64)")
                    .HasColumnName("product_area_code");

                b.Property<string>("SenderEmail")
                    .IsRequired()
                    .HasMaxLength(320)
                    .HasColumnType("character varying(320)")
                    .HasColumnName("sender_email");

                b.Property<string>("SenderName")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("sender_name");

                b.Property<string>("SourceHost")
                    .HasMaxLength(256)
                    .HasColumnType("character varying(256)")
                    .HasColumnName("source_host");

                b.Property<string>("Status")
                    .IsRequired()
                    .HasMaxLength(64)
                    .HasColumnType("character varying(64)")
                    .HasColumnName("status");

                b.Property<string>("Subject")
                    .IsRequired()
                    .HasMaxLength(300)
                    .HasColumnType("character varying(300)")
                    .HasColumnName("subject");

                b.Property<DateTime>("UpdatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("updated_at_utc");

                b.HasKey("ContactIntakeUid");

                // Status, then CreatedAtUtc: reads rows in one status oldest first.
                b.HasIndex("Status", "CreatedAtUtc");

                b.ToTable("contact_intake_queue", "platform");
            });

            // Rows in platform.notification_outbox. This is one of three entities with a foreign
            // key: TenantUid refers to tenancy.tenants with Restrict.
            modelBuilder.Entity("Core.Persistence.Entities.Platform.PlatformNotificationOutboxEntity", b =>
            {
                // Has a uuidv7() default but no ValueGeneratedOnAdd. EF Core therefore sends the
                // property's value on every insert, and the database default fills the key only
                // for inserts that leave the column out, such as raw SQL.
                b.Property<Guid>("NotificationOutboxUid")
                    .HasColumnType("uuid")
                    .HasColumnName("notification_outbox_uid")
                    .HasDefaultValueSql("uuidv7()");

                // AttemptCount is a non-nullable integer with no default, written by EF Core on
                // every insert.
                b.Property<int>("AttemptCount")
                    .HasColumnType("integer")
                    .HasColumnName("attempt_count");

                b.Property<string>("Channel")
                    .IsRequired()
                    .HasMaxLength(32)
                    .HasColumnType("character varying(32)")
                    .HasColumnName("channel");

                b.Property<DateTime?>("CompletedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("completed_at_utc");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<DateTime>("ExecuteAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("execute_at_utc");

                // FailureReason is required text, so a row must hold a non-null value here from
                // its first insert.
                b.Property<string>("FailureReason")
                    .IsRequired()
                    .HasColumnType("text")
                    .HasColumnName("failure_reason");

                b.Property<DateTime?>("LastAttemptAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("last_attempt_at_utc");

                // LegacyProductRowId is a nullable bigint with no index or foreign key.
                b.Property<long?>("LegacyProductRowId")
                    .HasColumnType("bigint")
                    .HasColumnName("legacy_product_row_id");

                b.Property<Guid?>("NotificationBatchUid")
                    .HasColumnType("uuid")
                    .HasColumnName("notification_batch_uid");

                b.Property<string>("NotificationKind")
                    .HasMaxLength(128)
                    .HasColumnType("character varying(128)")
                    .HasColumnName("notification_kind");

                b.Property<string>("PayloadJson")
                    .IsRequired()
                    .HasColumnType("jsonb")
                    .HasColumnName("payload_json");

                b.Property<string>("ProductArea")
                    .IsRequired()
                    .HasMaxLength(64)
                    .HasColumnType("character varying(64)")
                    .HasColumnName("product_area");

                // ProviderMessageId is required (256 characters) while StartedAtUtc and
                // CompletedAtUtc are nullable, so rows must carry a ProviderMessageId value from
                // the first insert.
                b.Property<string>("ProviderMessageId")
                    .IsRequired()
                    .HasMaxLength(256)
                    .HasColumnType("character varying(256)")
                    .HasColumnName("provider_message_id");

                b.Property<string>("SourceSystem")
                    .HasMaxLength(64)
                    .HasColumnType("character varying(64)")
                    .HasColumnName("source_system");

                b.Property<DateTime?>("StartedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("started_at_utc");

                b.Property<string>("Status")
                    .IsRequired()
                    .HasMaxLength(32)
                    .HasColumnType("character varying(32)")
                    .HasColumnName("status");

                // A required uuid. Under the relationship block below, it must match an existing
                // tenants row, and that tenant cannot be deleted while this row remains.
                b.Property<Guid>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.HasKey("NotificationOutboxUid");

                // Status, then ExecuteAtUtc: one status's rows due by a given time form a single
                // index range.
                b.HasIndex("Status", "ExecuteAtUtc");

                b.HasIndex("TenantUid", "CreatedAtUtc");

                b.ToTable("notification_outbox", "platform");
            });

            // Analytics events in reporting.analytics_events. EventUid is caller-assigned.
            modelBuilder.Entity("Core.Persistence.Entities.Reporting.AnalyticsEventEntity", b =>
            {
                b.Property<Guid>("EventUid")
                    .HasColumnType("uuid")
                    .HasColumnName("event_uid");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                // EventTimestampUtc is kept apart from CreatedAtUtc, and EventTimestampUtc is the
                // column with the standalone index below.
                b.Property<DateTime>("EventTimestampUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("event_timestamp_utc");

                b.Property<string>("EventType")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("event_type");

                b.Property<string>("PayloadJson")
                    .HasMaxLength(8000)
                    .HasColumnType("jsonb")
                    .HasColumnName("payload_json");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.HasKey("EventUid");

                b.HasIndex("EventTimestampUtc");

                b.HasIndex("TenantUid", "ProductArea", "EventType");

                b.ToTable("analytics_events", "reporting");
            });

            // Metric samples in reporting.analytics_metrics. MetricUid is caller-assigned.
            modelBuilder.Entity("Core.Persistence.Entities.Reporting.AnalyticsMetricEntity", b =>
            {
                b.Property<Guid>("MetricUid")
                    .HasColumnType("uuid")
                    .HasColumnName("metric_uid");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                // DimensionsJson is jsonb, so it must parse as JSON; the 2000 in the model does
                // not reach the column.
                b.Property<string>("DimensionsJson")
                    .HasMaxLength(2000)
                    .HasColumnType("jsonb")
                    .HasColumnName("dimensions_json");

                b.Property<string>("MetricKey")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("metric_key");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.Property<DateTime>("TimestampUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("timestamp_utc");

                // Value is double precision, so it holds fractional numbers with binary rounding.
                // For example, 0.1 + 0.2 computed in the database is not exactly 0.3.
                b.Property<double>("Value")
                    .HasColumnType("double precision")
                    .HasColumnName("value");

                b.HasKey("MetricUid");

                b.HasIndex("TimestampUtc");

                b.HasIndex("TenantUid", "ProductArea", "MetricKey");

                b.ToTable("analytics_metrics", "reporting");
            });

            // Report definitions in reporting.report_definitions. ReportUid is caller-assigned.
            modelBuilder.Entity("Core.Persistence.Entities.Reporting.ReportDefinitionEntity", b =>
            {
                b.Property<Guid>("ReportUid")
                    .HasColumnType("uuid")
                    .HasColumnName("report_uid");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<string>("Description")
                    .HasMaxLength(2000)
                    .HasColumnType("character varying(2000)")
                    .HasColumnName("description");

                b.Property<string>("Key")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("key");

                b.Property<string>("ParametersJson")
                    .HasMaxLength(4000)
                    .HasColumnType("jsonb")
                    .HasColumnName("parameters_json");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                // QueryDefinitionJson, ParametersJson and ScheduleJson are jsonb, so each must
                // parse as JSON; none of their lengths in the model reaches the column.
                b.Property<string>("QueryDefinitionJson")
                    .HasMaxLength(8000)
                    .HasColumnType("jsonb")
                    .HasColumnName("query_definition_json");

                b.Property<string>("ScheduleJson")
                    .HasMaxLength(1000)
                    .HasColumnType("jsonb")
                    .HasColumnName("schedule_json");

                b.Property<string>("Title")
                    .IsRequired()
                    .HasMaxLength(500)
                    .HasColumnType("character varying(500)")
                    .HasColumnName("title");

                b.Property<DateTime>("UpdatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("updated_at_utc");

                b.HasKey("ReportUid");

                // Unique per product area, with NULLS NOT DISTINCT in Up. Key 'monthly' can exist
                // once with a null area and once in each named area.
                b.HasIndex("ProductArea", "Key")
                    .IsUnique();

                b.ToTable("report_definitions", "reporting");
            });

            // Report instances in reporting.report_instances. InstanceUid is caller-assigned.
            modelBuilder.Entity("Core.Persistence.Entities.Reporting.ReportInstanceEntity", b =>
            {
                b.Property<Guid>("InstanceUid")
                    .HasColumnType("uuid")
                    .HasColumnName("instance_uid");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<string>("ParametersJson")
                    .HasMaxLength(4000)
                    .HasColumnType("jsonb")
                    .HasColumnName("parameters_json");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                // ReportUid is required but has no foreign key, so deleting a definition leaves
                // its instances in place.
                b.Property<Guid>("ReportUid")
                    .HasColumnType("uuid")
                    .HasColumnName("report_uid");

                b.Property<string>("Status")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("character varying(50)")
                    .HasColumnName("status");

                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.HasKey("InstanceUid");

                b.HasIndex("CreatedAtUtc");

                // Tenant, product area, then report: lists one tenant's instances of a report
                // within an area.
                b.HasIndex("TenantUid", "ProductArea", "ReportUid");

                b.ToTable("report_instances", "reporting");
            });

            // Tenants in tenancy.tenants, keyed by TenantId rather than TenantUid. This table is
            // the principal for the grants and notification_outbox foreign keys. Up creates
            // neither this table nor the tenancy schema, so both must exist before Up runs.
            modelBuilder.Entity("Core.Persistence.Entities.TenantEntity", b =>
            {
                // No value generation is configured, so the inserting code assigns TenantId.
                b.Property<Guid>("TenantId")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_id");

                b.Property<bool>("ApiAccessEnabled")
                    .HasColumnType("boolean")
                    .HasColumnName("api_access_enabled");

                b.Property<string>("DisplayName")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("display_name");

                b.Property<bool>("IsActive")
                    .HasColumnType("boolean")
                    .HasColumnName("is_active");

                b.Property<DateTime>("RevisionDateTimeUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("revision_date_time_utc");

                b.Property<string>("TenantCode")
                    .HasMaxLength(64)
                    .HasColumnType("character varying(64)")
                    .HasColumnName("tenant_code");

                // TenantNumber is a required integer, unique through the index below, with no
                // value generation. The inserting code must pick a number not already in use, or
                // the insert fails.
                b.Property<int>("TenantNumber")
                    .HasColumnType("integer")
                    .HasColumnName("tenant_number");

                b.Property<string>("TenantType")
                    .IsRequired()
                    .HasMaxLength(64)
                    .HasColumnType("character varying(64)")
                    .HasColumnName("tenant_type");

                b.HasKey("TenantId");

                // DisplayName is indexed but not unique, so two tenants may share a name.
                b.HasIndex("DisplayName");

                b.HasIndex("TenantNumber")
                    .IsUnique();

                b.ToTable("tenants", "tenancy");
            });

            // Default labels per product area and canonical key. CanonicalTermUid is
            // caller-assigned.
            modelBuilder.Entity("Core.Persistence.Entities.Terminology.CanonicalTermEntity", b =>
            {
                b.Property<Guid>("CanonicalTermUid")
                    .HasColumnType("uuid")
                    .HasColumnName("canonical_term_uid");

                b.Property<string>("CanonicalKey")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("canonical_key");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<string>("DefaultAbbreviation")
                    .HasMaxLength(50)
                    .HasColumnType("character varying(50)")
                    .HasColumnName("default_abbreviation");

                b.Property<string>("DefaultPluralLabel")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("default_plural_label");

                b.Property<string>("DefaultSingularLabel")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("default_singular_label");

                b.Property<string>("DefaultSynonymsJson")
                    .HasMaxLength(2000)
                    .HasColumnType("jsonb")
                    .HasColumnName("default_synonyms_json");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.HasKey("CanonicalTermUid");

                // Unique with NULLS NOT DISTINCT in Up. Two rows with a null ProductArea and
                // canonical_key 'k' collide, while 'k' in two named areas is allowed.
                b.HasIndex("ProductArea", "CanonicalKey")
                    .IsUnique();

                b.ToTable("canonical_terms", "terminology");
            });

            // Tenant-specific labels for a canonical key. CanonicalKey is matched by value only,
            // with no foreign key to canonical_terms.
            modelBuilder.Entity("Core.Persistence.Entities.Terminology.TenantTerminologyEntity", b =>
            {
                b.Property<Guid>("TerminologyUid")
                    .HasColumnType("uuid")
                    .HasColumnName("terminology_uid");

                b.Property<string>("Abbreviation")
                    .HasMaxLength(50)
                    .HasColumnType("character varying(50)")
                    .HasColumnName("abbreviation");

                b.Property<string>("ApiAliasesJson")
                    .HasMaxLength(2000)
                    .HasColumnType("jsonb")
                    .HasColumnName("api_aliases_json");

                b.Property<string>("CanonicalKey")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("canonical_key");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<string>("PluralLabel")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("plural_label");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.Property<string>("SingularLabel")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("singular_label");

                b.Property<string>("SynonymsJson")
                    .HasMaxLength(2000)
                    .HasColumnType("jsonb")
                    .HasColumnName("synonyms_json");

                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.Property<DateTime>("UpdatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("updated_at_utc");

                b.HasKey("TerminologyUid");

                // Unique per tenant, area and canonical key. With NULLS NOT DISTINCT in Up, a null
                // tenant and a null area count as values, so only one such row per key can exist.
                b.HasIndex("TenantUid", "ProductArea", "CanonicalKey")
                    .IsUnique();

                b.ToTable("tenant_terminology", "terminology");
            });

            // Sign-in provider links for users in identity.user_auth_providers. The key uses the
            // same uuidv7() default pattern as grants.
            modelBuilder.Entity("Core.Persistence.Entities.UserAuthProviderEntity", b =>
            {
                b.Property<Guid>("UserAuthProviderUid")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uuid")
                    .HasColumnName("user_auth_provider_uid")
                    .HasDefaultValueSql("uuidv7()");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<string>("ProviderEmail")
                    .HasMaxLength(512)
                    .HasColumnType("character varying(512)")
                    .HasColumnName("provider_email");

                b.Property<string>("ProviderName")
                    .IsRequired()
                    .HasMaxLength(64)
                    .HasColumnType("character varying(64)")
                    .HasColumnName("provider_name");

                // Maps to column provider_payload. It is jsonb, so it must parse as JSON, and the
                // 4000 in the model does not reach the column.
                b.Property<string>("ProviderPayloadJson")
                    .HasMaxLength(4000)
                    .HasColumnType("jsonb")
                    .HasColumnName("provider_payload");

                b.Property<string>("ProviderUserId")
                    .IsRequired()
                    .HasMaxLength(512)
                    .HasColumnType("character varying(512)")
                    .HasColumnName("provider_user_id");

                b.Property<DateTime>("UpdatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("updated_at_utc");

                b.Property<Guid>("UserUid")
                    .HasColumnType("uuid")
                    .HasColumnName("user_uid");

                b.HasKey("UserAuthProviderUid");

                // ProviderName, then ProviderUserId, not unique. The same provider user id can be
                // linked to several users; only UserUid with ProviderName is unique.
                b.HasIndex("ProviderName", "ProviderUserId");

                // A user holds at most one row per provider name. A second row for user U and
                // provider name P fails, while U can still link other providers.
                b.HasIndex("UserUid", "ProviderName")
                    .IsUnique();

                b.ToTable("user_auth_providers", "identity");
            });

            // API versions in versioning.api_versions. VersionUid is caller-assigned.
            modelBuilder.Entity("Core.Persistence.Entities.Versioning.ApiVersionEntity", b =>
            {
                b.Property<Guid>("VersionUid")
                    .HasColumnType("uuid")
                    .HasColumnName("version_uid");

                b.Property<string>("ChangelogUrl")
                    .HasMaxLength(500)
                    .HasColumnType("character varying(500)")
                    .HasColumnName("changelog_url");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                // DeprecationDate, ReleaseDate and SunsetDate are nullable timestamps with no
                // check on their order.
                b.Property<DateTime?>("DeprecationDate")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("deprecation_date");

                b.Property<DateTime?>("ReleaseDate")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("release_date");

                b.Property<string>("Status")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("character varying(50)")
                    .HasColumnName("status");

                b.Property<DateTime?>("SunsetDate")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("sunset_date");

                b.Property<string>("VersionKey")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("character varying(50)")
                    .HasColumnName("version_key");

                b.HasKey("VersionUid");

                b.HasIndex("Status");

                // VersionKey is unique. Client and tenant pins refer to a version by this string
                // without a foreign key, so a pin can name a key that has no row.
                b.HasIndex("VersionKey")
                    .IsUnique();

                b.ToTable("api_versions", "versioning");
            });

            // One pin per client. PinUid is caller-assigned.
            modelBuilder.Entity("Core.Persistence.Entities.Versioning.ClientVersionPinEntity", b =>
            {
                b.Property<Guid>("PinUid")
                    .HasColumnType("uuid")
                    .HasColumnName("pin_uid");

                b.Property<string>("ClientId")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("client_id");

                b.Property<DateTime>("PinnedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("pinned_at_utc");

                b.Property<string>("VersionKey")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("character varying(50)")
                    .HasColumnName("version_key");

                b.HasKey("PinUid");

                // ClientId is unique, so a client holds one pin at most; a second insert for the
                // same client fails rather than adding a row.
                b.HasIndex("ClientId")
                    .IsUnique();

                b.ToTable("client_version_pins", "versioning");
            });

            // Version pins per tenant and product area. PinUid is caller-assigned.
            modelBuilder.Entity("Core.Persistence.Entities.Versioning.TenantVersionPinEntity", b =>
            {
                b.Property<Guid>("PinUid")
                    .HasColumnType("uuid")
                    .HasColumnName("pin_uid");

                b.Property<DateTime>("PinnedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("pinned_at_utc");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.Property<Guid?>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.Property<string>("VersionKey")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("character varying(50)")
                    .HasColumnName("version_key");

                b.HasKey("PinUid");

                // Unique with NULLS NOT DISTINCT in Up. Tenant T may hold one pin with a null area
                // plus one per named area, and only one pin can have both tenant and area null.
                b.HasIndex("TenantUid", "ProductArea")
                    .IsUnique();

                b.ToTable("tenant_version_pins", "versioning");
            });

            // Webhook endpoints per tenant, area and key. WebhookConfigUid is caller-assigned.
            modelBuilder.Entity("Core.Persistence.Entities.WebhookConfigEntity", b =>
            {
                b.Property<Guid>("WebhookConfigUid")
                    .HasColumnType("uuid")
                    .HasColumnName("webhook_config_uid");

                b.Property<DateTime>("CreatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("created_at_utc");

                b.Property<bool>("Enabled")
                    .HasColumnType("boolean")
                    .HasColumnName("enabled");

                // EndpointUrl is required, up to 2000 characters. Secret is a nullable
                // varchar(500) stored as given.
                b.Property<string>("EndpointUrl")
                    .IsRequired()
                    .HasMaxLength(2000)
                    .HasColumnType("character varying(2000)")
                    .HasColumnName("endpoint_url");

                b.Property<string>("Key")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("character varying(200)")
                    .HasColumnName("key");

                b.Property<string>("ProductArea")
                    .HasMaxLength(100)
                    .HasColumnType("character varying(100)")
                    .HasColumnName("product_area");

                b.Property<string>("Secret")
                    .HasMaxLength(500)
                    .HasColumnType("character varying(500)")
                    .HasColumnName("secret");

                b.Property<Guid>("TenantUid")
                    .HasColumnType("uuid")
                    .HasColumnName("tenant_uid");

                b.Property<DateTime?>("UpdatedAtUtc")
                    .HasColumnType("timestamp with time zone")
                    .HasColumnName("updated_at_utc");

                b.HasKey("WebhookConfigUid");

                b.HasIndex("Enabled");

                // Unique per tenant, area and key. TenantUid is required and ProductArea nullable.
                // NULLS NOT DISTINCT in Up makes a null area count once for each tenant and key.
                b.HasIndex("TenantUid", "ProductArea", "Key")
                    .IsUnique();

                b.ToTable("webhook_configs", "webhooks");
            });

            // Relationships are declared after every entity, so both ends already exist in the
            // model. This block gives ScopedApiKeyRuleEntity its ApiKey navigation over ApiKeyUid.
            modelBuilder.Entity("Core.Persistence.Entities.ApiGateway.ScopedApiKeyRuleEntity", b =>
            {
                // WithMany() without an argument leaves ApiKeyEntity with no collection of rules.
                // Cascade deletes a key's rules when the key is deleted, matching ON DELETE
                // CASCADE in Up, and the explicit constraint name is the one Up uses.
                b.HasOne("Core.Persistence.Entities.ApiGateway.ApiKeyEntity", "ApiKey")
                    .WithMany()
                    .HasForeignKey("ApiKeyUid")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired()
                    .HasConstraintName("f_k_scoped_api_key_rules_api_keys_api_key_temp_id");

                // Marks ApiKey as the reference navigation that this relationship fills when rules
                // are loaded with their key.
                b.Navigation("ApiKey");
            });

            // Grants carry three foreign keys, each with its own delete rule: cascade for role and
            // user, set-null for tenant.
            modelBuilder.Entity("Core.Persistence.Entities.Authorization.CoreGrantEntity", b =>
            {
                // Cascade on role: deleting an auth.roles row removes every grant that names it.
                b.HasOne("Core.Persistence.Entities.Authorization.CoreRoleEntity", "Role")
                    .WithMany()
                    .HasForeignKey("RoleUid")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired()
                    .HasConstraintName("f_k_grants__roles_role_temp_id");

                // Not marked IsRequired, matching the nullable TenantUid. SetNull means deleting a
                // tenant clears tenant_uid on its grants and keeps the rows.
                b.HasOne("Core.Persistence.Entities.TenantEntity", "Tenant")
                    .WithMany()
                    .HasForeignKey("TenantUid")
                    .OnDelete(DeleteBehavior.SetNull)
                    .HasConstraintName("f_k_grants__tenants_tenant_temp_id");

                // Cascade on user: deleting an identity.users row removes all of that user's
                // grants. With the role cascade, a grant disappears when either its user or its
                // role goes.
                b.HasOne("Core.Persistence.Entities.IdentityUserEntity", "IdentityUser")
                    .WithMany()
                    .HasForeignKey("UserUid")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired()
                    .HasConstraintName("f_k_grants__identity_users_identity_user_temp_id");

                // Navigations for IdentityUser, Role and Tenant are what EF Core fills when a
                // grant is loaded with its related rows.
                b.Navigation("IdentityUser");

                b.Navigation("Role");

                b.Navigation("Tenant");
            });

            // The notification outbox's only relationship.
            modelBuilder.Entity("Core.Persistence.Entities.Platform.PlatformNotificationOutboxEntity", b =>
            {
                // Restrict blocks deleting a tenant while any notification_outbox row references
                // it. The delete fails until those rows are removed or point elsewhere. The
                // constraint name matches the one in Up, including its trailing 1.
                b.HasOne("Core.Persistence.Entities.TenantEntity", "Tenant")
                    .WithMany()
                    .HasForeignKey("TenantUid")
                    .OnDelete(DeleteBehavior.Restrict)
                    .IsRequired()
                    .HasConstraintName("f_k_platform_notification_outbox__tenants_tenant_temp_id1");

                // Tenant is the reference navigation filled when outbox rows are loaded with their
                // tenant.
                b.Navigation("Tenant");
            });
#pragma warning restore 612, 618
        }
    }
}
