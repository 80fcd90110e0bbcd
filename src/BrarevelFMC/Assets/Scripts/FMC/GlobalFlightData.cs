using UnityEngine;
using TMPro;

public class GlobalFlightData : MonoBehaviour
{
    public static GlobalFlightData Instance;

    public float _flightStraightLineDistance;

    [SerializeField]
    private TextMeshProUGUI FPSheetUIText;

    public FlightplanProfile _flightplanProfile = new FlightplanProfile();
    public AircraftProfile _aircraftProfile = new AircraftProfile(AircraftProfile.AircraftType.A320);
    public float _FOB = 10f;
    public int _COST_INDEX = 65;

    private void Awake()
    {
        Instance = this;
    }

    public void UpdateFPSheetUI()
    {
        FPSheetUIText.text = GetFlightPlanSheetString();
    }

    public string GetFlightPlanSheetString()
    {
        return "";
    }
}
