/*
 * Acts as the scene-wide entry point for the FMC: Awake publishes the static Instance, spawns the
 * screen renderer from a prefab and loads the suite's start page. Page changes go through
 * LoadFMCPage, which records the current and previous pages, hands the page to the page manager
 * for rendering and then restores saved data. Destroying the controller resets stored FMC data.
 */
using UnityEngine;

public class FMCController : MonoBehaviour
{
    public static FMCController Instance;
    [SerializeField] private GameObject FMCScreenPrefab;
    [SerializeField] private FmclrButton[] FMCButtons;
    [SerializeField] private FMCSuite operatingSuite;
    private FMCPage currentPage;
    private FMCPage previousPage;
    private FMCPage lastLoadedPage;
    [SerializeField] private FMCPageManager pageManager;

    #region Queries

    public FMCSuite GetSuite()
    {
        return this.operatingSuite;
    }
    
    public FMCPage GetLastLoadedPage()
    {
        return this.lastLoadedPage;
    }
    #endregion
    public void LoadFMCPage(FMCPage _p, bool loadSaved = true) 
    {
        // A null page is ignored, leaving the current and previous pages untouched.
        if (_p == null)
        {
            return;
        }
        previousPage = currentPage;
        currentPage = _p;
        FMCPageManager.instance.LoadFMCPage(FMCScreenRenderer.Instance, _p);
        lastLoadedPage = _p;
        if (loadSaved)
        {
            FMCDataLoader.LoadRecentPageInfo();
        }
    }

    public void RefreshFMCPage()
    {
        if (this.currentPage == null) { return; }
        // Reloading the same page also sets previousPage to it.
        FMCController.Instance.LoadFMCPage(this.currentPage, true);
    }

    #region Queries

        public FMCPage GetCurrentPage()
        {
            return this.currentPage;
        }

        public FMCScreenRenderer GetFMCRenderer()
        {
            return FMCScreenRenderer.Instance;
        }
        
        public FMCPageManager GetPageManager()
        {
            return this.pageManager;
        }
    #endregion

    private void Awake()
    {
        Instance = this;
        // The renderer singleton must exist before the start page is loaded below, since loading
        // renders into it.
        FMCScreenRenderer.Instance = Instantiate(FMCScreenPrefab).GetComponent<FMCScreenRenderer>();
        
        Screen.SetResolution(1920, 1080, true);
        FMCButtons = this.transform.GetComponentsInChildren<FmclrButton>();
        LoadFMCPage(operatingSuite.GetStartPage());
    }

    private void OnDestroy()
    {
        FMCDataLoader.ResetFMCData();
    }
}
