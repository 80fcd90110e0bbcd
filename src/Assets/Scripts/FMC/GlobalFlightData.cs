/*
 * Singleton holding the current flight's data and rendering it as a text flight-plan sheet.
 * GetFlightPlanSheetString reads each line from _flightplanProfile, one label per line in a fixed
 * order. UpdateFPSheetUI writes the result into the sheet's text element, and this class writes
 * that text nowhere else. The sheet does not read _FOB or _COST_INDEX; its cost index comes from
 * the profile.
 */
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
        FlightplanProfile fp = _flightplanProfile;
        float ths = fp.GetTHS();

        string sheet = "FLT NBR: " + fp.GetFlightNumber();
        sheet += "\nFROM/TO: " + fp.GetDepartureAirport() + "/" + fp.GetArrivalAirport();
        sheet += "\nCO RTE: " + fp.GetCoRouteID();
        sheet += "\nALTN/CO RTE: " + fp.GetAltCoRouteArr() + "/" + fp.GetAltCoRouteID();
        sheet += "\nALTN: " + fp.GetAlternateAirport();
        sheet += "\nCOST INDEX: " + fp.GetCostIndex();
        // The "00" format pads the cruise temperature to two digits, so -5 prints as "-05" and 7
        // as "07".
        sheet += "\nCRZ FL/TEMP: " + fp.GetCruiseFLFormatted() + "/" + fp.GetCruiseTemp().ToString("00");
        sheet += "\nTROPO: " + fp.GetTropoAltitude();
        sheet += "\nGND TEMP: " + fp.GetGroundTemperature();
        sheet += "\nRWY: " + fp.GetDepartureRunway();
        sheet += "\nSID: " + fp.GetDepartureSID();
        sheet += "\nTRANS: " + fp.GetDepartureSID_trans();
        sheet += "\nV1: " + fp.GetV1();
        sheet += "\nVR: " + fp.GetVR();
        sheet += "\nV2: " + fp.GetV2();
        sheet += "\nTRANS ALT: " + fp.GetTransAltitude();
        // The trim sign is shown as a word: -0.5 gives "DN0.5" and 1.2 gives "UP1.2"; 0 counts as
        // UP.
        sheet += "\nFLAPS/THS: " + fp.GetTakeoffFlaps() + "/" + (ths < 0 ? "DN" : "UP") + Mathf.Abs(ths).ToString("F1");
        sheet += "\nFLEX TO TEMP: " + fp.GetFlexTemp();
        sheet += "\nENG OUT ACC: " + fp.GetEngOutAccAltitude();
        sheet += "\nTAXI: " + fp.GetTaxiFuel().ToString("F1");
        sheet += "\nTRIP/TIME: " + FuelAndTime(fp.GetTrip_fuel(), fp.GetTripTimeMinutes());
        sheet += "\nALTN/TIME: " + FuelAndTime(fp.GetAlternateFuel(), fp.GetAlternateTimeMinutes());
        sheet += "\nFINAL/TIME: " + FuelAndTime(fp.GetFinalFuel(), fp.GetFinalTimeMinutes());
        sheet += "\nBLOCK: " + fp.GetBlockFuel().ToString("F2");
        sheet += "\nZFW/ZFWCG: " + fp.GetZeroFuelWeight().ToString("F1") + "/" + fp.GetZeroFuelWeightCG().ToString("F1");
        return sheet;

        // This local helper splits the minutes into hours plus leftover minutes through the out
        // parameter. It then passes both, with the fuel, to the shared fuel and time formatter.
        string FuelAndTime(float fuel, int minutes) => FMCStringUtility.GET_FUEL_TIME_FORMAT(fuel, FMCStringUtility.MinutesToHoursMinutes(minutes, out int extraMinutes), extraMinutes);
    }
}
