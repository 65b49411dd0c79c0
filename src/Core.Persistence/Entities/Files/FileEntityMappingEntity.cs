namespace Core.Persistence.Entities.Files;

/// <summary>Binds a file to an entity in a role; DeletedAtUtc stays default while the binding is active.</summary>
public class FileEntityMappingEntity
{
    public Guid MappingUid { get; set; }
    public string RoleCode { get; set; } = string.Empty;
    public string EntityCode { get; set; } = string.Empty;
    public Guid EntityUid { get; set; }
    public Guid FileUid { get; set; }
    public DateTime CreatedAtUtc { get; set; }
    public DateTime DeletedAtUtc { get; set; }

    public FileEntity? File { get; set; }
}
