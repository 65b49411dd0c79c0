using System.ComponentModel.DataAnnotations;

namespace Core.Persistence.Entities.Authorization;

/// <summary>
/// Atomic resource + action that a user may present. Format: {resource}:{action} per Security and Authorization Specification.
/// </summary>
public class CorePermissionEntity
{
    public Guid PermissionUid { get; set; }

    /// <summary>Canonical code e.g. Users:Read, Cores-Notification-Api:Manage.</summary>
    [Required]
    [MaxLength(180)]
    public string PermissionCode { get; set; } = string.Empty;

    /// <summary>Resource grouping, e.g. Users, Tenants.</summary>
    [Required]
    [MaxLength(120)]
    public string Resource { get; set; } = string.Empty;

    /// <summary>Action verb, e.g. Read, Create, Update, Delete.</summary>
    [Required]
    [MaxLength(80)]
    public string Action { get; set; } = string.Empty;

    [MaxLength(400)]
    public string? Description { get; set; }
}
