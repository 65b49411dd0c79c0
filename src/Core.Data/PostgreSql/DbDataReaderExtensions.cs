/*
 * Reads typed column values from a DbDataReader by ordinal, turning database NULL into a C# null
 * or a caller-supplied default so callers need not call IsDBNull themselves.
 */
using System.Data.Common;

namespace Core.Persistence.PostgreSql;

public static class DbDataReaderExtensions
{

    public static DateTime? GetNullableDateTime(this DbDataReader reader, int ordinal)
    {
        return !reader.IsDBNull(ordinal) ? reader.GetFieldValue<DateTime>(ordinal) : null;
    }

    public static int GetInt(this DbDataReader reader, int ordinal)
    {
        // Unlike the nullable readers, this does no IsDBNull check, so a NULL column surfaces as
        // the reader's exception rather than as a default.
        return reader.GetInt32(ordinal);
    }

    public static string? GetNullableString(this DbDataReader reader, int column)
    {
        return reader.IsDBNull(column) ? null : reader.GetString(column);
    }

    public static bool? GetNullableBoolean(this DbDataReader reader, int ordinal)
    {
        return !reader.IsDBNull(ordinal) ? reader.GetFieldValue<bool>(ordinal) : null;
    }

    public static int? GetNullableInt(this DbDataReader reader, int ordinal)
    {
        return !reader.IsDBNull(ordinal) ? reader.GetFieldValue<int>(ordinal) : null;
    }

    public static double? GetNullableDouble(this DbDataReader reader, int ordinal)
    {
        return !reader.IsDBNull(ordinal) ? reader.GetFieldValue<double>(ordinal) : null;
    }

    public static bool GetDefaultedBoolean(this DbDataReader reader, int ordinal, bool defaultValue)
    {
        // A NULL column yields defaultValue: GetDefaultedBoolean(r, 2, true) returns true for NULL
        // and the stored value otherwise.
        return !reader.IsDBNull(ordinal) ? reader.GetFieldValue<bool>(ordinal) : defaultValue;
    }


}
