/*
 * Extension methods that add one named parameter to an NpgsqlCommand through AddWithValue, one
 * method per CLR type. The nullable variants and both string variants replace a missing value with
 * DBNull.Value, which is how ADO.NET represents SQL NULL. The non-nullable variants pass the value
 * through unchanged.
 */
using Npgsql;

namespace Core.Persistence.PostgreSql;

public static class DbCommandExtensions
{

    public static void AddGuidParameter(this NpgsqlCommand command, string parameterName, Guid value)
    {
        command.Parameters.AddWithValue (parameterName, value);
    }

    public static void AddIntParameter(this NpgsqlCommand command, string parameterName, int value)
    {
        command.Parameters.AddWithValue(parameterName, value);
    }

    public static void AddNullableIntParameter(this NpgsqlCommand command, string parameterName, int? value)
    {
        // An empty int? is added as DBNull.Value, so the column receives SQL NULL. Otherwise
        // value.Value passes the plain int, so 5 is added as int 5.
        if (!value.HasValue)
        {
            command.Parameters.AddWithValue(parameterName, DBNull.Value);
        }
        else
        {
            command.Parameters.AddWithValue(parameterName, value.Value);
        }
    }


    /// <summary>
    /// No conversion to UTC happens here, so the value's Kind is passed through untouched.
    /// </summary>
    public static void AddDateTimeParameter(this NpgsqlCommand command, string parameterName, DateTime value)
    {
        command.Parameters.AddWithValue (parameterName, value);
    }

    public static void AddNullableDateTimeParameter(this NpgsqlCommand command, string parameterName, DateTime? value)
    {
        if (!value.HasValue)
        {
            command.Parameters.AddWithValue(parameterName, DBNull.Value);
        }
        else
        {
            command.Parameters.AddWithValue(parameterName, value.Value);
        }
    }

    public static void AddBooleanParameter(this NpgsqlCommand command, string parameterName, bool value)
    {
        command.Parameters.AddWithValue(parameterName, value);
    }

    public static void AddNullableBooleanParameter(this NpgsqlCommand command, string parameterName, bool? value)
    {
        if (!value.HasValue)
        {
            command.Parameters.AddWithValue(parameterName, DBNull.Value);
        }
        else
        {
            command.Parameters.AddWithValue(parameterName, value.Value);
        }
    }


    public static void AddStringParameter(this NpgsqlCommand command, string parameterName, string value)
    {
        // The parameter is declared non-nullable, but a null can still arrive at run time. It is
        // sent as SQL NULL, so this method behaves exactly like AddNullableStringParameter.
        if(value == null)
        {
            command.Parameters.AddWithValue(parameterName, DBNull.Value);
        }
        else
        {
            command.Parameters.AddWithValue(parameterName, value);
        }
    }

    public static void AddNullableStringParameter(this NpgsqlCommand command, string parameterName, string? value)
    {
        if (value == null)
        {
            command.Parameters.AddWithValue(parameterName, DBNull.Value);
        }
        else
        {
            command.Parameters.AddWithValue(parameterName, value);
        }
    }

}
