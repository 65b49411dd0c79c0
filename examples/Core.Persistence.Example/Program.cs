/*
 * Migrates the database named by the only argument, seeds a role with one permission if that role
 * code is missing, prints each role with its sorted permission codes, then prints the count and
 * total time of measurements from the Core.Persistence meter. The listener starts before the
 * context is created, so the migration's commands are counted too.
 */
using System.Diagnostics.Metrics;
using Core.Persistence;
using Core.Persistence.Entities.Authorization;
using Core.Persistence.Metrics;
using Microsoft.EntityFrameworkCore;

// What a caller of the library does: migrate, write a role with a permission, list the roles,
// and read what the query metrics interceptor measured.
if (args.Length != 1)
{
    Console.Error.WriteLine("usage: dotnet run --project examples/Core.Persistence.Example -- \"<connection string>\"");
    return 1;
}

var commands = 0;
var totalMilliseconds = 0.0;
using var listener = new MeterListener();
listener.InstrumentPublished = (instrument, meterListener) =>
{
    if (instrument.Meter.Name == "Core.Persistence")
    {
        meterListener.EnableMeasurementEvents(instrument);
    }
};
// Each measurement is one executed command's duration in milliseconds, so the count equals the
// commands run and the sum is their total time.
listener.SetMeasurementEventCallback<double>((_, milliseconds, _, _) =>
{
    commands++;
    totalMilliseconds += milliseconds;
});
listener.Start();

var options = new DbContextOptionsBuilder<CoreDbContext>().UseNpgsql(args[0]).Options;
using var context = new CoreDbContext(options, new CoreQueryMetricsInterceptor());
context.Database.Migrate();

// On later runs the role already exists, so nothing is added and only the reads run.
if (!context.Roles.Any(role => role.RoleCode == "example.reader"))
{
    context.RolePermissions.Add(new CoreRolePermissionEntity
    {
        Role = new CoreRoleEntity { RoleCode = "example.reader", DisplayName = "Example reader" },
        Permission = new CorePermissionEntity { PermissionCode = "example.reports.read", Resource = "example.reports", Action = "read" },
    });
    context.SaveChanges();
}

var links = context.RolePermissions.Include(link => link.Permission).ToList();
foreach (var role in context.Roles.OrderBy(role => role.RoleCode).ToList())
{
    var codes = links.Where(link => link.RoleUid == role.RoleUid).Select(link => link.Permission!.PermissionCode).Order();
    Console.WriteLine($"{role.RoleCode}: {string.Join(", ", codes)}");
}

Console.WriteLine($"query metrics: {commands} commands, {totalMilliseconds:F1} ms in total");
return 0;
