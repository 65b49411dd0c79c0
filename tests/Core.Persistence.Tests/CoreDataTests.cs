/*
 * Runs the PostgreSQL command and reader helpers against a live test database shared by every test
 * in the class through the TestDatabase fixture. Positional and named parameters, with and without
 * values, must reach the server as the right types or as DBNull. Reader helpers must map NULL
 * columns to null or to a given default. SqlHelperBase's column-list builders must produce
 * statements PostgreSQL actually executes.
 */
using Core.Persistence.PostgreSql;
using Npgsql;

namespace Core.Persistence.Tests;

public class CoreDataTests(TestDatabase database) : IClassFixture<TestDatabase>
{
    [Fact]
    public void PositionalParametersSendNullAsDbNull()
    {
        using var connection = database.OpenConnection();
        // Arguments bind in order to @1, @2 and @3. The null in the middle must arrive as DBNull
        // rather than fail, and the casts give each placeholder a type.
        using var reader = connection.CreateCommand("SELECT @1::int, @2::text, @3::text", 5, null!, "x").ExecuteReader();
        Assert.True(reader.Read());
        Assert.Equal(5, reader.GetInt32(0));
        Assert.Equal(DBNull.Value, reader.GetValue(1));
        Assert.Equal("x", reader.GetString(2));
    }

