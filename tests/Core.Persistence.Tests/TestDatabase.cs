using Core.Persistence.Metrics;
using Microsoft.EntityFrameworkCore;
using Npgsql;

namespace Core.Persistence.Tests;

/// <summary>
/// A database of its own on the test server (connection string in CORE_PERSISTENCE_TEST_CONNECTION),
/// with the uuidv7() stand-in installed, as the README says to do before migrating.
/// </summary>
public class TestDatabase
{
    public TestDatabase()
    {
        var server = Environment.GetEnvironmentVariable("CORE_PERSISTENCE_TEST_CONNECTION")
            ?? throw new InvalidOperationException("CORE_PERSISTENCE_TEST_CONNECTION is not set: run the tests with tests/run.sh.");
        // The "N" format gives 32 hex digits with no hyphens, so the name is a valid unquoted
        // identifier. CREATE DATABASE takes no parameters.
        var name = "core_test_" + Guid.NewGuid().ToString("N");
        using (var connection = new NpgsqlConnection(server))
        {
            connection.Open();
            new NpgsqlCommand($"CREATE DATABASE {name}", connection).ExecuteNonQuery();
        }

        // Only the database name changes; host and credentials come from the server string.
        ConnectionString = new NpgsqlConnectionStringBuilder(server) { Database = name }.ConnectionString;
        using var database = OpenConnection();
        // uuidv7.sql must run before any migration, so every later context sees it installed.
        new NpgsqlCommand(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "uuidv7.sql")), database).ExecuteNonQuery();
    }

    public string ConnectionString { get; }

    public NpgsqlConnection OpenConnection()
    {
        var connection = new NpgsqlConnection(ConnectionString);
        connection.Open();
        return connection;
    }

    public CoreDbContext NewContext(CoreQueryMetricsInterceptor? interceptor = null)
    {
        var options = new DbContextOptionsBuilder<CoreDbContext>().UseNpgsql(ConnectionString).Options;
        // The interceptor constructor is used only when one is given.
        return interceptor is null ? new CoreDbContext(options) : new CoreDbContext(options, interceptor);
    }
}

/// <summary>A test database brought through every migration by <c>Database.Migrate()</c>.</summary>
public class MigratedDatabase : TestDatabase
{
    public MigratedDatabase()
    {
        // Migrating in the constructor gives every fixture user the full schema before its first
        // test.
        using var context = NewContext();
        context.Database.Migrate();
    }
}
