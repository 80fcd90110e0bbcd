/// <summary>
/// Marks the physical FMC buttons.
/// </summary>
public interface IFMCButton
{
}
