namespace Core.Persistence.Entities.Files;

/// <summary>Snapshot of an entity's payload taken when a file was attached to it.</summary>
public class FileEntitySnapshotEntity
{
    public Guid SnapshotUid { get; set; }
    public string EntityCode { get; set; } = string.Empty;
    public Guid EntityUid { get; set; }
    public string RoleCode { get; set; } = string.Empty;
    public Guid FileUid { get; set; }
    public string StoragePath { get; set; } = string.Empty;
    public string AttachedFileName { get; set; } = string.Empty;
    public string EntityPayload { get; set; } = string.Empty;
}
