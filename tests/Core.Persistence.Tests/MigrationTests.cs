/*
 * Runs the migrations against real PostgreSQL databases, each test creating its own through
 * TestDatabase or MigratedDatabase. Tests either migrate fully or stop at a named migration
 * through IMigrator. They then check the outcome with EF queries, raw Npgsql commands or
 * information_schema, covering applied order and seeded grants, refusal of repeated rows, data
 * kept across an upgrade, full rollback, and the live columns against a migration's stored model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.Extensions.DependencyInjection;
using Core.Persistence.Migrations;

namespace Core.Persistence.Tests;

public class MigrationTests
{
    [Fact]
    public void MigrateAppliesEveryMigrationInOrderWithSeededRolesAndPermissions()
    {
        var database = new TestDatabase();
        using (var context = database.NewContext())
        {
            context.Database.Migrate();
            // GetMigrations lists the assembly's migrations and GetAppliedMigrations reads the
            // history table, so equality means none was skipped.
            Assert.Equal(context.Database.GetMigrations(), context.Database.GetAppliedMigrations());
            // Pins the first five IDs by name and position, so renaming one of them or inserting
            // another migration before them fails here.
            Assert.Equal(
                [
                    "20260407190507_InitialMinimalCoreSchema",
                    "20260622205537_20260622_CompleteCorePersistenceSchema",
                    "20260705030506_AddUserPreferences",
                    "20260724161927_AddContextScopedAuthorization",
                    "20260724190130_AddExternalIdentityPermissionMappings",
                ],
                context.Database.GetAppliedMigrations().Take(5));
        }

        using (var context = database.NewContext())
        {
            // ToList ends the database query so ToLookup groups in memory; looking up a missing
            // role code would yield an empty sequence rather than throw.
            var grants = (from link in context.RolePermissions
                          join role in context.Roles on link.RoleUid equals role.RoleUid
                          join permission in context.Permissions on link.PermissionUid equals permission.PermissionUid
                          select new { role.RoleCode, permission.PermissionCode })
                .ToList()
                .ToLookup(grant => grant.RoleCode, grant => grant.PermissionCode);

            // The query has no ORDER BY, so the admin codes are sorted before comparing.
            Assert.Equal(["portal.developer.access", "portal.settings.manage", "portal.users.manage"], grants["portal.admin"].Order());
            Assert.Equal(["portal.developer.access"], grants["portal.developer"]);

            // A second Migrate with nothing pending must not rerun the seed inserts, so all three
            // counts stay equal.
            var before = (context.Roles.Count(), context.Permissions.Count(), context.RolePermissions.Count());
            context.Database.Migrate();
            Assert.Equal(before, (context.Roles.Count(), context.Permissions.Count(), context.RolePermissions.Count()));
            // An empty pending list confirms the repeated Migrate had no work left.
            Assert.Empty(context.Database.GetPendingMigrations());
        }
    }

    [Fact]
    public void GlobalRowsWithoutTenantOrProductAreaAreRefusedTwice()
    {
        using var connection = new MigratedDatabase().OpenConnection();
        // Each statement runs twice on one connection: the first must insert and the identical
        // second must fail with PostgresException. Keys come from gen_random_uuid() on each run,
        // so the refusal rests on the other columns, not on the primary key.
        foreach (var insert in new[]
        {
            "INSERT INTO localization.localization_resources (resource_uid, created_at_utc, key, language_code, updated_at_utc, value) VALUES (gen_random_uuid(), now(), 'greeting', 'en', now(), 'Hello')",
            "INSERT INTO localization.tenant_localization_overrides (override_uid, created_at_utc, key, language_code, updated_at_utc, value) VALUES (gen_random_uuid(), now(), 'greeting', 'en', now(), 'Hi')",
            "INSERT INTO versioning.tenant_version_pins (pin_uid, pinned_at_utc, tenant_uid, version_key) VALUES (gen_random_uuid(), now(), '00000000-0000-7000-8000-000000000001', 'v1')",
            "INSERT INTO terminology.canonical_terms (canonical_term_uid, canonical_key, created_at_utc, default_plural_label, default_singular_label) VALUES (gen_random_uuid(), 'customer', now(), 'Customers', 'Customer')",
            "INSERT INTO terminology.tenant_terminology (terminology_uid, canonical_key, created_at_utc, plural_label, singular_label, updated_at_utc) VALUES (gen_random_uuid(), 'customer', now(), 'Clients', 'Client', now())",
            "INSERT INTO messaging.message_templates (template_uid, created_at_utc, key, name) VALUES (gen_random_uuid(), now(), 'welcome', 'Welcome')",
            "INSERT INTO notifications.notification_categories (category_uid, category_key, created_at_utc, required) VALUES (gen_random_uuid(), 'billing', now(), true)",
            "INSERT INTO notifications.notification_templates (template_uid, category_key, channel, created_at_utc, updated_at_utc) VALUES (gen_random_uuid(), 'billing', 'email', now(), now())",
            "INSERT INTO notifications.notification_preferences (preferences_uid, updated_at_utc, user_uid) VALUES (gen_random_uuid(), now(), 'ada')",
            "INSERT INTO features.experiment_assignments (assignment_uid, assigned_at_utc, experiment_uid, user_uid, variant_key) VALUES (gen_random_uuid(), now(), '00000000-0000-7000-8000-000000000001', 'ada', 'a')",
            "INSERT INTO webhooks.webhook_configs (webhook_config_uid, created_at_utc, enabled, endpoint_url, key, tenant_uid) VALUES (gen_random_uuid(), now(), true, 'https://example.com/hook', 'orders', '00000000-0000-7000-8000-000000000001')",
        })
        {
            new Npgsql.NpgsqlCommand(insert, connection).ExecuteNonQuery();
            Assert.Throws<Npgsql.PostgresException>(() => new Npgsql.NpgsqlCommand(insert, connection).ExecuteNonQuery());
        }
    }

    [Fact]
    public void UpgradeKeepsStoredFileNamesAndRollbackReachesAnEmptyDatabase()
    {
        var database = new TestDatabase();
        using var context = database.NewContext();
        var migrator = context.GetService<IMigrator>();
        // Stops at the last of the five pinned migrations, so the insert below targets the files
        // table as it stands at that point.
        migrator.Migrate("20260724190130_AddExternalIdentityPermissionMappings");
        using (var connection = database.OpenConnection())
        {
            new Npgsql.NpgsqlCommand(
                """
                INSERT INTO files.files (file_uid, content_type, created_at_utc, original_filename, size_bytes, storage_path, storage_provider)
                VALUES (gen_random_uuid(), 'application/pdf', now(), 'contract.pdf', 1024, 'files/contract.pdf', 'disk')
                """, connection).ExecuteNonQuery();
        }

        // Applies the later migrations over that row; reading back contract.pdf and 1024 shows the
        // existing values were carried across.
        context.Database.Migrate();
        var file = context.Files.Single();
        Assert.Equal(("contract.pdf", 1024L), (file.FileName, file.FileSize));

        // The target "0" reverts every applied migration by running each Down in reverse order.
        migrator.Migrate("0");
        Assert.Empty(context.Database.GetAppliedMigrations());
    }

    [Fact]
    public void SchemaUpToAddUserPreferencesMatchesItsSnapshot()
    {
        var database = new TestDatabase();
        using var context = database.NewContext();
        // The live schema should now match the model stored with this migration, not the current
        // model.
        context.GetService<IMigrator>().Migrate("20260705030506_AddUserPreferences");

        // TargetModel is that stored model; each property becomes schema.table.column, the same
        // shape the SQL below builds.
        var expected = new AddUserPreferences().TargetModel!.GetEntityTypes()
            .SelectMany(entity => entity.GetProperties().Select(property =>
                $"{entity.GetSchema()}.{entity.GetTableName()}.{property.GetColumnName()}"))
            .Order()
            .ToList();

        using var connection = database.OpenConnection();
        var actual = new List<string>();
        // Leaves out the system catalogs and EF's history table, which the model does not
        // describe.
        using (var reader = new Npgsql.NpgsqlCommand(
            """
            SELECT table_schema || '.' || table_name || '.' || column_name FROM information_schema.columns
            WHERE table_schema NOT IN ('pg_catalog', 'information_schema') AND table_name <> '__EFMigrationsHistory'
            """, connection).ExecuteReader())
        {
            while (reader.Read())
            {
                actual.Add(reader.GetString(0));
            }
        }

        // Both sides are sorted, so only a missing, extra or renamed column fails.
        Assert.Equal(expected, actual.Order());
    }
}
