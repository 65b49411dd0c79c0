namespace Core.Persistence.Entities.Configuration;

/// <summary>Application profile of a company for one area.</summary>
public class ConfigAppProfileEntity
{
    public Guid AppProfileUid { get; set; }
    public string Area { get; set; } = string.Empty;
    public Guid CompanyUid { get; set; }
}
