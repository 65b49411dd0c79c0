/*
 * Tenant record carrying both a Guid TenantId and an int TenantNumber; DisplayName and TenantType
 * are Required, TenantCode is optional at up to 64 characters, and two flags hold activity and API
 * access.
 */
using System.ComponentModel.DataAnnotations;

namespace Core.Persistence.Entities;

/// <summary>Tenant of the platform (tenancy.tenants).</summary>
public class TenantEntity
{
    public Guid TenantId { get; set; }

    public int TenantNumber { get; set; }

    [MaxLength(64)]
    public string? TenantCode { get; set; }

    [Required]
    [MaxLength(200)]
    public string DisplayName { get; set; } = string.Empty;

    [Required]
    [MaxLength(64)]
    public string TenantType { get; set; } = string.Empty;

    public bool IsActive { get; set; }

    public bool ApiAccessEnabled { get; set; }

    public DateTime RevisionDateTimeUtc { get; set; }
}
