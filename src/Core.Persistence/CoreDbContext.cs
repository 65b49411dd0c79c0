/*
 * Maps the core platform's PostgreSQL tables onto Entity Framework Core entity types:
 * authorization, API keys, feature flags, configuration and secrets, reporting, HR, mail, app
 * profiles and file links. The options given to either constructor choose the provider and
 * connection. OnConfiguring then adds the optional query-metrics interceptor and the snake_case
 * naming convention, so any table, column or key name not set explicitly is derived from the
 * property name. OnModelCreating builds the model that EF Core caches, giving each entity its
 * schema-qualified table, key, jsonb columns, indexes and foreign keys with their delete
 * behaviour. Two entity types are configured by the MapExternalIdentityPermissionMappings and
 * MapConfigurationEntries methods of this partial class.
 */
using Core.Persistence.Entities;
using Core.Persistence.Entities.ApiGateway;
using Core.Persistence.Entities.Authorization;
using Core.Persistence.Entities.Config;
using Core.Persistence.Entities.Configuration;
using Core.Persistence.Entities.Features;
using Core.Persistence.Entities.Files;
using Core.Persistence.Entities.Hr;
using Core.Persistence.Entities.Mail;
using Core.Persistence.Entities.Reporting;
using Core.Persistence.Metrics;
using Microsoft.EntityFrameworkCore;

namespace Core.Persistence;

/// <summary>
/// Core altyapısının PostgreSQL 'auth', 'reporting', 'hr', 'mail', 'cfg' ve 'files' şemalarındaki tablolarını map'ler.
/// </summary>
public partial class CoreDbContext : DbContext
{
    /// <summary>
    /// Opsiyonel: verilirse sorgu metrik interceptor'ı UseInterceptors ile iliştirilir.
    /// </summary>
    private readonly CoreQueryMetricsInterceptor? _queryMetricsInterceptor;

    /// <summary>Migration tasarım zamanı — runtime servisleri inşa etmeden normal instance.</summary>
    public CoreDbContext(DbContextOptions<CoreDbContext> options)
        : base(options)
    {
    }

    /// <summary>
    /// Passes the options to the base class unchanged and keeps the interceptor in a field, because
    /// options can only be extended later, in OnConfiguring.
    /// </summary>
    public CoreDbContext(DbContextOptions<CoreDbContext> options, CoreQueryMetricsInterceptor queryMetricsInterceptor)
        : base(options)
    {
        _queryMetricsInterceptor = queryMetricsInterceptor;
    }

    /// <summary>
    /// EF Core calls this when the context instance is initialized, which happens after a
    /// constructor has run, so the field is already set by then. With the single-argument
    /// constructor the field stays null and no interceptor is added, but the naming convention is
    /// applied either way.
    /// </summary>
    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        if (_queryMetricsInterceptor is not null)
        {
            optionsBuilder.AddInterceptors(_queryMetricsInterceptor);
        }

