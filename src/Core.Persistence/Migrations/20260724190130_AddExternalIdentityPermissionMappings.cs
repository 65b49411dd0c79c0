/*
 * An EF Core migration that creates, and on rollback drops, a PostgreSQL table linking an external
 * identity claim value, scoped by tenant, product, provider and optional application, to a
 * permission. Both directions run raw SQL instead of builder calls.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace Core.Persistence.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(CoreDbContext))]
    [Migration("20260724190130_AddExternalIdentityPermissionMappings")]
    public partial class AddExternalIdentityPermissionMappings : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Rows are removed automatically when their permission or tenant is deleted. NULLS NOT
            // DISTINCT makes a null application_id count as equal, so two rows with the same tuple
            // and both application_id null conflict instead of both being accepted. Revoked or
            // expired rows stay in the unique index, so the same tuple cannot be inserted again
            // while they exist.
            migrationBuilder.Sql(
                """
                CREATE TABLE auth.external_identity_permission_mappings (
                    mapping_uid uuid NOT NULL DEFAULT (uuidv7()),
                    tenant_uid uuid NOT NULL,
                    product_code character varying(64) NOT NULL,
                    provider character varying(80) NOT NULL,
                    external_claim_type character varying(20) NOT NULL,
                    external_value character varying(256) NOT NULL,
                    permission_uid uuid NOT NULL,
                    application_id character varying(120),
                    effective_from_utc timestamp with time zone NOT NULL,
                    effective_to_utc timestamp with time zone,
                    created_at_utc timestamp with time zone NOT NULL,
                    created_by_user_uid uuid NOT NULL,
                    revoked_at_utc timestamp with time zone,
                    revoked_by_user_uid uuid,
                    CONSTRAINT pk_external_identity_permission_mappings PRIMARY KEY (mapping_uid),
                    CONSTRAINT fk_external_identity_permission_mappings_permissions FOREIGN KEY (permission_uid) REFERENCES auth.permissions (permission_uid) ON DELETE CASCADE,
                    CONSTRAINT fk_external_identity_permission_mappings_tenants FOREIGN KEY (tenant_uid) REFERENCES tenancy.tenants (tenant_id) ON DELETE CASCADE
                );
                CREATE INDEX ix_external_identity_permission_mappings_permission_uid ON auth.external_identity_permission_mappings (permission_uid);
                CREATE UNIQUE INDEX ix_external_identity_permission_mappings_tenant_uid_product_co ON auth.external_identity_permission_mappings (tenant_uid, product_code, application_id, provider, external_claim_type, external_value, permission_uid) NULLS NOT DISTINCT;
                """);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its indexes, constraints and every stored mapping,
            // so rolling back loses that data.
            migrationBuilder.Sql(
                """
                DROP TABLE auth.external_identity_permission_mappings;
                """);
        }
    }
}
