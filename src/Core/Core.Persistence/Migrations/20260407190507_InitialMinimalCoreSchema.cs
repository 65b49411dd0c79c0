using Core.Persistence.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Core.Persistence.Migrations
{
    [DbContext(typeof(CoreDbContext))]
    [Migration("20260407190507_InitialMinimalCoreSchema")]
    public partial class InitialMinimalCoreSchema : Migration
    {
        public InitialMinimalCoreSchema()
        {
        }
    }
}