        // Rewrites default table, column, key and index names to snake_case; names set explicitly
        // with HasColumnName, HasConstraintName or HasDatabaseName below are kept as written, so
        // IX_files_CompanyTempId_FileKind keeps its capitals.
        optionsBuilder.UseSnakeCaseNamingConvention();
    }

    /// <summary>
    /// Each DbSet exposes one mapped table for LINQ queries and change tracking; the null!
    /// initializer only silences nullable warnings, since DbContext assigns these properties itself
    /// when it is constructed.
    /// </summary>
    public DbSet<CoreRoleEntity> Roles { get; set; } = null!;

    public DbSet<CorePermissionEntity> Permissions { get; set; } = null!;

    public DbSet<CoreRolePermissionEntity> RolePermissions { get; set; } = null!;

    public DbSet<CoreGrantEntity> Grants { get; set; } = null!;

    public DbSet<CoreExternalIdentityPermissionMappingEntity> ExternalIdentityPermissionMappings { get; set; } = null!;

    public DbSet<CoreConfigurationEntryEntity> ConfigurationEntries { get; set; } = null!;

    public DbSet<CoreSecretEntryEntity> SecretEntries { get; set; } = null!;

    public DbSet<ApiKeyEntity> ApiKeys { get; set; } = null!;

    public DbSet<ScopedApiKeyRuleEntity> ScopedApiKeyRules { get; set; } = null!;

    public DbSet<FeatureFlagEntity> FeatureFlags { get; set; } = null!;

    public DbSet<FeatureFlagOverrideEntity> FeatureFlagOverrides { get; set; } = null!;

    public DbSet<ExperimentEntity> Experiments { get; set; } = null!;

    public DbSet<FeatureExposureEntity> FeatureExposures { get; set; } = null!;

    // Files — raporlandırma için atfedilen dosyalar + anlık görüntü metadata'sı (bkz. Doc/file-linking-plan.md)
    public DbSet<FileEntity> Files { get; set; } = null!;

    /// <summary>
    /// Links a file to a business entity under a role code; the active and soft-deleted rule for
    /// these rows is set by the unique index in OnModelCreating.
    /// </summary>
    public DbSet<FileEntityMappingEntity> FileEntityMappings { get; set; } = null!;

    public DbSet<FileEntitySnapshotEntity> FileEntitySnapshots { get; set; } = null!;

    public DbSet<ReportDefinitionEntity> ReportDefinitions { get; set; } = null!;

    public DbSet<ReportInstanceEntity> ReportInstances { get; set; } = null!;

    public DbSet<ReportQueryLogEntity> ReportQueryLogs { get; set; } = null!;

    public DbSet<HrDepartmentEntity> HrDepartments { get; set; } = null!;

    public DbSet<HrEmployeeEntity> HrEmployees { get; set; } = null!;

    public DbSet<HrEmployeePermissionEntity> HrEmployeePermissions { get; set; } = null!;

    public DbSet<HrEmployeePermissionLevelEntity> HrEmployeePermissionLevels { get; set; } = null!;

    public DbSet<HrEmployeeRoleEntity> HrEmployeeRoles { get; set; } = null!;

    public DbSet<MailAccountSettingEntity> MailAccountSettings { get; set; } = null!;

    public DbSet<ConfigAppProfileEntity> ConfigAppProfiles { get; set; } = null!;

    public DbSet<ConfigAppProfileMenuEntity> ConfigAppProfileMenus { get; set; } = null!;

    /// <summary>
    /// Runs when EF Core builds the model, which it then caches, so a change here only reaches the
    /// database through a matching migration.
    /// </summary>
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<ReportInstanceEntity>(entity =>
        {
            entity.ToTable("report_instances", "reporting");

            entity.HasKey(e => e.InstanceUid);
            // The key is never generated: EF inserts whatever InstanceUid holds, so the caller
            // must assign a distinct value before SaveChanges or the insert clashes on the primary
            // key.
            entity.Property(e => e.InstanceUid).ValueGeneratedNever();
            // Stored as PostgreSQL jsonb, so the value must be valid JSON or the database rejects
            // the row.
            entity.Property(e => e.ParametersJson).HasColumnType("jsonb");

            // B-tree column order matters here: a query filtering on TenantUid, or on TenantUid
            // plus ProductArea, can use this index, but one filtering only on ReportUid cannot.
            entity.HasIndex(e => new { e.TenantUid, e.ProductArea, e.ReportUid });
            entity.HasIndex(e => e.CreatedAtUtc);
        });

        modelBuilder.Entity<CoreRoleEntity>(entity =>
        {
            entity.ToTable("roles", "auth");

            entity.HasKey(e => e.RoleUid);
            // Explicit column names equal what the snake_case convention produces, so the columns
            // keep these names even if the convention setting changes.
            entity.Property(e => e.RoleUid).HasColumnName("role_uid");
            entity.Property(e => e.RoleCode).HasColumnName("role_code");
            entity.Property(e => e.DisplayName).HasColumnName("display_name");
            entity.Property(e => e.Description).HasColumnName("description");
            entity.Property(e => e.IsSystemRole).HasColumnName("is_system_role");

            // RoleCode is unique across all roles; inserting a second role with the same code
            // fails in the database.
            entity.HasIndex(e => e.RoleCode).IsUnique();
        });

        modelBuilder.Entity<CorePermissionEntity>(entity =>
        {
            entity.ToTable("permissions", "auth");

            entity.HasKey(e => e.PermissionUid);
            // If the key is left at its default value, EF omits it from the INSERT and the
            // database fills it with uuidv7().
            entity.Property(e => e.PermissionUid)
                .HasColumnName("permission_uid")
                .HasDefaultValueSql("uuidv7()");
            entity.Property(e => e.PermissionCode).HasColumnName("permission_code");
            entity.Property(e => e.Resource).HasColumnName("resource");
            entity.Property(e => e.Action).HasColumnName("action");
            entity.Property(e => e.Description).HasColumnName("description");

            // Each PermissionCode identifies exactly one permission row; a duplicate code is
            // rejected.
            entity.HasIndex(e => e.PermissionCode).IsUnique();
        });

        modelBuilder.Entity<CoreRolePermissionEntity>(entity =>
        {
            entity.ToTable("role_permissions", "auth");

            // The composite key lets a role hold a given permission at most once; a repeated
            // (RoleUid, PermissionUid) pair is rejected.
            entity.HasKey(e => new { e.RoleUid, e.PermissionUid });
            entity.Property(e => e.RoleUid).HasColumnName("role_uid");
            entity.Property(e => e.PermissionUid).HasColumnName("permission_uid");

            // Deleting a role or a permission cascades to its join rows, both for tracked entities
            // and through the database foreign key.
            entity.HasOne(e => e.Role)
                .WithMany()
                .HasForeignKey(e => e.RoleUid)
                .OnDelete(DeleteBehavior.Cascade);

            // The constraint name is set explicitly, so the model and migrations use exactly this
            // name instead of a generated one.
            entity.HasOne(e => e.Permission)
                .WithMany()
                .HasForeignKey(e => e.PermissionUid)
                .OnDelete(DeleteBehavior.Cascade)
                .HasConstraintName("f_k_role_permissions_permissions_permission_temp_id");
        });

        // Tenant and identity user are mapped with only a table and a key and have no DbSet; they
        // are reached through the grant navigations below.
        modelBuilder.Entity<TenantEntity>(entity =>
        {
            entity.ToTable("tenants", "tenancy");

            entity.HasKey(e => e.TenantId);
        });

        modelBuilder.Entity<IdentityUserEntity>(entity =>
        {
            entity.ToTable("users", "identity");

            entity.HasKey(e => e.UserUid);
        });

        modelBuilder.Entity<CoreGrantEntity>(entity =>
        {
            entity.ToTable("grants", "auth");

            entity.HasKey(e => e.GrantUid);
            // Same database-side uuidv7() default as the permission key, applied when the entity's
            // key is left at its default.
            entity.Property(e => e.GrantUid).HasDefaultValueSql("uuidv7()");
            entity.Property(e => e.AttributesJson).HasColumnType("jsonb");

            // Deleting a role removes every grant that points at it.
            entity.HasOne(e => e.Role)
                .WithMany()
                .HasForeignKey(e => e.RoleUid)
                .OnDelete(DeleteBehavior.Cascade)
                .HasConstraintName("f_k_grants__roles_role_temp_id");

            // SetNull requires TenantUid to be nullable: when a tenant is deleted, its grants
            // remain with TenantUid set to null instead of being removed.
            entity.HasOne(e => e.Tenant)
                .WithMany()
                .HasForeignKey(e => e.TenantUid)
                .OnDelete(DeleteBehavior.SetNull)
                .HasConstraintName("f_k_grants__tenants_tenant_temp_id");

            // Unlike the tenant link, deleting a user removes that user's grants.
            entity.HasOne(e => e.IdentityUser)
                .WithMany()
                .HasForeignKey(e => e.UserUid)
                .OnDelete(DeleteBehavior.Cascade)
                .HasConstraintName("f_k_grants__identity_users_identity_user_temp_id");
        });

        // These two entities are configured by named methods of this partial class instead of an
        // inline lambda.
        modelBuilder.Entity<CoreExternalIdentityPermissionMappingEntity>(MapExternalIdentityPermissionMappings);

        modelBuilder.Entity<CoreConfigurationEntryEntity>(MapConfigurationEntries);

        modelBuilder.Entity<CoreSecretEntryEntity>(entity =>
        {
            entity.ToTable("secret_entries", "config");

            entity.HasKey(e => e.SecretUid);
        });

        modelBuilder.Entity<ApiKeyEntity>(entity =>
        {
            entity.ToTable("api_keys", "apigateway");

            entity.HasKey(e => e.ApiKeyUid);
        });

        // Scoped rules belong to one API key each.
        modelBuilder.Entity<ScopedApiKeyRuleEntity>(entity =>
        {
            entity.ToTable("scoped_api_key_rules", "apigateway");

            entity.HasKey(e => e.ScopeUid);

            // Deleting an API key cascades to every rule whose ApiKeyUid points at it.
            entity.HasOne(e => e.ApiKey)
                .WithMany()
                .HasForeignKey(e => e.ApiKeyUid)
                .OnDelete(DeleteBehavior.Cascade)
                .HasConstraintName("f_k_scoped_api_key_rules_api_keys_api_key_temp_id");
        });

        // The four feature tables keep their flexible values (defaults, overrides, variants,
        // targeting rules, exposure metadata) in jsonb columns, and these blocks configure no
        // relationships between them.
        modelBuilder.Entity<FeatureFlagEntity>(entity =>
        {
            entity.ToTable("feature_flags", "features");

            entity.HasKey(e => e.FlagUid);
            entity.Property(e => e.DefaultValueJson).HasColumnType("jsonb");
        });

        modelBuilder.Entity<FeatureFlagOverrideEntity>(entity =>
        {
            entity.ToTable("feature_flag_overrides", "features");

            entity.HasKey(e => e.OverrideUid);
            entity.Property(e => e.ValueJson).HasColumnType("jsonb");
        });

        modelBuilder.Entity<ExperimentEntity>(entity =>
        {
            entity.ToTable("experiments", "features");

            entity.HasKey(e => e.ExperimentUid);
            entity.Property(e => e.VariantsJson).HasColumnType("jsonb");
            entity.Property(e => e.TargetingRulesJson).HasColumnType("jsonb");
        });

        modelBuilder.Entity<FeatureExposureEntity>(entity =>
        {
            entity.ToTable("feature_exposures", "features");

            entity.HasKey(e => e.ExposureUid);
            entity.Property(e => e.MetadataJson).HasColumnType("jsonb");
        });

        // 'auth' şemasındaki users/user_roles merkezi <see cref="AuthDbContext"/> tarafından map'leniyor.
        modelBuilder.Entity<HrDepartmentEntity>(entity =>
        {
            entity.ToTable("departments", "hr");

            entity.HasKey(e => e.DepartmentUid);
            entity.Property(e => e.DepartmentUid).HasColumnName("department_uid");
            // With text_pattern_ops, a prefix match such as department_path LIKE '/root/sales/%'
            // can use the index even when the database collation is not C; a pattern with a
            // leading wildcard still cannot.
            entity.Property(e => e.DepartmentName).HasColumnName("department_name");

            // Materialized path LIKE aramaları için btree text_pattern_ops (postgres operator class)
            entity.HasIndex(e => e.DepartmentPath)
                .HasDatabaseName("ix_departments_path")
                .HasMethod("btree")
                .HasOperators("text_pattern_ops");
        });

        modelBuilder.Entity<HrEmployeeEntity>(entity =>
        {
            entity.ToTable("employees", "hr");

            entity.HasKey(e => e.EmployeeUid);
            entity.Property(e => e.EmployeeUid).HasColumnName("employee_uid");
            entity.Property(e => e.ExternalEmployeeId).HasColumnName("external_employee_id");
            entity.Property(e => e.FirstName).HasColumnName("first_name");
            entity.Property(e => e.LastName).HasColumnName("last_name");
            entity.Property(e => e.UserUid).HasColumnName("user_uid");
            entity.Property(e => e.DepartmentUid).HasColumnName("department_uid");

            // Uniqueness holds only among non-null external IDs: any number of employees may have
            // none, but two rows with the same value are rejected. The filter is raw SQL and must
            // name the actual column.
            entity.HasIndex(e => e.ExternalEmployeeId)
                .IsUnique()
                .HasFilter("external_employee_id IS NOT NULL");
            // User and department lookups get plain indexes; this block configures no foreign keys
            // for either column.
            entity.HasIndex(e => e.UserUid);
            entity.HasIndex(e => e.DepartmentUid);
        });

        modelBuilder.Entity<HrEmployeePermissionEntity>(entity =>
        {
            entity.ToTable("employee_permissions", "hr");

            // The composite key forbids assigning the same permission to an employee twice.
            entity.HasKey(e => new { e.EmployeeUid, e.PermissionTempId });
            entity.Property(e => e.EmployeeUid).HasColumnName("employee_uid");
            entity.Property(e => e.PermissionTempId).HasColumnName("permission_temp_id");

            // Employee.Permissions is the inverse collection, and deleting the employee deletes
            // these rows.
            entity.HasOne(e => e.Employee)
                .WithMany(employee => employee.Permissions)
                .HasForeignKey(e => e.EmployeeUid)
                .OnDelete(DeleteBehavior.Cascade);

            // PermissionTempId is the foreign key to the principal key of the Permission
            // navigation's type; deleting that principal cascades to these rows.
            entity.HasOne(e => e.Permission)
                .WithMany()
                .HasForeignKey(e => e.PermissionTempId)
                .OnDelete(DeleteBehavior.Cascade);
        });

        modelBuilder.Entity<HrEmployeePermissionLevelEntity>(entity =>
        {
            entity.ToTable("employee_permission_levels", "hr");

            // Uygulama kodu (PerformeX Manage sayfası yetkilendirme tab'ı) employee + RBAC code query'leri yapıyor;
            // (employee_uid, permission_code, level) composite key kod tarafındaki upsert paternine destek olur.
            entity.HasKey(e => new { e.EmployeeUid, e.PermissionCode, e.Level });
            // Because Level is part of the key, one employee can hold the same code at two
            // different levels as two rows, while inserting the same employee, code and level
            // again fails.
            entity.Property(e => e.EmployeeUid).HasColumnName("employee_uid");
            entity.Property(e => e.PermissionCode).HasColumnName("permission_code");
            entity.Property(e => e.Level).HasColumnName("level");
            entity.Property(e => e.Description).HasColumnName("description");

            // Only the employee side is a relationship here; this block configures no foreign key
            // for PermissionCode.
            entity.HasOne(e => e.Employee)
                .WithMany()
                .HasForeignKey(e => e.EmployeeUid)
                .OnDelete(DeleteBehavior.Cascade);
        });

        modelBuilder.Entity<HrEmployeeRoleEntity>(entity =>
        {
            entity.ToTable("employee_roles", "hr");

            // Same shape as employee permissions: one row per employee and role, with
            // Employee.Roles as the inverse collection.
            entity.HasKey(e => new { e.EmployeeUid, e.RoleTempId });
            entity.Property(e => e.EmployeeUid).HasColumnName("employee_uid");
            entity.Property(e => e.RoleTempId).HasColumnName("role_temp_id");

            entity.HasOne(e => e.Employee)
                .WithMany(employee => employee.Roles)
                .HasForeignKey(e => e.EmployeeUid)
                .OnDelete(DeleteBehavior.Cascade);

            // Deleting the referenced role cascades to these assignment rows, just as deleting the
            // employee does.
            entity.HasOne(e => e.Role)
                .WithMany()
                .HasForeignKey(e => e.RoleTempId)
                .OnDelete(DeleteBehavior.Cascade);
        });

        modelBuilder.Entity<MailAccountSettingEntity>(entity =>
        {
            entity.ToTable("mail_account_settings", "mail");

            // One row holds both POP and SMTP settings for an account, and every column name is
            // pinned explicitly.
            entity.HasKey(e => e.SettingUid);
            entity.Property(e => e.SettingUid).HasColumnName("setting_uid");
            entity.Property(e => e.AccountKey).HasColumnName("account_key");
            entity.Property(e => e.DisplayName).HasColumnName("display_name");
            entity.Property(e => e.MailboxActive).HasColumnName("mailbox_active");
            entity.Property(e => e.PopHost).HasColumnName("pop_host");
            entity.Property(e => e.PopPort).HasColumnName("pop_port");
            entity.Property(e => e.PopSecurity).HasColumnName("pop_security");
            entity.Property(e => e.PopUserName).HasColumnName("pop_user_name");
            entity.Property(e => e.PopAcceptInvalidCert).HasColumnName("pop_accept_invalid_cert");
            entity.Property(e => e.PopActive).HasColumnName("pop_active");
            entity.Property(e => e.PopIntervalCron).HasColumnName("pop_interval_cron");
            entity.Property(e => e.SmtpHost).HasColumnName("smtp_host");
            entity.Property(e => e.SmtpPort).HasColumnName("smtp_port");
            entity.Property(e => e.SmtpSecurity).HasColumnName("smtp_security");
            entity.Property(e => e.SmtpUserName).HasColumnName("smtp_user_name");
            entity.Property(e => e.SmtpAcceptInvalidCert).HasColumnName("smtp_accept_invalid_cert");
            entity.Property(e => e.SmtpActive).HasColumnName("smtp_active");
            entity.Property(e => e.SmtpUseSmtpCredentialsForPop).HasColumnName("smtp_use_smtp_credentials_for_pop");

            // AccountKey is unique, so a key resolves to at most one mail account setting.
            entity.HasIndex(e => e.AccountKey).IsUnique();
        });

        modelBuilder.Entity<ConfigAppProfileEntity>(entity =>
        {
            entity.ToTable("cfg_app_profiles", "cfg");

            entity.HasKey(e => e.AppProfileUid);
            entity.Property(e => e.Area).HasColumnName("area");
            entity.Property(e => e.CompanyUid).HasColumnName("company_uid");

            // Allows at most one profile per (Area, CompanyUid) pair; a second insert for the same
            // pair fails.
            entity.HasIndex(e => new { e.Area, e.CompanyUid }).IsUnique();
        });

        modelBuilder.Entity<ConfigAppProfileMenuEntity>(entity =>
        {
            entity.ToTable("cfg_app_profile_menus", "cfg");

            entity.HasKey(e => e.AppProfileMenuUid);
            entity.Property(e => e.AppProfileUid).HasColumnName("app_profile_uid");
            entity.Property(e => e.TenantApplicationTempId).HasColumnName("tenant_application_temp_id");
            entity.Property(e => e.MenuUid).HasColumnName("menu_uid");

            // A menu can be linked only once per profile and tenant application; this block
            // configures no foreign key from AppProfileUid to the profile table.
            entity.HasIndex(e => new { e.AppProfileUid, e.TenantApplicationTempId, e.MenuUid }).IsUnique();
        });

        modelBuilder.Entity<ReportDefinitionEntity>(entity =>
        {
            entity.ToTable("report_definitions", "reporting");

            entity.HasKey(e => e.ReportUid);
            // Parameters, query definition, schedule and default-parameter template are all jsonb,
            // so each value must be valid JSON.
            entity.Property(e => e.ParametersJson).HasColumnType("jsonb");
            entity.Property(e => e.QueryDefinitionJson).HasColumnType("jsonb");
            entity.Property(e => e.ScheduleJson).HasColumnType("jsonb");
            entity.Property(e => e.OrderFormat).HasColumnName("order_format");
            entity.Property(e => e.DefaultParametersTemplateJson).HasColumnType("jsonb");
        });

        modelBuilder.Entity<ReportQueryLogEntity>(entity =>
        {
            entity.ToTable("report_query_log", "reporting");

            // Every column name in the log table is pinned explicitly instead of being left to the
            // convention.
            entity.HasKey(e => e.LogUid);
            entity.Property(e => e.TenantUid).HasColumnName("tenant_uid");
            entity.Property(e => e.ProductArea).HasColumnName("product_area");
            entity.Property(e => e.ReportUid).HasColumnName("report_uid");
            entity.Property(e => e.ReportCode).HasColumnName("report_code");
            entity.Property(e => e.ParametersJson).HasColumnName("parameters_json").HasColumnType("jsonb");
            entity.Property(e => e.IsSuccess).HasColumnName("is_success");
            entity.Property(e => e.RecordCount).HasColumnName("record_count");
            entity.Property(e => e.ErrorMessage).HasColumnName("error_message");
            entity.Property(e => e.StartedAtUtc).HasColumnName("started_at_utc");
            entity.Property(e => e.FinishedAtUtc).HasColumnName("finished_at_utc");
            entity.Property(e => e.DurationMs).HasColumnName("duration_ms");

            // Three indexes serve different filters: one tenant and product area over a start-time
            // range, one report's history by start time, and start-time ranges alone. StartedAtUtc
            // comes last in the composites, so a query must fix the leading columns to use them.
            entity.HasIndex(e => new { e.TenantUid, e.ProductArea, e.StartedAtUtc });
            entity.HasIndex(e => new { e.ReportUid, e.StartedAtUtc });
            entity.HasIndex(e => e.StartedAtUtc);
        });

        #region Files

        modelBuilder.Entity<FileEntity>(entity =>
        {
            entity.ToTable("files", "files");

            entity.HasKey(e => e.FileUid);
            // FileUid is supplied by the application, and EF inserts it without generating a
            // value.
            entity.Property(e => e.FileUid).ValueGeneratedNever();
            entity.Property(e => e.CompanyTempId).IsRequired();
            // FileKind is stored in a smallint column and, like the other required properties
            // here, becomes NOT NULL.
            entity.Property(e => e.FileKind).HasColumnType("smallint").IsRequired();
            entity.Property(e => e.StoragePath).IsRequired();
            entity.Property(e => e.FileName).IsRequired();
            entity.Property(e => e.FileSize).IsRequired();
            entity.Property(e => e.ContentType).IsRequired();

            // Serves listing one company's files of a given kind; the explicit name keeps its
            // mixed case under the snake_case convention.
            entity.HasIndex(e => new { e.CompanyTempId, e.FileKind }).HasDatabaseName("IX_files_CompanyTempId_FileKind");
        });

        modelBuilder.Entity<FileEntityMappingEntity>(entity =>
        {
            entity.ToTable("file_entity_mappings", "files");

            entity.HasKey(e => e.MappingUid);
            entity.Property(e => e.RoleCode).IsRequired();
            entity.Property(e => e.EntityCode).IsRequired();
            entity.Property(e => e.EntityUid).IsRequired();
            entity.Property(e => e.FileUid).IsRequired();
            entity.Property(e => e.CreatedAtUtc).IsRequired();
            // DeletedAtUtc is NOT NULL so that it takes part in the unique index below as a real
            // value, because PostgreSQL treats NULLs in a unique index as distinct. Active rows
            // hold the default, so a second active mapping for the same role, entity code and
            // entity UID is rejected. Soft-deleted rows keep their own timestamps and can build
            // up; two with an identical timestamp would clash.
            entity.Property(e => e.DeletedAtUtc).IsRequired();

            // Deleting a file cascades to all of its mappings; File.EntityMappings is the inverse
            // collection.
            entity.HasOne(e => e.File)
                .WithMany(f => f.EntityMappings)
                .HasForeignKey(e => e.FileUid)
                .OnDelete(DeleteBehavior.Cascade);

            // Binding rolü için benzersiz, aktif (DeletedAtUtc = default) mapping.
            entity.HasIndex(e => new { e.RoleCode, e.EntityCode, e.EntityUid, e.DeletedAtUtc })
                .HasDatabaseName("UQ_file_entity_mappings_role_entity_deleted")
                .IsUnique();

            // Entity kartındaki dosya listesi için sorgu yolu.
            entity.HasIndex(e => new { e.EntityCode, e.EntityUid, e.DeletedAtUtc })
                .HasDatabaseName("IX_file_entity_mappings_EntityCode_EntityUid_DeletedAtUtc");

            // Bir dosya birden fazla mapping'de bulunabilir (örn. sözleşme + fatura).
            entity.HasIndex(e => e.FileUid).HasDatabaseName("IX_file_entity_mappings_FileUid");
        });

        modelBuilder.Entity<FileEntitySnapshotEntity>(entity =>
        {
            entity.ToTable("file_entity_snapshots", "files");

            entity.HasKey(e => e.SnapshotUid);
            // The snapshot key is supplied by the application, as with files.
            entity.Property(e => e.SnapshotUid).ValueGeneratedNever();
            entity.Property(e => e.EntityCode).IsRequired();
            entity.Property(e => e.EntityUid).IsRequired();
            entity.Property(e => e.RoleCode).IsRequired();
            entity.Property(e => e.FileUid).IsRequired();
            entity.Property(e => e.StoragePath).IsRequired();
            entity.Property(e => e.AttachedFileName).IsRequired();
            // EntityPayload is a required jsonb column, so every snapshot must carry a JSON
            // document.
            entity.Property(e => e.EntityPayload).HasColumnType("jsonb").IsRequired();

            // Serves fetching one entity's snapshots by role; this block sets no foreign key from
            // FileUid to files, so the cascade from files does not reach snapshot rows under this
            // configuration.
            entity.HasIndex(e => new { e.EntityCode, e.EntityUid, e.RoleCode })
                .HasDatabaseName("IX_file_entity_snapshots_EntityCode_EntityUid_RoleCode");
        });

        #endregion
    }
}
