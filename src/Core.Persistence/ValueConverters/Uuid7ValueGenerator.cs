/*
 * Supplies EF Core with a fresh Uuid7 for each new entity, marked as a permanent rather than
 * temporary value.
 */
using Core.Primitives;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ValueGeneration;

namespace Core.Persistence.ValueConverters;

public sealed class Uuid7ValueGenerator : ValueGenerator<Uuid7>
{
    public override Uuid7 Next(EntityEntry entry) => Uuid7.New();
    public override bool GeneratesTemporaryValues => false;
}
