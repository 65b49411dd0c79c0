#nullable disable
#pragma warning disable CS0612
#pragma warning disable CS0618

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using NpgsqlTypes;

#nullable disable

namespace Core.Persistence.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(CoreDbContext))]
    [Migration("20260622205537_20260622_CompleteCorePersistenceSchema")]
    public partial class _20260622_CompleteCorePersistenceSchema : Migration
    {
    }
}
