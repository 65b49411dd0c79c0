/*
 * Report definition whose JSON parts (parameters, query definition, schedule and default parameter
 * template) are stored as strings. Annotations cap lengths, such as 4000 characters for
 * ParametersJson and 8000 for QueryDefinitionJson, while OrderFormat and
 * DefaultParametersTemplateJson have no MaxLength. Key and Title are Required.
 */
using System.ComponentModel.DataAnnotations;

namespace Core.Persistence.Entities.Reporting;

/// <summary>Report definition: query, parameters and schedule of a product area's report.</summary>
public class ReportDefinitionEntity
{
    public Guid ReportUid { get; set; }

    [Required]
    [MaxLength(200)]
    public string Key { get; set; } = string.Empty;

    [MaxLength(100)]
    public string? ProductArea { get; set; }

    [Required]
    [MaxLength(500)]
    public string Title { get; set; } = string.Empty;

    [MaxLength(2000)]
    public string? Description { get; set; }

    [MaxLength(4000)]
    public string? ParametersJson { get; set; }

    [MaxLength(8000)]
    public string? QueryDefinitionJson { get; set; }

    [MaxLength(1000)]
    public string? ScheduleJson { get; set; }

    public string? OrderFormat { get; set; }

    public string? DefaultParametersTemplateJson { get; set; }

    public DateTime CreatedAtUtc { get; set; }

    public DateTime UpdatedAtUtc { get; set; }
}
