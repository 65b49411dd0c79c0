/*
 * Maps an external identity, given by provider, claim type and claim value within a tenant and
 * product, to one permission, with an optional application id, an effective-date window and
 * revocation audit fields.
 */
using System.ComponentModel.DataAnnotations;

namespace Core.Persistence.Entities.Authorization;

/// <summary>
/// Tenant + product + IdP + claim shape → global permission (envelope before CXSATCF050014-1).
/// </summary>
public class CoreExternalIdentityPermissionMappingEntity
{
    public Guid MappingUid { get; set; }

    public Guid TenantUid { get; set; }

    [Required]
    [MaxLength(64)]
    public string ProductCode { get; set; } = string.Empty;

    [Required]
    [MaxLength(80)]
    public string Provider { get; set; } = string.Empty;

    /// <summary><c>sub</c> or <c>email</c>.</summary>
    [Required]
    [MaxLength(20)]
    public string ExternalClaimType { get; set; } = string.Empty;

    [Required]
    [MaxLength(256)]
    public string ExternalValue { get; set; } = string.Empty;

    public Guid PermissionUid { get; set; }

    [MaxLength(120)]
    public string? ApplicationId { get; set; }

    /// <summary>
    /// EffectiveFromUtc is required while EffectiveToUtc is nullable, so a null end leaves the
    /// mapping open-ended.
    /// </summary>
    public DateTime EffectiveFromUtc { get; set; }

    public DateTime? EffectiveToUtc { get; set; }

    public DateTime CreatedAtUtc { get; set; }

    public Guid CreatedByUserUid { get; set; }

    /// <summary>
    /// Revocation is captured as a nullable timestamp plus the revoking user, alongside the
    /// required creation audit fields.
    /// </summary>
    public DateTime? RevokedAtUtc { get; set; }

    public Guid? RevokedByUserUid { get; set; }

    public TenantEntity? Tenant { get; set; }

    public CorePermissionEntity? Permission { get; set; }
}
