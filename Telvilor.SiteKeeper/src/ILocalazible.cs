namespace Telvilor.SiteKeeper
{
    /// <summary>
    /// Localize forms.
    /// </summary>
    internal interface ILocalazible
    {
        /// <summary>
        /// Apply localized strings.
        /// </summary>
        void Localize();
    }
}
