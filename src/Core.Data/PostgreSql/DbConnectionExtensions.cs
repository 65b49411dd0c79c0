using Npgsql;

namespace Core.Persistence.PostgreSql;

/// <summary>
/// PostgreSql helper methods.
/// </summary>
public static class DbConnectionExtensions
{


    /// <summary>
    /// Create a command.
    /// </summary>
    public static NpgsqlCommand CreateCommand(this NpgsqlConnection connection, string sql)
    {
        NpgsqlCommand command = connection.CreateCommand();
        command.CommandText = sql;

        return command;
    }

    /// <summary>
    /// Create a command with positional parameters.
    /// </summary>
    public static NpgsqlCommand CreateCommand(this NpgsqlConnection connection, string sql, params object[] parameters)
    {
        NpgsqlCommand command = connection.CreateCommand();
        command.CommandText = sql;
        int idx = 1;

        foreach (var parameter in parameters)
        {
            command.Parameters.AddWithValue($"@{idx}", parameter ?? DBNull.Value);
            idx++;
        }

        return command;
    }


}
