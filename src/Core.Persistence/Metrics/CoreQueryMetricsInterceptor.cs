/*
 * EF Core command interceptor that, after each reader, non-query or scalar command, records the
 * time EF measured into one histogram and passes the result through unchanged. The sync and async
 * overrides all call Record, so listeners see the same instrument whichever API the caller uses.
 * The meter and histogram are static, so every interceptor instance and every context report to
 * one instrument, which a MeterListener finds by the meter name Core.Persistence.
 */
using System.Data.Common;
using System.Diagnostics.Metrics;
using Microsoft.EntityFrameworkCore.Diagnostics;

namespace Core.Persistence.Metrics;

/// <summary>
/// Records the duration of every command the context executes, in milliseconds, on the "Core.Persistence" meter.
/// </summary>
public class CoreQueryMetricsInterceptor : DbCommandInterceptor
{
    private static readonly Meter Meter = new("Core.Persistence");

    private static readonly Histogram<double> CommandDuration =
        Meter.CreateHistogram<double>("core.persistence.command.duration", "ms", "Duration of executed database commands.");

    public override DbDataReader ReaderExecuted(DbCommand command, CommandExecutedEventData eventData, DbDataReader result)
    {
        Record(eventData);
        return result;
    }

    public override ValueTask<DbDataReader> ReaderExecutedAsync(DbCommand command, CommandExecutedEventData eventData, DbDataReader result, CancellationToken cancellationToken = default)
    {
        Record(eventData);
        return ValueTask.FromResult(result);
    }

    public override int NonQueryExecuted(DbCommand command, CommandExecutedEventData eventData, int result)
    {
        Record(eventData);
        return result;
    }

    public override ValueTask<int> NonQueryExecutedAsync(DbCommand command, CommandExecutedEventData eventData, int result, CancellationToken cancellationToken = default)
    {
        Record(eventData);
        return ValueTask.FromResult(result);
    }

    public override object? ScalarExecuted(DbCommand command, CommandExecutedEventData eventData, object? result)
    {
        Record(eventData);
        return result;
    }

    public override ValueTask<object?> ScalarExecutedAsync(DbCommand command, CommandExecutedEventData eventData, object? result, CancellationToken cancellationToken = default)
    {
        Record(eventData);
        return ValueTask.FromResult(result);
    }

    /// <summary>
    /// TotalMilliseconds keeps the fraction, so a 1.5 ms command is recorded as 1.5 and not rounded
    /// to whole milliseconds.
    /// </summary>
    private static void Record(CommandExecutedEventData eventData)
        => CommandDuration.Record(eventData.Duration.TotalMilliseconds);
}
