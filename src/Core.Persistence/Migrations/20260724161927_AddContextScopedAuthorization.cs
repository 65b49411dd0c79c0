/*
 * Applies an Entity Framework Core migration as raw PostgreSQL that adds application and
 * revocation context to sessions and product and application scope to grants, and introduces a
 * permission catalog linked to roles. Up changes the schema first and then seeds system roles,
 * permissions and role-to-permission links, and Down reverses the schema changes. Each statement
 * is guarded with IF EXISTS, IF NOT EXISTS, NOT EXISTS or ON CONFLICT, so a partly applied
 * database can take either script again without failing on objects or rows that are already there.
 */
#nullable disable
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Core.Persistence.Migrations;

/// <inheritdoc />
[DbContext(typeof(CoreDbContext))]
[Migration("20260724161927_AddContextScopedAuthorization")]
public partial class AddContextScopedAuthorization : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Order matters here: permissions must exist before role_permissions can reference it, and
        // the seed inserts run after both tables and the roles exist. The NOT NULL
        // authorization_updated_at_utc column carries DEFAULT now() so existing session rows get a
        // value when it is added. The old three-column grant index is dropped because the new
        // five-column index begins with the same user_uid, role_uid, tenant_uid prefix and can
        // serve those lookups. Roles and permissions are skipped by matching role_code or
        // permission_code rather than by key. Each link insert joins one role row to the listed
        // permission rows: portal.admin yields three links and portal.developer one. ON CONFLICT
        // DO NOTHING relies on the composite primary key to ignore links that already exist.
        migrationBuilder.Sql(
            """
            ALTER TABLE identity.sessions
                ADD COLUMN IF NOT EXISTS application_id varchar(120) NULL,
                ADD COLUMN IF NOT EXISTS revoked_at_utc timestamptz NULL,
                ADD COLUMN IF NOT EXISTS authorization_updated_at_utc timestamptz NOT NULL DEFAULT now();

            ALTER TABLE auth.grants
                ADD COLUMN IF NOT EXISTS product_code varchar(64) NULL,
                ADD COLUMN IF NOT EXISTS application_id varchar(120) NULL;

            CREATE TABLE IF NOT EXISTS auth.permissions (
                permission_uid uuid NOT NULL DEFAULT uuidv7(),
                permission_code varchar(180) NOT NULL,
                resource varchar(120) NOT NULL,
                action varchar(80) NOT NULL,
                description varchar(400) NULL,
                CONSTRAINT pk_permissions PRIMARY KEY (permission_uid)
            );

            CREATE TABLE IF NOT EXISTS auth.role_permissions (
                role_uid uuid NOT NULL,
                permission_uid uuid NOT NULL,
                CONSTRAINT pk_role_permissions PRIMARY KEY (role_uid, permission_uid),
                CONSTRAINT fk_role_permissions_roles
                    FOREIGN KEY (role_uid) REFERENCES auth.roles (role_uid) ON DELETE CASCADE,
                CONSTRAINT fk_role_permissions_permissions
                    FOREIGN KEY (permission_uid) REFERENCES auth.permissions (permission_uid) ON DELETE CASCADE
            );

            DROP INDEX IF EXISTS auth."IX_grants_user_uid_role_uid_tenant_uid";
            CREATE INDEX IF NOT EXISTS "IX_sessions_user_uid_revoked_at_utc_expires_at_utc"
                ON identity.sessions (user_uid, revoked_at_utc, expires_at_utc);
            CREATE INDEX IF NOT EXISTS "IX_grants_user_uid_role_uid_tenant_uid_product_code_applicatio~"
                ON auth.grants (user_uid, role_uid, tenant_uid, product_code, application_id);
            CREATE UNIQUE INDEX IF NOT EXISTS "IX_permissions_permission_code"
                ON auth.permissions (permission_code);
            CREATE INDEX IF NOT EXISTS "IX_role_permissions_permission_uid"
                ON auth.role_permissions (permission_uid);

            INSERT INTO auth.roles (role_uid, role_code, display_name, description, is_system_role)
            SELECT uuidv7(), seed.role_code, seed.display_name, seed.description, true
            FROM (
                VALUES
                    ('platform.superuser', 'Platform superuser', 'High-trust platform support role. Product permissions remain explicitly mapped.'),
                    ('portal.admin', 'Portal admin', 'Portal administration bundle.'),
                    ('portal.developer', 'Portal developer', 'Transitional development and diagnostics role.'),
                    ('tenant.operator', 'Tenant operator', 'Tenant operational role.'),
                    ('tenant.viewer', 'Tenant viewer', 'Tenant read-only role.')
            ) AS seed(role_code, display_name, description)
            WHERE NOT EXISTS (
                SELECT 1
                FROM auth.roles existing
                WHERE existing.role_code = seed.role_code
            );

            INSERT INTO auth.permissions (permission_uid, permission_code, resource, action, description)
            SELECT uuidv7(), seed.permission_code, seed.resource, seed.action, seed.description
            FROM (
                VALUES
                    ('portal.users.manage', 'portal.users', 'manage', 'Create, update, and deactivate portal users.'),
                    ('portal.developer.access', 'portal.developer', 'access', 'Transitional access to developer and diagnostics areas.'),
                    ('portal.settings.manage', 'portal.settings', 'manage', 'Manage portal settings and integrations.')
            ) AS seed(permission_code, resource, action, description)
            WHERE NOT EXISTS (
                SELECT 1
                FROM auth.permissions existing
                WHERE existing.permission_code = seed.permission_code
            );

            INSERT INTO auth.role_permissions (role_uid, permission_uid)
            SELECT role.role_uid, permission.permission_uid
            FROM auth.roles role
            JOIN auth.permissions permission
              ON permission.permission_code IN (
                  'portal.users.manage',
                  'portal.developer.access',
                  'portal.settings.manage')
            WHERE role.role_code = 'portal.admin'
            ON CONFLICT DO NOTHING;

            INSERT INTO auth.role_permissions (role_uid, permission_uid)
            SELECT role.role_uid, permission.permission_uid
            FROM auth.roles role
            JOIN auth.permissions permission
              ON permission.permission_code = 'portal.developer.access'
            WHERE role.role_code = 'portal.developer'
            ON CONFLICT DO NOTHING;
            """);
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Drops role_permissions before permissions because of the foreign key between them, then
        // restores the three-column grant index before the added columns are removed. Index names
        // are schema-qualified here because DROP INDEX looks them up by name rather than through a
        // table. Dropping the columns discards any product, application and revocation data
        // written since Up. Roles seeded into auth.roles are left in place.
        migrationBuilder.Sql(
            """
            DROP TABLE IF EXISTS auth.role_permissions;
            DROP TABLE IF EXISTS auth.permissions;

            DROP INDEX IF EXISTS identity."IX_sessions_user_uid_revoked_at_utc_expires_at_utc";
            DROP INDEX IF EXISTS auth."IX_grants_user_uid_role_uid_tenant_uid_product_code_applicatio~";
            CREATE INDEX IF NOT EXISTS "IX_grants_user_uid_role_uid_tenant_uid"
                ON auth.grants (user_uid, role_uid, tenant_uid);

            ALTER TABLE auth.grants
                DROP COLUMN IF EXISTS product_code,
                DROP COLUMN IF EXISTS application_id;

            ALTER TABLE identity.sessions
                DROP COLUMN IF EXISTS application_id,
                DROP COLUMN IF EXISTS revoked_at_utc,
                DROP COLUMN IF EXISTS authorization_updated_at_utc;
            """);
    }
}
