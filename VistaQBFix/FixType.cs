namespace VistaQBFix
{
    /// <summary>
    /// What the fixer does after shutting BelnoRen down.
    /// </summary>
    public enum FixType
    {
        VistaFixAndRegisterBelnoRen,
        VistaFixOnly,
        RegisterBelnoRenOnly,
        UnregisterBelnoRenOnly
    }

    /// <summary>
    /// Progress report of a fix step: percent done and a message, formatted with args when given.
    /// </summary>
    public delegate void StatusDelegate(int percent, string message, params object[] args);
}
