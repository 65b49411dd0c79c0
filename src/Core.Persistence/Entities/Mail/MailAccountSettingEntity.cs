/*
 * Mail account settings with two parallel groups, POP and SMTP, each holding host, port, security,
 * user name, an accept-invalid-certificate flag and an active flag, next to an overall
 * MailboxActive flag. Ports are plain ints that default to 0, and PopIntervalCron holds a cron
 * schedule as text.
 */
namespace Core.Persistence.Entities.Mail;

/// <summary>POP and SMTP settings of one mail account.</summary>
public class MailAccountSettingEntity
{
    public Guid SettingUid { get; set; }
    public string AccountKey { get; set; } = string.Empty;
    public string? DisplayName { get; set; }
    public bool MailboxActive { get; set; }
    public string? PopHost { get; set; }
    public int PopPort { get; set; }
    public string? PopSecurity { get; set; }
    public string? PopUserName { get; set; }
    public bool PopAcceptInvalidCert { get; set; }
    public bool PopActive { get; set; }
    public string? PopIntervalCron { get; set; }
    public string? SmtpHost { get; set; }
    public int SmtpPort { get; set; }
    public string? SmtpSecurity { get; set; }
    public string? SmtpUserName { get; set; }
    public bool SmtpAcceptInvalidCert { get; set; }
    public bool SmtpActive { get; set; }
    public bool SmtpUseSmtpCredentialsForPop { get; set; }
}
