/*
 * Serves as the static access point to the selected FMC database. Awake stores the instance and
 * loads the database's attached elements, and lookups by side resolve a channel through the
 * current page before pulling the saved element.
 */
using UnityEngine;

public class FMCDataRelay : MonoBehaviour
{
    public static FMCDataRelay instance;

    #region Queries

    [SerializeField] private FMCDataDB
        selectedFMCDatabase;


    public FMCDataDB GetSelectedFMCDatabase()
    {
        return selectedFMCDatabase;
    }
    public static FMCDataElement GetFMCDataElement(FmclrButton.FmclrSide LRID)
    {
        FmclrButton.FmcFunc channel = FMCController.Instance.GetCurrentPage().GetFMCDataChannel(LRID);
    return instance.GetSelectedFMCDatabase().PullDataSave(channel);
    }

    public static FMCDataElement GetFmcDataElement(FmclrButton.FmcFunc _channel)
    {
        return instance.GetSelectedFMCDatabase().PullDataSave(_channel);
    }

    #endregion

    private void Awake() 
    {
        instance = this;
        selectedFMCDatabase.LoadAttachedElements();
    }

    private void Start()
    {
        // Subscribing here and unsubscribing in OnDestroy keeps the static event from calling a
        // destroyed relay.
        FMCInsertionReport.OnInsertionReport += OnInsert;
    }

    private void OnDestroy()
    {
        FMCInsertionReport.OnInsertionReport -= OnInsert;
    }

    protected virtual void OnInsert(FMCInsertionReport rep)
    {
        var channel = rep.dataChannel;
    }
}
