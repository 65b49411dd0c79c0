using System.ComponentModel.DataAnnotations;

namespace Core.Persistence.Entities.Authorization;

/// <summary>
/// User–role assignment (grant) with optional tenant, product and application scope and effective dating (CXSATCF050005-3).
/// Uniqueness is enforced via a partial unique index in PostgreSQL (see COALESCE of nullable scope columns).
/// </summary>
public class CoreGrantEntity
{
    public Guid GrantUid { get; set; }
    public Guid UserUid { get; set; }
    public Guid RoleUid { get; set; }

    public Guid? TenantUid { get; set; }

    [MaxLength(64)]
    public string? ProductCode { get; set; }

    [MaxLength(120)]
    public string? ApplicationId { get; set; }

    /// <summary>JSON object: optional specialization attributes (e.g. { \"site\": \"nyc-01\" }).</summary>
    public string? AttributesJson { get; set; }

    public DateTime EffectiveFromUtc { get; set; }
    public DateTime? EffectiveToUtc { get; set; }
    public DateTime CreatedAtUtc { get; set; }

    public IdentityUserEntity? IdentityUser { get; set; }
    public CoreRoleEntity? Role { get; set; }
    public TenantEntity? Tenant { get; set; }
}
