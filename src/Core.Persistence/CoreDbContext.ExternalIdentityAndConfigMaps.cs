/*
 * Maps two entity types onto their tables for this partial DbContext: permission mappings granted
 * by external identity claims in the auth schema, and configuration entries in the config schema.
 * Each method takes an EntityTypeBuilder and sets table, key, column names and an index.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Core.Persistence.Entities;
using Core.Persistence.Entities.Authorization;
using Core.Persistence.Entities.Config;

namespace Core.Persistence
{
    public partial class CoreDbContext : DbContext
    {
        private void MapExternalIdentityPermissionMappings(EntityTypeBuilder<CoreExternalIdentityPermissionMappingEntity> entity)
        {
            entity.ToTable("external_identity_permission_mappings", "auth");
            entity.HasKey(mapping => mapping.MappingUid);
            // When an insert leaves the key to its default, the database fills it from uuidv7().
            entity.Property(mapping => mapping.MappingUid).HasColumnName("mapping_uid").HasDefaultValueSql("uuidv7()");
            entity.Property(mapping => mapping.TenantUid).HasColumnName("tenant_uid");
            entity.Property(mapping => mapping.ProductCode).HasColumnName("product_code");
            entity.Property(mapping => mapping.ApplicationId).HasColumnName("application_id");
            entity.Property(mapping => mapping.Provider).HasColumnName("provider");
            entity.Property(mapping => mapping.ExternalClaimType).HasColumnName("external_claim_type");
            entity.Property(mapping => mapping.ExternalValue).HasColumnName("external_value");
            entity.Property(mapping => mapping.PermissionUid).HasColumnName("permission_uid");
            entity.Property(mapping => mapping.EffectiveFromUtc).HasColumnName("effective_from_utc");
            entity.Property(mapping => mapping.EffectiveToUtc).HasColumnName("effective_to_utc");
            entity.Property(mapping => mapping.CreatedAtUtc).HasColumnName("created_at_utc");
            entity.Property(mapping => mapping.CreatedByUserUid).HasColumnName("created_by_user_uid");
            entity.Property(mapping => mapping.RevokedAtUtc).HasColumnName("revoked_at_utc");
            entity.Property(mapping => mapping.RevokedByUserUid).HasColumnName("revoked_by_user_uid");
            // One mapping per tenant, product, application, provider, claim type, claim value and
            // permission. AreNullsDistinct(false) makes nulls compare equal, so two rows that
            // match except that both have a null ApplicationId still count as duplicates and the
            // second is rejected.
            entity.HasIndex(mapping => new
            {
                mapping.TenantUid,
                mapping.ProductCode,
                mapping.ApplicationId,
                mapping.Provider,
                mapping.ExternalClaimType,
                mapping.ExternalValue,
                mapping.PermissionUid
            }).IsUnique().AreNullsDistinct(false);
            // WithMany() declares no inverse collection on the tenant, and deleting a tenant
            // deletes its mappings.
            entity.HasOne(mapping => mapping.Tenant).WithMany().HasForeignKey(mapping => mapping.TenantUid).OnDelete(DeleteBehavior.Cascade).HasConstraintName("fk_external_identity_permission_mappings_tenants");
            // Deleting a permission likewise deletes every mapping that grants it.
            entity.HasOne(mapping => mapping.Permission).WithMany().HasForeignKey(mapping => mapping.PermissionUid).OnDelete(DeleteBehavior.Cascade).HasConstraintName("fk_external_identity_permission_mappings_permissions");
        }
        // Configuration table entities
        private void MapConfigurationEntries(EntityTypeBuilder<CoreConfigurationEntryEntity> entity)
        {
            entity.ToTable("configuration_entries", "config");
            entity.HasKey(e => e.ConfigUid);
            entity.Property(e => e.ConfigUid).HasColumnName("config_uid");
            // The index is not unique, so the database itself allows repeated scope, tenant and
            // key triples; column order suits lookups that filter by scope first.
            entity.HasIndex(e => new { e.ScopeType, e.TenantUid, e.Key });
        }
    }
}
