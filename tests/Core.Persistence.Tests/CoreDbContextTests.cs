/*
 * Round-trips the CoreDbContext mappings on a database built by its migrations. Each test writes
 * entities through Save and reads them back through a fresh context, so values and navigations
 * come from the database rather than the change tracker. Several tests also check the unique and
 * cascade rules the tables enforce by expecting DbUpdateException. Codes, keys and tenant numbers
 * are made unique with new Guids or random numbers, because all tests share one fixture database
 * and only one of them deletes anything.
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
using Microsoft.EntityFrameworkCore;

namespace Core.Persistence.Tests;

/// <summary>Each job writes through one CoreDbContext and reads back through a new one, on a migrated database.</summary>
public class CoreDbContextTests(MigratedDatabase database) : IClassFixture<MigratedDatabase>
{
    /// <summary>
    /// Taken once for the class, so every timestamp written in a test run is the same value.
    /// </summary>
    private static readonly DateTime Now = DateTime.UtcNow;

    /// <summary>
    /// Each call uses its own context and disposes it, so a save that throws leaves no tracked
    /// entities behind for later calls. AddRange also inserts new entities reached only through
    /// navigations.
    /// </summary>
    private void Save(params object[] entities)
    {
        using var context = database.NewContext();
        context.AddRange(entities);
        context.SaveChanges();
    }

    /// <summary>
    /// A new Guid and a random tenant number keep tenants from different tests apart.
    /// </summary>
    private static TenantEntity NewTenant() => new()
    {
        TenantId = Guid.NewGuid(),
        TenantNumber = Random.Shared.Next(),
        DisplayName = "Acme",
        TenantType = "customer",
        IsActive = true,
        RevisionDateTimeUtc = Now,
    };

    /// <summary>
    /// The Guid suffix keeps RoleCode unique, which the first test shows the database requires;
    /// NewPermission does the same for PermissionCode.
    /// </summary>
    private static CoreRoleEntity NewRole() => new() { RoleCode = "role." + Guid.NewGuid(), DisplayName = "Auditor" };

    private static CorePermissionEntity NewPermission() => new() { PermissionCode = "audit." + Guid.NewGuid(), Resource = "audit", Action = "read" };

    [Fact]
    public void AuthCatalogLinksRoleToPermissionRefusesDuplicateRoleCodeAndCascadesDelete()
    {
        var role = NewRole();
        var permission = NewPermission();
        // Only the link is passed. The new role and permission are inserted through its
        // navigations, and their keys are what the read below looks up.
        Save(new CoreRolePermissionEntity { Role = role, Permission = permission });

        using (var context = database.NewContext())
        {
            var link = context.RolePermissions.Include(l => l.Role).Include(l => l.Permission).Single(l => l.RoleUid == role.RoleUid);
            Assert.Equal(role.RoleCode, link.Role!.RoleCode);
            Assert.Equal(permission.PermissionCode, link.Permission!.PermissionCode);
        }

        // A second role with an existing RoleCode fails on save, so role codes are unique.
        Assert.Throws<DbUpdateException>(() => Save(new CoreRoleEntity { RoleCode = role.RoleCode, DisplayName = "Copy" }));

        using (var context = database.NewContext())
        {
            // Deleting the role must remove its links by cascade but leave the permission itself.
            context.Roles.Remove(context.Roles.Single(r => r.RoleUid == role.RoleUid));
            context.SaveChanges();
        }

        using (var context = database.NewContext())
        {
            Assert.False(context.RolePermissions.Any(l => l.RoleUid == role.RoleUid));
            Assert.True(context.Permissions.Any(p => p.PermissionUid == permission.PermissionUid));
        }
    }

    [Fact]
    public void GrantReadsBackWithRoleTenantAndIdentityUser()
    {
        var tenant = NewTenant();
        var user = new IdentityUserEntity
        {
            UserUid = Guid.NewGuid(), TenantUid = tenant.TenantId, UserType = "employee", FirstName = "Ada", LastName = "Lovelace",
            DisplayName = "Ada Lovelace", IsActive = true, CreatedAtUtc = Now, UpdatedAtUtc = Now,
        };
        // The grant carries new user, role and tenant objects, so one save inserts all four rows.
        var grant = new CoreGrantEntity
        {
            IdentityUser = user, Role = NewRole(), Tenant = tenant, ProductCode = "portal", ApplicationId = "portal-web",
            AttributesJson = """{"site": "nyc-01"}""", EffectiveFromUtc = Now, CreatedAtUtc = Now,
        };
        Save(grant);

        using var context = database.NewContext();
        var read = context.Grants.Include(g => g.Role).Include(g => g.Tenant).Include(g => g.IdentityUser).Single(g => g.UserUid == user.UserUid);
        // The grant's key is never set here, yet it reads back non-empty, so it is filled in when
        // saved.
        Assert.NotEqual(Guid.Empty, read.GrantUid);
        Assert.Equal(grant.Role.RoleCode, read.Role!.RoleCode);
        Assert.Equal("Acme", read.Tenant!.DisplayName);
        Assert.Equal("Ada Lovelace", read.IdentityUser!.DisplayName);
        Assert.Equal(("portal", "portal-web", """{"site": "nyc-01"}"""), (read.ProductCode, read.ApplicationId, read.AttributesJson));
    }

    [Fact]
    public void ExternalIdentityPermissionMappingReadsBackAndRefusesTheSameMappingTwice()
    {
        var tenant = NewTenant();
        var permission = NewPermission();
        Save(tenant, permission);
        // Each call builds an equal mapping. Only ApplicationId can vary, to test how null takes
        // part in the uniqueness rule.
        CoreExternalIdentityPermissionMappingEntity NewMapping(string? applicationId = "portal-web") => new()
        {
            TenantUid = tenant.TenantId, PermissionUid = permission.PermissionUid, ProductCode = "portal", ApplicationId = applicationId,
            Provider = "entra", ExternalClaimType = "email", ExternalValue = "ada@example.com", EffectiveFromUtc = Now,
            CreatedAtUtc = Now, CreatedByUserUid = Guid.NewGuid(),
        };
        Save(NewMapping());

        using (var context = database.NewContext())
        {
            var read = context.ExternalIdentityPermissionMappings.Include(m => m.Tenant).Include(m => m.Permission)
                .Single(m => m.TenantUid == tenant.TenantId && m.ExternalValue == "ada@example.com");
            Assert.Equal(tenant.TenantNumber, read.Tenant!.TenantNumber);
            Assert.Equal(permission.PermissionCode, read.Permission!.PermissionCode);
        }

        // The same mapping with an application id is refused. With a null id it is accepted once
        // and then refused, so a null ApplicationId still counts as a value for duplicates.
        Assert.Throws<DbUpdateException>(() => Save(NewMapping()));
        Save(NewMapping(applicationId: null));
        Assert.Throws<DbUpdateException>(() => Save(NewMapping(applicationId: null)));
    }

    [Fact]
    public void ConfigurationAndSecretEntriesAreFoundByScopeTenantAndKey()
    {
        var tenantUid = Guid.NewGuid();
        // Configuration and secret entries share the scope type, tenant and key fields that the
        // reads below filter on.
        Save(
            new CoreConfigurationEntryEntity { ScopeType = "tenant", TenantUid = tenantUid, Key = "theme", ValueJson = "\"dark\"", CreatedAtUtc = Now },
            new CoreSecretEntryEntity { ScopeType = "tenant", TenantUid = tenantUid, Key = "smtp", EncryptedValue = "enc:abc", CreatedAtUtc = Now });

        using var context = database.NewContext();
        Assert.Equal("\"dark\"", context.ConfigurationEntries.Single(e => e.ScopeType == "tenant" && e.TenantUid == tenantUid && e.Key == "theme").ValueJson);
        Assert.Equal("enc:abc", context.SecretEntries.Single(e => e.ScopeType == "tenant" && e.TenantUid == tenantUid && e.Key == "smtp").EncryptedValue);
    }

    [Fact]
    public void ScopedApiKeyRuleReadsBackWithItsApiKey()
    {
        // The Guid after the prefix makes the hashed key unique per run. The rule is saved
        // together with the key through its ApiKey navigation.
        var key = new ApiKeyEntity { HashedKey = "sha256:" + Guid.NewGuid(), KeyType = "scoped", CreatedAtUtc = Now };
        var rule = new ScopedApiKeyRuleEntity { ApiKey = key, AllowedMethodsJson = """["GET"]""", AllowedPathPatternsJson = """["reports/*"]""", CreatedAtUtc = Now, UpdatedAtUtc = Now };
        Save(rule);

        using var context = database.NewContext();
        var read = context.ScopedApiKeyRules.Include(r => r.ApiKey).Single(r => r.ScopeUid == rule.ScopeUid);
        Assert.Equal(key.HashedKey, read.ApiKey!.HashedKey);
        Assert.Equal("""["reports/*"]""", read.AllowedPathPatternsJson);
    }

    [Fact]
    public void FeatureFlagWithOverrideExperimentAndExposureReadBack()
    {
        // The flag's key is set by hand because the override below refers to it by FlagUid rather
        // than by navigation.
        var flag = new FeatureFlagEntity { FlagUid = Guid.NewGuid(), Key = "feature." + Guid.NewGuid(), DefaultValueJson = "false", CreatedAtUtc = Now, UpdatedAtUtc = Now };
        var tenantUid = Guid.NewGuid();
        var experiment = new ExperimentEntity { Key = "exp." + Guid.NewGuid(), VariantsJson = """["a", "b"]""", TargetingRulesJson = """{"country": "TR"}""", CreatedAtUtc = Now, UpdatedAtUtc = Now };
        // An exposure names its flag or experiment by key string, here the experiment's, not by a
        // uid.
        Save(flag, experiment,
            new FeatureFlagOverrideEntity { FlagUid = flag.FlagUid, TenantUid = tenantUid, ValueJson = "true", CreatedAtUtc = Now },
            new FeatureExposureEntity { FlagOrExperimentKey = experiment.Key, TenantUid = tenantUid, VariantOrValue = "b", TimestampUtc = Now, MetadataJson = """{"service": "portal"}""" });

        using var context = database.NewContext();
        Assert.Equal("false", context.FeatureFlags.Single(f => f.Key == flag.Key).DefaultValueJson);
        Assert.Equal("true", context.FeatureFlagOverrides.Single(o => o.FlagUid == flag.FlagUid && o.TenantUid == tenantUid).ValueJson);
        Assert.Equal("""["a", "b"]""", context.Experiments.Single(e => e.Key == experiment.Key).VariantsJson);
        Assert.Equal("b", context.FeatureExposures.Single(e => e.FlagOrExperimentKey == experiment.Key).VariantOrValue);
    }

    [Fact]
    public void ReportDefinitionInstanceAndQueryLogReadBackAndAGlobalDefinitionKeyIsRefusedTwice()
    {
        // This definition belongs to the sales product area; the global definitions below reuse
        // its Key without a product area.
        var definition = new ReportDefinitionEntity
        {
            ReportUid = Guid.NewGuid(), Key = "sales." + Guid.NewGuid(), ProductArea = "sales", Title = "Sales", ParametersJson = """{"from": "date"}""",
            QueryDefinitionJson = """{"table": "orders"}""", ScheduleJson = """{"cron": "0 6 * * *"}""", OrderFormat = "date desc",
            DefaultParametersTemplateJson = """{"from": "today"}""", CreatedAtUtc = Now, UpdatedAtUtc = Now,
        };
        var instance = new ReportInstanceEntity { ReportUid = definition.ReportUid, ProductArea = "sales", ParametersJson = """{"from": "2026-01-01"}""", Status = "done", CreatedAtUtc = Now };
        // The query log row ties to the definition by ReportUid and ReportCode, and records the
        // run's count, timing and outcome.
        Save(definition, instance, new ReportQueryLogEntity
        {
            ReportUid = definition.ReportUid, ReportCode = definition.Key, ParametersJson = """{"from": "2026-01-01"}""", IsSuccess = true,
            RecordCount = 3, StartedAtUtc = Now, FinishedAtUtc = Now, DurationMs = 12,
        });

        using var context = database.NewContext();
        var read = context.ReportDefinitions.Single(d => d.ReportUid == definition.ReportUid);
        Assert.Equal((definition.ParametersJson, definition.QueryDefinitionJson, definition.ScheduleJson, definition.DefaultParametersTemplateJson, "date desc"),
            (read.ParametersJson, read.QueryDefinitionJson, read.ScheduleJson, read.DefaultParametersTemplateJson, read.OrderFormat));
        Assert.Equal("done", context.ReportInstances.Single(i => i.ReportUid == definition.ReportUid).Status);
        Assert.Equal(3, context.ReportQueryLogs.Single(l => l.ReportUid == definition.ReportUid).RecordCount);

        // No ProductArea is set, which makes this a global definition under the same Key.
        ReportDefinitionEntity NewGlobalDefinition() => new() { ReportUid = Guid.NewGuid(), Key = definition.Key, Title = "Sales", CreatedAtUtc = Now, UpdatedAtUtc = Now };
        // The first global copy is accepted although the sales definition has the same Key, so
        // keys are unique per product area. The second global copy is refused, so a definition
        // without a product area cannot repeat either.
        Save(NewGlobalDefinition());
        Assert.Throws<DbUpdateException>(() => Save(NewGlobalDefinition()));
    }

    [Fact]
    public void EmployeeReadsBackWithRolesPermissionsAndPermissionLevel()
    {
        // The department is saved in the same call as the employee. The employee points to it only
        // by DepartmentUid, and the migration gives hr.employees an index on that column but no
        // foreign key.
        var department = new HrDepartmentEntity { DepartmentUid = Guid.NewGuid(), DepartmentName = "Finance", DepartmentPath = "/root/finance/" };
        var role = NewRole();
        var permission = NewPermission();
        var employee = new HrEmployeeEntity { ExternalEmployeeId = "E-" + Guid.NewGuid(), FirstName = "Ada", LastName = "Lovelace", DepartmentUid = department.DepartmentUid };
        // Roles and permissions are added through the employee's collections, so saving the
        // employee also writes the link rows.
        employee.Roles.Add(new HrEmployeeRoleEntity { Role = role });
        employee.Permissions.Add(new HrEmployeePermissionEntity { Permission = permission });
        // The permission level reaches its employee through the Employee navigation, which
        // supplies the EmployeeUid part of its composite key.
        Save(department, employee, new HrEmployeePermissionLevelEntity { Employee = employee, PermissionCode = "finance.approve", Level = 2 });

        using var context = database.NewContext();
        // ThenInclude loads the role and permission behind each link row, which the asserts need.
        var read = context.HrEmployees.Include(e => e.Roles).ThenInclude(r => r.Role).Include(e => e.Permissions).ThenInclude(p => p.Permission)
            .Single(e => e.EmployeeUid == employee.EmployeeUid);
        // Assert.Single also checks that exactly one link of each kind was saved.
        Assert.Equal(role.RoleCode, Assert.Single(read.Roles).Role!.RoleCode);
        Assert.Equal(permission.PermissionCode, Assert.Single(read.Permissions).Permission!.PermissionCode);
        Assert.Equal(2, context.HrEmployeePermissionLevels.Single(l => l.EmployeeUid == employee.EmployeeUid).Level);
        Assert.Equal("Finance", context.HrDepartments.Single(d => d.DepartmentUid == read.DepartmentUid).DepartmentName);
    }

    [Fact]
    public void MailAccountSettingIsFoundByAccountKey()
    {
        var accountKey = "support-" + Guid.NewGuid();
        // The account key has a Guid suffix because the migration puts a unique index on
        // account_key.
        Save(new MailAccountSettingEntity { AccountKey = accountKey, PopHost = "pop.example.com", PopPort = 995, PopIntervalCron = "*/5 * * * *", SmtpHost = "smtp.example.com", SmtpPort = 587, SmtpActive = true });

        using var context = database.NewContext();
        var read = context.MailAccountSettings.Single(s => s.AccountKey == accountKey);
        Assert.Equal(("pop.example.com", 995, 587, true), (read.PopHost, read.PopPort, read.SmtpPort, read.SmtpActive));
    }

    [Fact]
    public void AppProfileReadsBackWithItsMenu()
    {
        var profile = new ConfigAppProfileEntity { AppProfileUid = Guid.NewGuid(), Area = "portal", CompanyUid = Guid.NewGuid() };
        var menuUid = Guid.NewGuid();
        // The menu refers to its profile only by AppProfileUid; the migration has no foreign key
        // between the two tables.
        Save(profile, new ConfigAppProfileMenuEntity { AppProfileUid = profile.AppProfileUid, TenantApplicationTempId = 7, MenuUid = menuUid });

        using var context = database.NewContext();
        Assert.Equal("portal", context.ConfigAppProfiles.Single(p => p.CompanyUid == profile.CompanyUid).Area);
        Assert.Equal(menuUid, context.ConfigAppProfileMenus.Single(m => m.AppProfileUid == profile.AppProfileUid).MenuUid);
    }

    [Fact]
    public void FileReadsBackWithMappingsAndSnapshotAndRefusesADuplicateActiveMapping()
    {
        // The new FileKind and CompanyTempId columns are set alongside the renamed FileName and
        // FileSize.
        var file = new FileEntity { FileUid = Guid.NewGuid(), CompanyTempId = 1, FileKind = 2, StoragePath = "files/contract.pdf", FileName = "contract.pdf", FileSize = 1024, ContentType = "application/pdf" };
        var entityUid = Guid.NewGuid();
        // DeletedAtUtc is left at its default, so every mapping built here is an active one.
        FileEntityMappingEntity NewMapping(string role) => new() { FileUid = file.FileUid, RoleCode = role, EntityCode = "contract", EntityUid = entityUid, CreatedAtUtc = Now };
        // Two roles for the same entity are allowed because role_code is part of the unique index.
        file.EntityMappings.Add(NewMapping("document"));
        file.EntityMappings.Add(NewMapping("invoice"));
        Save(file, new FileEntitySnapshotEntity
        {
            SnapshotUid = Guid.NewGuid(), EntityCode = "contract", EntityUid = entityUid, RoleCode = "document", FileUid = file.FileUid,
            StoragePath = file.StoragePath, AttachedFileName = file.FileName, EntityPayload = """{"number": "C-1"}""",
        });

        using (var context = database.NewContext())
        {
            var read = context.Files.Include(f => f.EntityMappings).Single(f => f.FileUid == file.FileUid);
            // Order sorts the role codes, so the comparison does not depend on the order in which
            // rows come back.
            Assert.Equal(["document", "invoice"], read.EntityMappings.Select(m => m.RoleCode).Order());
            Assert.Equal("""{"number": "C-1"}""", context.FileEntitySnapshots.Single(s => s.EntityUid == entityUid).EntityPayload);
        }

        // A third mapping with role document for the same entity, still active, matches an
        // existing row on role, entity code, entity uid and DeletedAtUtc, so the unique index
        // refuses it.
        Assert.Throws<DbUpdateException>(() => Save(NewMapping("document")));
    }
}
