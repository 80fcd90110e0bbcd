/// <summary>
/// Anything the FMC input manager can click.
/// </summary>
public interface IFMCFunctional
{
    /// <summary>
    /// FmclrButton ignores this call while its lockButton is set.
    /// </summary>
    void PerformClick();
}
