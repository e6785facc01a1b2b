namespace Obtato.YmActivate.Wizard.Model
{
    /// <summary>
    /// 製品起動状態。The values are returned to the product as they are.
    /// </summary>
    public enum ProductStartupStatus
    {
        Error = -1,
        Activate = 0,
        Trial = 1,
        NotActivatedAndNotTrial = 2,
    }
}
