/*
 * Creates identity.user_preferences with hand-written SQL, with user_uid as the primary key so
 * each user has at most one row. Density, text_scale and theme are required strings of up to 20
 * characters; language and display_time_zone may be null. The identity schema must already exist,
 * or the CREATE TABLE fails. Down drops the table, and its rows are lost with it.
 */
#nullable disable
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Core.Persistence.Migrations;

/// <inheritdoc />
[DbContext(typeof(CoreDbContext))]
[Migration("20260705030506_AddUserPreferences")]
public partial class AddUserPreferences : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.Sql(
            """
            CREATE TABLE identity.user_preferences (
                user_uid uuid NOT NULL,
                created_at_utc timestamp with time zone NOT NULL,
                density character varying(20) NOT NULL,
                display_time_zone character varying(100),
                language character varying(35),
                text_scale character varying(20) NOT NULL,
                theme character varying(20) NOT NULL,
                updated_at_utc timestamp with time zone NOT NULL,
                CONSTRAINT "PK_user_preferences" PRIMARY KEY (user_uid)
            );
            """);
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.Sql(
            """
            DROP TABLE identity.user_preferences;
            """);
    }
}
