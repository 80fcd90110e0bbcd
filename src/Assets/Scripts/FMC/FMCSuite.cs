/*
 * Asset holding the page an FMC suite starts on, exposed read-only.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "FMCSuite", menuName = "FMC/Suites/FMCSuite", order = 0)]
public class FMCSuite : ScriptableObject
{
    [SerializeField]
    private FMCPage startPage;

    public FMCPage GetStartPage()
    {
        return startPage;
    }
}
