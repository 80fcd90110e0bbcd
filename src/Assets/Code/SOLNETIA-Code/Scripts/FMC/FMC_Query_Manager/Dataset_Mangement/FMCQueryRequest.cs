/// <summary>
/// Query request that puts the codes to look up into the inherited queriedStrings.
/// </summary>
public sealed class FMCQueryRequest : FMCRequest
{
    public FMCQueryRequest(IFMCQuerier _CALLER, FMCQuerySettings _settings, string[] _codes) : base(_CALLER, _settings)
    {
        queriedStrings = _codes;
    }
}
