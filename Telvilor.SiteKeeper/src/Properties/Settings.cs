/*
 * Adds two private handlers with empty bodies for the settings-changing and settings-saving events
 * of Settings.
 */
namespace Telvilor.SiteKeeper.Properties {
    
    // Handlers for the SettingChanging and SettingsSaving events.
    internal sealed partial class Settings {
        
        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }
        
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }
    }
}
