namespace Core.Persistence.Entities.Files;

/// <summary>Stored file: where it lies, its name, size and content type.</summary>
public class FileEntity
{
    public Guid FileUid { get; set; }
    public int CompanyTempId { get; set; }
    public short FileKind { get; set; }
    public string StoragePath { get; set; } = string.Empty;
    public string FileName { get; set; } = string.Empty;
    public long FileSize { get; set; }
    public string ContentType { get; set; } = string.Empty;

    public ICollection<FileEntityMappingEntity> EntityMappings { get; set; } = new List<FileEntityMappingEntity>();
}
