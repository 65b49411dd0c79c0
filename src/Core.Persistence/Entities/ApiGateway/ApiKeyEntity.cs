/*
 * Holds one API key record: owning tenant and user, product area, a hashed key value, scopes as
 * JSON, a key type, lifecycle timestamps and a status string defaulting to active.
 */
using System.ComponentModel.DataAnnotations;

namespace Core.Persistence.Entities.ApiGateway;

/// <summary>API key: hashed storage, scoped, expirable, revocable. CXSATCF050004-1.</summary>
public class ApiKeyEntity
{
    public Guid ApiKeyUid { get; set; }
    public Guid? TenantUid { get; set; }
    public Guid? UserUid { get; set; }

    [MaxLength(100)]
    public string? ProductArea { get; set; }

    [MaxLength(200)]
    public string? KeyName { get; set; }

    /// <summary>Hashed key (never plain key).</summary>
    [Required]
    [MaxLength(500)]
    public string HashedKey { get; set; } = string.Empty;

    [MaxLength(500)]
    public string? ScopesJson { get; set; }

    /// <summary>e.g. api, jwt, internal, service.</summary>
    [Required]
    [MaxLength(100)]
    public string KeyType { get; set; } = "general";

    public DateTime CreatedAtUtc { get; set; }
    public DateTime? ExpiresAtUtc { get; set; }
    /// <summary>
    /// ExpiresAtUtc, RevokedAtUtc and LastUsedAtUtc are nullable, so null is their unset state;
    /// Status is a separate stored field and is not derived from them here.
    /// </summary>
    public DateTime? RevokedAtUtc { get; set; }
    public DateTime? LastUsedAtUtc { get; set; }

    /// <summary>active, revoked, expired.</summary>
    [Required]
    [MaxLength(50)]
    public string Status { get; set; } = "active";
}
