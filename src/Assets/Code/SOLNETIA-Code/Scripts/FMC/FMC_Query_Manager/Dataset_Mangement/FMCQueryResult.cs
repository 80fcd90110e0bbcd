using UnityEngine;

/// <summary>
/// Result of an FMC data query, carrying the originating request and any data found.
/// </summary>
public sealed class FMCQueryResult
{
    public enum FMCQueryResultEnum
    {
        Undefined, Success, Fail, Interrupted
    }

    public FMCQueryResultEnum result = FMCQueryResultEnum.Undefined;
    public FMCQueryRequest _requestForThisResult; //external referral
    public IFMCQuerier caller;
    public float _queryTime = 0f;
    public FMCDataJS[] _JSdataset = new FMCDataJS[] { };

    public FMCQueryResult(FMCQueryRequest req, FMCQueryResultEnum rez)
    {
        result = rez;
        _requestForThisResult = req;
        _queryTime = Time.time;
    }

    public FMCQueryResult(FMCQueryRequest req, FMCQueryResultEnum rez, FMCDataJS[] _DATA) : this(req, rez)
    {
        _JSdataset = _DATA;
    }
}
