/*
 * Reshapes files.files and adds the schemas, tables and indexes for report query logs, HR
 * employees and departments, mail account settings, app profiles, and file mappings and snapshots.
 * Up holds all of it as one raw SQL script, and Down holds its inverse. Both scripts run their
 * statements in dependency order. Indexes are dropped before the columns they cover, and a column
 * is renamed before its type is changed under the new name. Tables with foreign keys come after
 * the tables they point to in Up and before them in Down. The HR link tables also need auth.roles
 * and auth.permissions to exist already.
 */
#nullable disable
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Core.Persistence.Migrations;

/// <summary>
/// Tables and columns that CoreDbContext maps and no earlier migration creates: reporting query log,
/// HR, mail account settings, app profiles, file entity mappings and snapshots; files.files takes FileEntity's shape.
/// </summary>
[DbContext(typeof(CoreDbContext))]
[Migration("20260801090000_AddContextMappedTables")]
public partial class AddContextMappedTables : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The schema blocks check pg_namespace first, so the script does not fail when cfg, hr or
        // mail already exist. The new NOT NULL columns company_temp_id and file_kind take DEFAULT
        // 0, so rows already in files.files get a value. In file_entity_mappings, deleted_at_utc
        // is NOT NULL and sits in a unique index with role, entity code and entity uid. An entity
        // can therefore hold one active mapping per role, while rows with a deletion time clash
        // only if they share that time. The partial unique index lets many employees lack an
        // external id. text_pattern_ops lets department_path serve prefix LIKE searches.
        migrationBuilder.Sql(
            """
            DROP INDEX files."IX_files_checksum_sha256";
            DROP INDEX files."IX_files_storage_path";
            DROP INDEX files."IX_files_tenant_uid_product_area_created_at_utc";
            ALTER TABLE files.files DROP COLUMN checksum_sha256;
            ALTER TABLE files.files DROP COLUMN created_at_utc;
            ALTER TABLE files.files DROP COLUMN metadata_json;
            ALTER TABLE files.files DROP COLUMN product_area;
            ALTER TABLE files.files DROP COLUMN storage_provider;
            ALTER TABLE files.files DROP COLUMN tenant_uid;
            DO $EF$
            BEGIN
                IF NOT EXISTS(SELECT 1 FROM pg_namespace WHERE nspname = 'cfg') THEN
                    CREATE SCHEMA cfg;
                END IF;
            END $EF$;
            DO $EF$
            BEGIN
                IF NOT EXISTS(SELECT 1 FROM pg_namespace WHERE nspname = 'hr') THEN
                    CREATE SCHEMA hr;
                END IF;
            END $EF$;
            DO $EF$
            BEGIN
                IF NOT EXISTS(SELECT 1 FROM pg_namespace WHERE nspname = 'mail') THEN
                    CREATE SCHEMA mail;
                END IF;
            END $EF$;
            ALTER TABLE files.files RENAME COLUMN size_bytes TO file_size;
            ALTER TABLE files.files RENAME COLUMN original_filename TO file_name;
            ALTER TABLE reporting.report_definitions ADD default_parameters_template_json jsonb;
            ALTER TABLE reporting.report_definitions ADD order_format text;
            ALTER TABLE files.files ALTER COLUMN storage_path TYPE text;
            ALTER TABLE files.files ALTER COLUMN content_type TYPE text;
            ALTER TABLE files.files ALTER COLUMN file_name TYPE text;
            ALTER TABLE files.files ADD company_temp_id integer NOT NULL DEFAULT 0;
            ALTER TABLE files.files ADD file_kind smallint NOT NULL DEFAULT 0;
            CREATE TABLE cfg.cfg_app_profile_menus (
                app_profile_menu_uid uuid NOT NULL,
                app_profile_uid uuid NOT NULL,
                tenant_application_temp_id integer NOT NULL,
                menu_uid uuid NOT NULL,
                CONSTRAINT pk_cfg_app_profile_menus PRIMARY KEY (app_profile_menu_uid)
            );
            CREATE TABLE cfg.cfg_app_profiles (
                app_profile_uid uuid NOT NULL,
                area text NOT NULL,
                company_uid uuid NOT NULL,
                CONSTRAINT pk_cfg_app_profiles PRIMARY KEY (app_profile_uid)
            );
            CREATE TABLE hr.departments (
                department_uid uuid NOT NULL,
                department_name text NOT NULL,
                department_path text NOT NULL,
                CONSTRAINT pk_departments PRIMARY KEY (department_uid)
            );
            CREATE TABLE hr.employees (
                employee_uid uuid NOT NULL,
                external_employee_id text,
                first_name text NOT NULL,
                last_name text NOT NULL,
                user_uid uuid,
                department_uid uuid,
                CONSTRAINT pk_employees PRIMARY KEY (employee_uid)
            );
            CREATE TABLE files.file_entity_mappings (
                mapping_uid uuid NOT NULL,
                role_code text NOT NULL,
                entity_code text NOT NULL,
                entity_uid uuid NOT NULL,
                file_uid uuid NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                deleted_at_utc timestamp with time zone NOT NULL,
                CONSTRAINT pk_file_entity_mappings PRIMARY KEY (mapping_uid),
                CONSTRAINT fk_file_entity_mappings_files_file_uid FOREIGN KEY (file_uid) REFERENCES files.files (file_uid) ON DELETE CASCADE
            );
            CREATE TABLE files.file_entity_snapshots (
                snapshot_uid uuid NOT NULL,
                entity_code text NOT NULL,
                entity_uid uuid NOT NULL,
                role_code text NOT NULL,
                file_uid uuid NOT NULL,
                storage_path text NOT NULL,
                attached_file_name text NOT NULL,
                entity_payload jsonb NOT NULL,
                CONSTRAINT pk_file_entity_snapshots PRIMARY KEY (snapshot_uid)
            );
            CREATE TABLE mail.mail_account_settings (
                setting_uid uuid NOT NULL,
                account_key text NOT NULL,
                display_name text,
                mailbox_active boolean NOT NULL,
                pop_host text,
                pop_port integer NOT NULL,
                pop_security text,
                pop_user_name text,
                pop_accept_invalid_cert boolean NOT NULL,
                pop_active boolean NOT NULL,
                pop_interval_cron text,
                smtp_host text,
                smtp_port integer NOT NULL,
                smtp_security text,
                smtp_user_name text,
                smtp_accept_invalid_cert boolean NOT NULL,
                smtp_active boolean NOT NULL,
                smtp_use_smtp_credentials_for_pop boolean NOT NULL,
                CONSTRAINT pk_mail_account_settings PRIMARY KEY (setting_uid)
            );
            CREATE TABLE reporting.report_query_log (
                log_uid uuid NOT NULL,
                tenant_uid uuid,
                product_area text,
                report_uid uuid,
                report_code text,
                parameters_json jsonb,
                is_success boolean NOT NULL,
                record_count integer NOT NULL,
                error_message text,
                started_at_utc timestamp with time zone NOT NULL,
                finished_at_utc timestamp with time zone,
                duration_ms bigint NOT NULL,
                CONSTRAINT pk_report_query_log PRIMARY KEY (log_uid)
            );
            CREATE TABLE hr.employee_permission_levels (
                employee_uid uuid NOT NULL,
                permission_code text NOT NULL,
                level integer NOT NULL,
                description text,
                CONSTRAINT pk_employee_permission_levels PRIMARY KEY (employee_uid, permission_code, level),
                CONSTRAINT fk_employee_permission_levels_employees_employee_uid FOREIGN KEY (employee_uid) REFERENCES hr.employees (employee_uid) ON DELETE CASCADE
            );
            CREATE TABLE hr.employee_roles (
                employee_uid uuid NOT NULL,
                role_temp_id uuid NOT NULL,
                CONSTRAINT pk_employee_roles PRIMARY KEY (employee_uid, role_temp_id),
                CONSTRAINT fk_employee_roles_employees_employee_uid FOREIGN KEY (employee_uid) REFERENCES hr.employees (employee_uid) ON DELETE CASCADE,
                CONSTRAINT fk_employee_roles_roles_role_temp_id FOREIGN KEY (role_temp_id) REFERENCES auth.roles (role_uid) ON DELETE CASCADE
            );
            CREATE TABLE hr.employee_permissions (
                employee_uid uuid NOT NULL,
                permission_temp_id uuid NOT NULL,
                CONSTRAINT pk_employee_permissions PRIMARY KEY (employee_uid, permission_temp_id),
                CONSTRAINT fk_employee_permissions_employees_employee_uid FOREIGN KEY (employee_uid) REFERENCES hr.employees (employee_uid) ON DELETE CASCADE,
                CONSTRAINT fk_employee_permissions_permissions_permission_temp_id FOREIGN KEY (permission_temp_id) REFERENCES auth.permissions (permission_uid) ON DELETE CASCADE
            );
            CREATE INDEX "IX_files_CompanyTempId_FileKind" ON files.files (company_temp_id, file_kind);
            CREATE UNIQUE INDEX ix_cfg_app_profile_menus_app_profile_uid_tenant_application_te ON cfg.cfg_app_profile_menus (app_profile_uid, tenant_application_temp_id, menu_uid);
            CREATE UNIQUE INDEX ix_cfg_app_profiles_area_company_uid ON cfg.cfg_app_profiles (area, company_uid);
            CREATE INDEX ix_departments_path ON hr.departments USING btree (department_path text_pattern_ops);
            CREATE INDEX ix_employee_permissions_permission_temp_id ON hr.employee_permissions (permission_temp_id);
            CREATE INDEX ix_employee_roles_role_temp_id ON hr.employee_roles (role_temp_id);
            CREATE INDEX ix_employees_department_uid ON hr.employees (department_uid);
            CREATE UNIQUE INDEX ix_employees_external_employee_id ON hr.employees (external_employee_id) WHERE external_employee_id IS NOT NULL;
            CREATE INDEX ix_employees_user_uid ON hr.employees (user_uid);
            CREATE INDEX "IX_file_entity_mappings_EntityCode_EntityUid_DeletedAtUtc" ON files.file_entity_mappings (entity_code, entity_uid, deleted_at_utc);
            CREATE INDEX "IX_file_entity_mappings_FileUid" ON files.file_entity_mappings (file_uid);
            CREATE UNIQUE INDEX "UQ_file_entity_mappings_role_entity_deleted" ON files.file_entity_mappings (role_code, entity_code, entity_uid, deleted_at_utc);
            CREATE INDEX "IX_file_entity_snapshots_EntityCode_EntityUid_RoleCode" ON files.file_entity_snapshots (entity_code, entity_uid, role_code);
            CREATE UNIQUE INDEX ix_mail_account_settings_account_key ON mail.mail_account_settings (account_key);
            CREATE INDEX ix_report_query_log_report_uid_started_at_utc ON reporting.report_query_log (report_uid, started_at_utc);
            CREATE INDEX ix_report_query_log_started_at_utc ON reporting.report_query_log (started_at_utc);
            CREATE INDEX ix_report_query_log_tenant_uid_product_area_started_at_utc ON reporting.report_query_log (tenant_uid, product_area, started_at_utc);
            """);
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Drops the link tables and the other new tables before hr.employees, which their foreign
        // keys reference. It then undoes the files.files changes, renaming columns back before
        // original_filename gets its varchar length again; PostgreSQL refuses those length changes
        // if a stored value is longer than the limit. Re-added columns hold only their defaults
        // ('-infinity' for created_at_utc, an empty string for storage_provider) or NULL, so the
        // values Up dropped are not restored. The schemas go last and without CASCADE, so each
        // drop succeeds only once its tables are gone.
        migrationBuilder.Sql(
            """
            DROP TABLE cfg.cfg_app_profile_menus;
            DROP TABLE cfg.cfg_app_profiles;
            DROP TABLE hr.departments;
            DROP TABLE hr.employee_permission_levels;
            DROP TABLE hr.employee_permissions;
            DROP TABLE hr.employee_roles;
            DROP TABLE files.file_entity_mappings;
            DROP TABLE files.file_entity_snapshots;
            DROP TABLE mail.mail_account_settings;
            DROP TABLE reporting.report_query_log;
            DROP TABLE hr.employees;
            DROP INDEX files."IX_files_CompanyTempId_FileKind";
            ALTER TABLE reporting.report_definitions DROP COLUMN default_parameters_template_json;
            ALTER TABLE reporting.report_definitions DROP COLUMN order_format;
            ALTER TABLE files.files DROP COLUMN company_temp_id;
            ALTER TABLE files.files DROP COLUMN file_kind;
            ALTER TABLE files.files RENAME COLUMN file_size TO size_bytes;
            ALTER TABLE files.files RENAME COLUMN file_name TO original_filename;
            ALTER TABLE files.files ALTER COLUMN storage_path TYPE character varying(2000);
            ALTER TABLE files.files ALTER COLUMN content_type TYPE character varying(200);
            ALTER TABLE files.files ALTER COLUMN original_filename TYPE character varying(500);
            ALTER TABLE files.files ADD checksum_sha256 character varying(64);
            ALTER TABLE files.files ADD created_at_utc timestamp with time zone NOT NULL DEFAULT TIMESTAMPTZ '-infinity';
            ALTER TABLE files.files ADD metadata_json jsonb;
            ALTER TABLE files.files ADD product_area character varying(100);
            ALTER TABLE files.files ADD storage_provider character varying(50) NOT NULL DEFAULT '';
            ALTER TABLE files.files ADD tenant_uid uuid;
            CREATE INDEX "IX_files_checksum_sha256" ON files.files (checksum_sha256);
            CREATE UNIQUE INDEX "IX_files_storage_path" ON files.files (storage_path);
            CREATE INDEX "IX_files_tenant_uid_product_area_created_at_utc" ON files.files (tenant_uid, product_area, created_at_utc);
            DROP SCHEMA IF EXISTS cfg;
            DROP SCHEMA IF EXISTS hr;
            DROP SCHEMA IF EXISTS mail;
            """);
    }
}
