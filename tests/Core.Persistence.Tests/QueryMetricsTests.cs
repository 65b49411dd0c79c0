/*
 * Checks that CoreQueryMetricsInterceptor records a duration for each database command.
 * MeasureAsync listens on the Core.Persistence meter, runs commands through a context it takes
 * ownership of and disposes, and returns the collected values.
 */
using System.Diagnostics.Metrics;
using Core.Persistence.Metrics;
using Microsoft.EntityFrameworkCore;

namespace Core.Persistence.Tests;

public class QueryMetricsTests(MigratedDatabase database) : IClassFixture<MigratedDatabase>
{
    private static async Task<List<double>> MeasureAsync(CoreDbContext context)
    {
        var measurements = new List<double>();
        using var listener = new MeterListener();
        listener.InstrumentPublished = (instrument, meterListener) =>
        {
            if (instrument.Meter.Name == "Core.Persistence")
            {
                meterListener.EnableMeasurementEvents(instrument);
            }
        };
        listener.SetMeasurementEventCallback<double>((_, milliseconds, _, _) =>
        {
            // Callbacks may arrive from other threads during the async commands, so the adds are
            // locked.
            lock (measurements)
            {
                measurements.Add(milliseconds);
            }
        });
        listener.Start();

        using (context)
        {
            // Runs one each of a sync query, sync raw SQL, async query and async raw SQL, giving
            // the four measurements expected below.
            context.Roles.ToList();
            context.Database.ExecuteSqlRaw("SELECT 1");
            await context.Permissions.ToListAsync();
            await context.Database.ExecuteSqlRawAsync("SELECT 1");
        }

        return measurements;
    }

    [Fact]
    public async Task EveryCommandIsMeasuredOnlyWithTheInterceptor()
    {
        var measured = await MeasureAsync(database.NewContext(new CoreQueryMetricsInterceptor()));
        Assert.Equal(4, measured.Count);
        Assert.All(measured, milliseconds => Assert.True(milliseconds >= 0));

        // A context built without the interceptor must publish nothing on that meter.
        Assert.Empty(await MeasureAsync(database.NewContext()));
    }
}
