using Microsoft.EntityFrameworkCore.Migrations;

namespace Core.Persistence.Migrations;

public partial class _20260622_CompleteCorePersistenceSchema : Migration
{
}