    [Fact]
    public void TypedAndNullableParametersRoundTripValuesAndNulls()
    {
        var uid = Guid.NewGuid();
        var at = new DateTime(2026, 12, 10, 8, 30, 0, DateTimeKind.Utc);
        using var connection = database.OpenConnection();
        // Only the placeholders bound to null carry casts, so the server has a type for each of
        // them; the others take their type from the bound value.
        using var command = connection.CreateCommand(
            "SELECT @guid, @int, @nint::int, @at, @nat::timestamptz, @bool, @nbool::boolean, @string, @nstring::text, " +
            "@vint, @vnint::int, @vdouble, @vndouble::float8, @vfloat, @vstring, @vnstring::text, @vat, @vbool, @vnbool::boolean");
        command.AddGuidParameter("guid", uid);
        command.AddIntParameter("int", 42);
        command.AddNullableIntParameter("nint", null);
        command.AddDateTimeParameter("at", at);
        command.AddNullableDateTimeParameter("nat", null);
        command.AddBooleanParameter("bool", true);
        command.AddNullableBooleanParameter("nbool", null);
        command.AddStringParameter("string", "text");
        command.AddNullableStringParameter("nstring", null);
        // Each Parameters.AddNullable...Value helper is called once with a value and once with
        // null, so both branches are checked.
        command.Parameters.AddNullableIntValue("vint", 7);
        command.Parameters.AddNullableIntValue("vnint", null);
        command.Parameters.AddNullableDoubleValue("vdouble", 1.5);
        command.Parameters.AddNullableDoubleValue("vndouble", null);
        command.Parameters.AddNullableFloatValue("vfloat", 2.5f);
        command.Parameters.AddNullableStringValue("vstring", "value");
        command.Parameters.AddNullableStringValue("vnstring", null);
        command.Parameters.AddNullableDateTimeValue("vat", at);
        command.Parameters.AddNullableBooleanValue("vbool", false);
        command.Parameters.AddNullableBooleanValue("vnbool", null);

        using var reader = command.ExecuteReader();
        Assert.True(reader.Read());
        // The whole row is compared in column order. Each null binding must come back as
        // DBNull.Value, and the float binding reads back as the float 2.5f.
        Assert.Equal(
            new object[] { uid, 42, DBNull.Value, at, DBNull.Value, true, DBNull.Value, "text", DBNull.Value,
                7, DBNull.Value, 1.5, DBNull.Value, 2.5f, "value", DBNull.Value, at, false, DBNull.Value },
            Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue));
    }

    [Fact]
    public void ReaderExtensionsReadNullAndNonNullColumns()
    {
        using var connection = database.OpenConnection();
        using var reader = connection.CreateCommand(
            "SELECT 3, '2026-12-10 08:30:00+00'::timestamptz, 'a', true, 4, 1.25::float8, false, " +
            "NULL::timestamptz, NULL::text, NULL::boolean, NULL::int, NULL::float8, NULL::boolean").ExecuteReader();
        Assert.True(reader.Read());
        Assert.Equal(3, reader.GetInt(0));
        Assert.Equal(new DateTime(2026, 12, 10, 8, 30, 0, DateTimeKind.Utc), reader.GetNullableDateTime(1));
        Assert.Equal("a", reader.GetNullableString(2));
        Assert.True(reader.GetNullableBoolean(3));
        Assert.Equal(4, reader.GetNullableInt(4));
        Assert.Equal(1.25, reader.GetNullableDouble(5));
        // GetDefaultedBoolean returns the column's value when there is one, so false here wins
        // over the default true; only the NULL column further on yields the default.
        Assert.False(reader.GetDefaultedBoolean(6, true));
        Assert.Null(reader.GetNullableDateTime(7));
        Assert.Null(reader.GetNullableString(8));
        Assert.Null(reader.GetNullableBoolean(9));
        Assert.Null(reader.GetNullableInt(10));
        Assert.Null(reader.GetNullableDouble(11));
        Assert.True(reader.GetDefaultedBoolean(12, true));
    }

    /// <summary>A hand-written repository, as SqlHelperBase's users write them.</summary>
    private sealed class NoteRepository : SqlHelperBase
    {
        /// <summary>
        /// The expected strings below show that the helpers copy each comma-separated name exactly
        /// as written.
        /// </summary>
        private const string Columns = "note_uid,title,done";

        public static string Insert => $"INSERT INTO notes ({Columns}) VALUES ({CreateInsertValuesStatement(Columns)})";

        public static string Update => $"UPDATE notes SET {CreateUpdateValuesStatement("title,done")} WHERE note_uid=@note_uid";

        /// <summary>
        /// GenerateFullSelectColumns puts the alias prefix before every column, giving
        /// "n.note_uid,n.title,n.done".
        /// </summary>
        public static string Select => $"SELECT {GenerateFullSelectColumns(Columns, "n.")} FROM notes n WHERE n.note_uid=@note_uid";
    }

    [Fact]
    public void SqlHelperBaseBuildsColumnListsThatRealStatementsAccept()
    {
        Assert.Equal("INSERT INTO notes (note_uid,title,done) VALUES (@note_uid,@title,@done)", NoteRepository.Insert);
        Assert.Equal("UPDATE notes SET title=@title,done=@done WHERE note_uid=@note_uid", NoteRepository.Update);
        Assert.Equal("SELECT n.note_uid,n.title,n.done FROM notes n WHERE n.note_uid=@note_uid", NoteRepository.Select);

        var uid = Guid.NewGuid();
        using var connection = database.OpenConnection();
        // IF NOT EXISTS lets the test run again on the same fixture database, and the fresh uid
        // keeps each run's row apart.
        connection.CreateCommand("CREATE TABLE IF NOT EXISTS notes (note_uid uuid PRIMARY KEY, title text NOT NULL, done boolean NOT NULL)").ExecuteNonQuery();
        // The insert and the update run with the same uid and parameter names, so the second
        // statement changes the row the first created. Each must report exactly one affected row.
        foreach (var (sql, title, done) in new[] { (NoteRepository.Insert, "draft", false), (NoteRepository.Update, "final", true) })
        {
            using var command = connection.CreateCommand(sql);
            command.AddGuidParameter("note_uid", uid);
            command.AddStringParameter("title", title);
            command.AddBooleanParameter("done", done);
            Assert.Equal(1, command.ExecuteNonQuery());
        }

        using var select = connection.CreateCommand(NoteRepository.Select);
        select.AddGuidParameter("note_uid", uid);
        using var reader = select.ExecuteReader();
        Assert.True(reader.Read());
        // Reading back the final values shows the update reached the inserted row.
        Assert.Equal((uid, "final", true), (reader.GetGuid(0), reader.GetString(1), reader.GetBoolean(2)));
    }
}
