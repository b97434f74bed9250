using System;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using Telvilor.SiteKeeper.Localization;

namespace Telvilor.SiteKeeper
{
    static class Program
    {
        /// <summary>
        /// The localized strings; the controls localize themselves only once it is set.
        /// </summary>
        public static ResourceManager m_ResourceManager;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            LocalizationSiteKeeper.Culture = new CultureInfo(Properties.Settings.Default.Language);
            m_ResourceManager = LocalizationSiteKeeper.ResourceManager;
            Application.Run(new MainForm());
        }
    }
}
