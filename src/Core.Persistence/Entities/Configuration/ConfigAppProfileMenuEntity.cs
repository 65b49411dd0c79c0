namespace Core.Persistence.Entities.Configuration;

/// <summary>Menu enabled in an application profile for a tenant application.</summary>
public class ConfigAppProfileMenuEntity
{
    public Guid AppProfileMenuUid { get; set; }
    public Guid AppProfileUid { get; set; }
    public int TenantApplicationTempId { get; set; }
    public Guid MenuUid { get; set; }
}
