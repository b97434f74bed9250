namespace Telvilor.SiteKeeper
{
    /// <summary>
    /// User login roles
    /// </summary>
    public enum LoginRoles : int
    {
        NONE = 0,

        USER = 1,

        ADMIN = 2,
    }
}
