using System.ComponentModel.DataAnnotations;

namespace Core.Persistence.Entities.ApiGateway;

/// <summary>
/// Per-request allow-list for a scoped API key: which HTTP methods and which service_route
/// patterns the key may touch. Rules attach to an <see cref="ApiKeyEntity"/> (<c>key_type = scoped</c>)
/// and may be scoped to <c>environment_uid = NULL</c> (global) or to a specific environment.
/// </summary>
public class ScopedApiKeyRuleEntity
{
    public Guid ScopeUid { get; set; }
    public Guid ApiKeyUid { get; set; }

    /// <summary>
    /// <c>null</c> means this rule applies in any environment that consults the key. A non-null
    /// value restricts the rule to that environment.
    /// </summary>
    public Guid? TenantUid { get; set; }

    /// <summary>JSON array of HTTP methods (e.g. <c>["GET","POST"]</c>, <c>["*"]</c> for all).</summary>
    [MaxLength(2000)]
    public string? AllowedMethodsJson { get; set; }

    /// <summary>JSON array of <c>service_route</c> patterns; supports a trailing <c>*</c> wildcard.</summary>
    [MaxLength(4000)]
    public string? AllowedPathPatternsJson { get; set; }

    public DateTime CreatedAtUtc { get; set; }
    public DateTime UpdatedAtUtc { get; set; }

    public ApiKeyEntity? ApiKey { get; set; }
}
