/*
 * Outgoing-mail settings, edited by SMTPSettingsControl and kept with the site configuration.
 */
namespace Telvilor.SiteKeeper.Settings
{
    public class SMTPSettings
    {
        public string Server { get; set; } = string.Empty;

        public string FromAddress { get; set; } = string.Empty;

        public bool Authenticate { get; set; }

        public bool EnableSSL { get; set; }

        public string Login { get; set; } = string.Empty;

        public string Password { get; set; } = string.Empty;
    }
}
