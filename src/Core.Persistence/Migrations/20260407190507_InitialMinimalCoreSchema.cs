/*
 * Sets up the starting PostgreSQL layout for CoreDbContext by running raw SQL instead of builder
 * calls. Up creates the identity and tenancy schemas only when they are missing, then creates the
 * tenants and users tables with their primary keys and indexes. Down removes the tables first and
 * then the schemas. The two tables have no foreign key between them, so users.tenant_uid is linked
 * to tenants only by convention.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Core.Persistence.Migrations
{
    [DbContext(typeof(CoreDbContext))]
    [Migration("20260407190507_InitialMinimalCoreSchema")]
    public partial class InitialMinimalCoreSchema : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each schema is created inside a DO block with a $EF$-quoted PL/pgSQL body, so an
            // existing schema is skipped rather than raising an error. The CREATE TABLE statements
            // have no IF NOT EXISTS, so running Up against existing tables fails. The unique index
            // rejects two tenants with the same tenant_number. Nullable tenant_uid lets a user
            // belong to no tenant, and it is indexed for lookups by tenant.
            migrationBuilder.Sql(
                """
                DO $EF$
                BEGIN
                    IF NOT EXISTS(SELECT 1 FROM pg_namespace WHERE nspname = 'identity') THEN
                        CREATE SCHEMA identity;
                    END IF;
                END $EF$;
                DO $EF$
                BEGIN
                    IF NOT EXISTS(SELECT 1 FROM pg_namespace WHERE nspname = 'tenancy') THEN
                        CREATE SCHEMA tenancy;
                    END IF;
                END $EF$;
                CREATE TABLE tenancy.tenants (
                    tenant_id uuid NOT NULL,
                    api_access_enabled boolean NOT NULL,
                    display_name character varying(200) NOT NULL,
                    is_active boolean NOT NULL,
                    revision_date_time_utc timestamp with time zone NOT NULL,
                    tenant_code character varying(64),
                    tenant_number integer NOT NULL,
                    tenant_type character varying(64) NOT NULL,
                    CONSTRAINT "PK_tenants" PRIMARY KEY (tenant_id)
                );
                CREATE TABLE identity.users (
                    user_uid uuid NOT NULL,
                    created_at_utc timestamp with time zone NOT NULL,
                    display_name character varying(200) NOT NULL,
                    email_address character varying(200),
                    first_name character varying(100) NOT NULL,
                    is_active boolean NOT NULL,
                    last_name character varying(100) NOT NULL,
                    password_hash character varying(255),
                    tenant_uid uuid,
                    updated_at_utc timestamp with time zone NOT NULL,
                    user_type character varying(50) NOT NULL,
                    username character varying(200),
                    CONSTRAINT "PK_users" PRIMARY KEY (user_uid)
                );
                CREATE INDEX "IX_tenants_display_name" ON tenancy.tenants (display_name);
                CREATE UNIQUE INDEX "IX_tenants_tenant_number" ON tenancy.tenants (tenant_number);
                CREATE INDEX "IX_users_tenant_uid" ON identity.users (tenant_uid);
                CREATE INDEX "IX_users_user_type" ON identity.users (user_type);
                """);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Tables must be dropped before their schemas, because DROP SCHEMA without CASCADE
            // fails while the schema still holds objects. DROP TABLE has no IF EXISTS, so Down
            // errors if either table is already gone.
            migrationBuilder.Sql(
                """
                DROP TABLE identity.users;
                DROP TABLE tenancy.tenants;
                DROP SCHEMA IF EXISTS identity;
                DROP SCHEMA IF EXISTS tenancy;
                """);
        }
    }
}
