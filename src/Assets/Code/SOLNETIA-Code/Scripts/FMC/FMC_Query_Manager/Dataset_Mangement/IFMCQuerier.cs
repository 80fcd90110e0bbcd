/// <summary>
/// Sends FMC query requests and hears their results.
/// </summary>
public interface IFMCQuerier
{
    void OnFMCDataInputQuerySuccess(FMCQueryResult result);
    void OnNAVAIDQuerySuccessListener(FMCQueryResult result);
}
