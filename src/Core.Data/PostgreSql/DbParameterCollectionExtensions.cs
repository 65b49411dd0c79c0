/*
 * The same null-to-DBNull mapping as the command extensions, but called on an
 * NpgsqlParameterCollection directly, such as command.Parameters. It covers int, double, float,
 * string, DateTime and bool values. Each method checks for a missing value and adds DBNull.Value
 * in that case; otherwise it adds the value under the given name.
 */
using Npgsql;

namespace Core.Persistence.PostgreSql;

public static class DbParameterCollectionExtensions
{


    /// <summary>
    /// Add a nullable integer value parameter.
    /// </summary>
    public static void AddNullableIntValue(this NpgsqlParameterCollection collection, string parameterName, int? value)
    {
        if (!value.HasValue)
        {
            collection.AddWithValue(parameterName, DBNull.Value);
        }
        else
        {
            // The nullable itself is passed rather than value.Value. Boxing a non-empty int?
            // yields a boxed int, so 7 arrives as int 7, just as it would with value.Value.
            collection.AddWithValue(parameterName, value);
        }
    }

    public static void AddNullableDoubleValue(this NpgsqlParameterCollection collection, string parameterName, double? value)
    {
        if (!value.HasValue)
        {
            collection.AddWithValue(parameterName, DBNull.Value);
        }
        else
        {
            collection.AddWithValue(parameterName, value);
        }
    }

    public static void AddNullableFloatValue(this NpgsqlParameterCollection collection, string parameterName, float? value)
    {
        if (!value.HasValue)
        {
            collection.AddWithValue(parameterName, DBNull.Value);
        }
        else
        {
            collection.AddWithValue(parameterName, value);
        }
    }

    public static void AddNullableStringValue(this NpgsqlParameterCollection collection, string parameterName, string? value)
    {
        // Only a null reference becomes SQL NULL. Any other string, including an empty one, is
        // added as given.
        if (value == null)
        {
            collection.AddWithValue(parameterName, DBNull.Value);
        }
        else
        {
            collection.AddWithValue(parameterName, value);
        }
    }

    public static void AddNullableDateTimeValue(this NpgsqlParameterCollection collection, string parameterName, DateTime? value)
    {
        if (!value.HasValue)
        {
            collection.AddWithValue(parameterName, DBNull.Value);
        }
        else
        {
            collection.AddWithValue(parameterName, value);
        }
    }

    public static void AddNullableBooleanValue(this NpgsqlParameterCollection collection, string parameterName, bool? value)
    {
        if (!value.HasValue)
        {
            collection.AddWithValue(parameterName, DBNull.Value);
        }
        else
        {
            collection.AddWithValue(parameterName, value);
        }
    }


}
