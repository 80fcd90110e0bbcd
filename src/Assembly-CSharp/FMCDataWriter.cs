/*
 * Turns processed FMC keypad submissions into flight plan data. Start subscribes WriteDataToFlight
 * to the input processor's completion event and OnFMCDataInputQuerySuccess to the airport
 * database's query results; OnDestroy removes both. WriteDataToFlight switches on the submission's
 * channel. Most cases parse the input and store it through WriteToFP, which writes both to the
 * global flight plan profile and to the selected FMC database. Airport, runway and alternate
 * company-route inputs are first sent to AirportsDB for verification and are only written when the
 * success callback returns. After any channel the keypad is cleared and the FMC page is redrawn.
 */
using UnityEngine;
using TMPro;
using System;
using System.Text.RegularExpressions;

/// <summary>
/// Both handlers subscribe to static events, so query results requested by other components can
/// also reach OnFMCDataInputQuerySuccess. That handler therefore filters on the query mode and the
/// query channel before acting.
/// </summary>
public class FMCDataWriter : MonoBehaviour, IFMCQuerier
{
    private void Start()
    {
        // These subscriptions last as long as the component. OnDestroy must remove them, or the
        // static events keep calling into a destroyed object.
        FMCInputProcessor.OnDataProcessComplete += WriteDataToFlight;
        AirportsDB.OnFMCQuerySuccess += OnFMCDataInputQuerySuccess;//this class manages writing database_processed data to the flightplan
    }

    private void OnDestroy()
    {
        FMCInputProcessor.OnDataProcessComplete -= WriteDataToFlight;
        AirportsDB.OnFMCQuerySuccess -= OnFMCDataInputQuerySuccess;
    }

    //called by a regex processor on a successful regex match
    protected virtual void WriteDataToFlight(FMCProcessedInformation _input)
    {
        // Raw keypad text, used unchanged by the channels that store the entry exactly as typed.
        string keypadString = _input.GetSubmittedKeypadString();

        //get the fragment channel
        FmclrButton.FmcFunc channel = _input.GetFMCChannel();
        // For the alternate-airport query, FMCFlightplan is named as the requester instead of this
        // component.
        IFMCQuerier fmcQuerierReference = FMCFlightplan.instance;
        switch (channel)
        {
            case FmclrButton.FmcFunc.SetDepartureArrival:
                // Every string from every Airport fragment is verified in one request. Nothing is
                // written here; the outcome arrives later through the query success event.
                string[] fromToAirports = _input.GetGroupByDataType(FMCInputProcessor.FMCDataType.Airport).GetAllStringsFromAllFragments();
                AirportsDB.Instance.VerifyData(new FMCQueryRequest(FMCFlightplan.instance, FMCQuerySettings.GetAirportsInputSettings(), fromToAirports));
                Debug.Log("Verification request sent for DEP/ARR airports...");
                break;
            case FmclrButton.FmcFunc.SetCostIndex:
                // Only the first Int fragment is parsed, so a non-numeric entry throws before
                // anything is stored. The cost index goes to the FMC database only, not to the
                // flight plan profile.
                int CI = Int32.Parse(_input.GetGroupByDataType(FMCInputProcessor.FMCDataType.Int).processedInputs[0]._inputString);
                FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringData(FmclrButton.FmcFunc.SetCostIndex, CI.ToString());
                Debug.Log("CI set to :" + CI.ToString());
                break;
            case FmclrButton.FmcFunc.SetFlightNumber:
                string FLT_NBR = keypadString;
                WriteToFP(channel, FLT_NBR);
                Debug.Log("FLT NBR SET TO: " + FLT_NBR);
                break;
            case FmclrButton.FmcFunc.SetCrzAlt:
                // The entry is in hundreds of feet, so 350 is stored as 35000.
                int CRZFL = Int32.Parse(_input.GetImmediateString()) * 100;
                GlobalFlightData.Instance._flightplanProfile.SetCruiseFL(CRZFL);

                // Converts back to the short form, so 35000 gives FL350.
                string cruiseFLString = String.Format("{0}{1}", "FL", CRZFL / 100);
                // The stored cruise temperature is shown without its sign and padded to two
                // digits. For example, 5 becomes 05, giving FL350/05.
                int temperature = Mathf.Abs(GlobalFlightData.Instance._flightplanProfile.GetCruiseTemp());
                string cruiseTempString = temperature.ToString();
                string cruiseFLandTemperatureString = cruiseFLString + "/" + (cruiseTempString.Length < 2 ? "0" + cruiseTempString : cruiseTempString);
                // Above FL240 a minus is shown. With a three-digit level the first six characters
                // are FL350/, so index 6 falls right after the slash and FL350/05 becomes
                // FL350/-05.
                if (CRZFL > 24000)
                    cruiseFLandTemperatureString = cruiseFLandTemperatureString.Insert(6, "-");

                Debug.Log("Update CRZ/TEMP = " + cruiseFLandTemperatureString);

                // The combined level/temperature text goes under the cruise-temperature channel,
                // and the bare level goes under the cruise-altitude channel.
                WriteToFP(FmclrButton.FmcFunc.SetCruiseTemp, cruiseFLandTemperatureString);
                WriteToFP(FmclrButton.FmcFunc.SetCrzAlt, cruiseFLString);
                break;
            case FmclrButton.FmcFunc.SetCruiseTemp:
                WriteToCruiseFlightlevelAndTemperature(_input);
                break;
            case FmclrButton.FmcFunc.SetGroundTemp:
                WriteToGroundTemperature(_input);
                break;
            case FmclrButton.FmcFunc.SetTropo:
                // Reads the renderer's current keypad text rather than the submitted string.
                string TROPO_ALT = FMCScreenRenderer.Instance.GetKeypadText();
                int tropo_alt_int = int.Parse(TROPO_ALT);
                WriteToFP(channel, TROPO_ALT);
                Debug.Log("TROPO SET TO: " + TROPO_ALT);
                break;
            case FmclrButton.FmcFunc.SetCoRoute:
                WriteToCORoute(_input);
                break;
            case FmclrButton.FmcFunc.SetAlternateAirport:
                // The alternate airport is only verified here. FMCFlightplan is named as the
                // requester, and nothing is written until the database answers.
                string ALTN_AIRPORT = FMCScreenRenderer.Instance.GetKeypadText();                
                FMCQuerySettings.QueryType airportQueryTypeInput = FMCQuerySettings.QueryType.Airport;
                FMCQuerySettings.QueryMode QueryModeInput = FMCQuerySettings.QueryMode.Input;
                FMCQuerySettings AlternateAirportSetting = new FMCQuerySettings(channel, QueryModeInput, airportQueryTypeInput);
                FMCQueryRequest alternateRequest = new FMCQueryRequest(fmcQuerierReference, AlternateAirportSetting, new string[] { ALTN_AIRPORT });
                AirportsDB.Instance.VerifyData(alternateRequest);
                break;
            case FmclrButton.FmcFunc.SetAltnCorte:
                // The keypad string must contain at least three airport codes matching the airport
                // pattern, because items 0, 1 and 2 are read directly. Fewer matches throw
                // ArgumentOutOfRangeException.
                string airportRegex = FMCRegex._airportRegex;
                string coRteRegex = FMCRegex.coRteIdRegex;
                string altnCorte_string = _input.GetSubmittedKeypadString();
                Debug.Log("ALTN/CO RTE raw: " + altnCorte_string);
                MatchCollection ap_matchColl = Regex.Matches(altnCorte_string, airportRegex);
                string ap_1_value = ap_matchColl[0].Value;
                Debug.Log(String.Format("ALTN/CO RTE matches: {0} Airport 1 as: \"{1}\"", ap_matchColl.Count, ap_1_value));
                Debug.Log(String.Format("ALTN/CO RTE matches: {0} Airport 2 as: \"{1}\"", ap_matchColl.Count, ap_matchColl[1].Value));
                Debug.Log(String.Format("ALTN/CO RTE matches: {0} Airport 3 as: \"{1}\"", ap_matchColl.Count, ap_matchColl[2].Value));
                string[] apArray = new string[3];
                for (int i = 0; i < apArray.Length; i++)
                    apArray[i] = ap_matchColl[i].Value;
                foreach (string curVERIFY in apArray)
                    Debug.Log("Sorted CO RTE airport string: " + curVERIFY);
                
                // The match collection is reused for the company-route id, which is only logged.
                // The query carries just the three airport codes.
                ap_matchColl = Regex.Matches(altnCorte_string, coRteRegex);
                string id_1_value = ap_matchColl[0].Value;
                Debug.Log(String.Format("ALTN/CO RTE matches: {0} ID(s) as: \"{1}\"", ap_matchColl.Count, id_1_value));

                FMCQuerySettings AlternateCoRteSettings = new FMCQuerySettings(_input.GetFMCChannel(), FMCQuerySettings.QueryMode.Input, FMCQuerySettings.QueryType.Airport);
                // This component is the requester here. When the airports verify,
                // OnFMCDataInputQuerySuccess passes the result to WriteToAlternateCORTE with the
                // three codes in typed order.
                FMCQueryRequest altnCorteRequest = new FMCQueryRequest(this, AlternateCoRteSettings, apArray);                
                AirportsDB.Instance.VerifyData(altnCorteRequest);
                break;
            case FmclrButton.FmcFunc.SetBlockFuel:
                string BLK = keypadString;
                float blkFloat = float.Parse(BLK);
                WriteToFP(channel, BLK);
                Debug.Log("BLK SET TO: " + BLK);
                break;
            case FmclrButton.FmcFunc.SetZfwZfwcg:
                string ZFWCG = keypadString;
                WriteToFP(channel, ZFWCG);
                Debug.Log("ZFWCG SET TO: " + ZFWCG);
                break;
            case FmclrButton.FmcFunc.SetTaxiFuel:
                string TXFUEL = _input.GetImmediateString();
                float txFloat = float.Parse(TXFUEL);
                WriteToFP(channel, TXFUEL);
                Debug.Log("TXFUEL SET TO: " + TXFUEL);
                break;
            case FmclrButton.FmcFunc.SetAltnTime:
                string ALTTIME = keypadString;
                WriteToFP(channel, ALTTIME);
                Debug.Log("ALTTIME SET TO: " + ALTTIME);
                break;
            case FmclrButton.FmcFunc.SetFinalTime:
                string FINALTIME = keypadString;
                WriteToFP(channel, FINALTIME);
                Debug.Log("FINALTIME SET TO: " + FINALTIME);
                break;
            case FmclrButton.FmcFunc.SetMinDestFob:
                string MINDESTFOB = _input.GetImmediateString();
                WriteToFP(channel, MINDESTFOB);
                Debug.Log("MINDESTFOB SET TO: " + MINDESTFOB);
                break;
            case FmclrButton.FmcFunc.SetV1:
                string V1 = _input.GetImmediateString();
                int IV1 = int.Parse(V1);
                WriteToFP(channel, V1);
                Debug.Log("V1 SET TO: " + V1);
                break;
            case FmclrButton.FmcFunc.SetVr:
                string VR = _input.GetImmediateString();
                int IVR = int.Parse(VR);
                WriteToFP(channel, VR);
                Debug.Log("VR SET TO: " + VR);
                break;
            case FmclrButton.FmcFunc.SetV2:
                string V2 = _input.GetImmediateString();
                int IV2 = int.Parse(V2);
                WriteToFP(channel, V2);
                Debug.Log("V2 SET TO: " + V2);
                break;
            case FmclrButton.FmcFunc.SetTransitionAltitude:
                string TRANS_ALT = _input.GetImmediateString();
                WriteToFP(channel, TRANS_ALT);
                Debug.Log("TA SET TO: " + TRANS_ALT);
                break;
            case FmclrButton.FmcFunc.SetFlapsThs:
                string FLAPS = _input.GetImmediateString();
                // Joins flaps, the UP/DN direction and the THS value into one string. For example,
                // flaps 1, a keypad containing /up and THS 1.5 give 1/UP1.5. The keypad is
                // upper-cased so lower-case entries still match; without a match no direction is
                // added.
                string THS = _input.GetGroupByDataType(FMCInputProcessor.FMCDataType.Float).processedInputs[0]._inputString;
                string regex_UPOrDN = @"/(UP|DN)";
                string upOrDn_Value = Regex.Match(_input.GetSubmittedKeypadString().ToUpper(), regex_UPOrDN).Value;
                string flapsThsOutput = FLAPS + upOrDn_Value + THS;
                WriteToFP(channel, flapsThsOutput);
                Debug.Log("FLAPSTHS SET TO: " + FLAPS);
                break;
            case FmclrButton.FmcFunc.SetFlexTemp:

                string FLX = _input.GetImmediateString();
                Debug.Log("tyty " + _input.GetSubmittedKeypadString());

                int fInt = int.Parse(FLX);
                WriteToFP(channel, FLX);
                Debug.Log("FLXTEMP SET TO: " + FLX);
                break;
            case FmclrButton.FmcFunc.SetEngineOutAcc:
                
                string ENGOUTACC = _input.GetImmediateString();
                WriteToFP(channel, ENGOUTACC);
                Debug.Log("ENGOUTACC SET TO: " + ENGOUTACC);
                break;
            case FmclrButton.FmcFunc.SetRunway:
                WriteToDepartureRunway(_input);
                break;
            case FmclrButton.FmcFunc.SetDepSid:
                string depSiDInput = _input.GetImmediateString();
                WriteToFP(channel, depSiDInput);
                Debug.Log("DEP_RWY SET TO: " + depSiDInput);
                break;
            case FmclrButton.FmcFunc.SetDepSidTrans:
                string sidTransInput = _input.GetImmediateString();
                WriteToFP(channel, sidTransInput);
                Debug.Log("SID_TRANS SET TO: " + sidTransInput);
                break;
            case FmclrButton.FmcFunc.SetTripTime:
                string TRIP_TIME = keypadString;
                WriteToFP(channel, TRIP_TIME);
                Debug.Log("TRIPTIME SET TO: " + TRIP_TIME);
                break;




            //ignore those and change as needed
            case FmclrButton.FmcFunc.SetDepartureAirport:
                break;
            case FmclrButton.FmcFunc.SetArrivalAirport:
                break; 
            case FmclrButton.FmcFunc.SetRoute:
                break;
            case FmclrButton.FmcFunc.SetCruiseMach:
                break;
            case FmclrButton.FmcFunc.SetTakeoffThrust:
                break;
            case FmclrButton.FmcFunc.SetVSpeeds:
                break;
            case FmclrButton.FmcFunc.SetPaxCount:
                break;
            case FmclrButton.FmcFunc.SetTowLw:
                break;
            case FmclrButton.FmcFunc.SetTripWind:
                break;
            case FmclrButton.FmcFunc.SetExtraTime:
                break;
            case FmclrButton.FmcFunc.SetToShift:
                break;
            case FmclrButton.FmcFunc.SetThrRedAcc:
                break;
            case FmclrButton.FmcFunc.SetDestEfob:
                break;
            case FmclrButton.FmcFunc.SetAircraftName:
                break;
            case FmclrButton.FmcFunc.SetAircraftID:
                break;
            case FmclrButton.FmcFunc.SetAircraftEngine:
                break;
            case FmclrButton.FmcFunc.SetActiveNavDatabase:
                break;
            case FmclrButton.FmcFunc.SetAlternateDepRwy:
                break;
            case FmclrButton.FmcFunc.SetAlternateArrRwy:
                break;
        }
        // Runs after every channel, including the ignored ones and those still waiting for
        // verification. A case that throws never reaches it, so the keypad keeps its text.
        FMCScreenRenderer.Instance.ClearKeypad();
        FMCController.Instance.RefreshFMCPage();
    }

    protected virtual void WriteToCORoute(FMCProcessedInformation _input)
    {
        //if the input processor returns null it means that the co rte input is empty. the CO RTE flightplan profile variable is and should also be cleared.
        if (_input == null)
        {
            FMCDataRelay.instance.GetSelectedFMCDatabase().EraseData(FmclrButton.FmcFunc.SetCoRoute);
            return;
        }

        // Only the first group is read. It must hold at least two codes, departure then arrival,
        // and each is compared by exact string equality with the flight plan's airports.
        string[] coRouteAirportStrings = _input.fMCProcessedinputGroups[0].GetAllStringsFromAllFragments();
        string depICAO = FMCFlightplan.instance.GetDepartureAirportICAO();
        string arrICAO = FMCFlightplan.instance.GetArrivalAirportICAO();
        bool departureMatch = depICAO == coRouteAirportStrings[0];
        bool arrivalMatch = arrICAO == coRouteAirportStrings[1];
        if (departureMatch && arrivalMatch)
        {
            Debug.Log("FMC: VALID CO ROUTE!");
            // The route id joins the two codes, so AAAA and BBBB give AAAABBBB. The id is stored
            // in the profile and shown on the originating field, and the profile's value is then
            // force-pushed to the database.
            string co_string_id = coRouteAirportStrings[0] + coRouteAirportStrings[1];
            Debug.Log("Set Co-Route ID to: " + co_string_id + ".");

            Debug.Log("CO_RTE SET TO: " + co_string_id);

            GlobalFlightData.Instance._flightplanProfile.SetCoRouteID(co_string_id, coRouteAirportStrings[0], coRouteAirportStrings[1]);
            _input.GetFMCReader().SetSubTextAndClear(co_string_id);

            FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FmclrButton.FmcFunc.SetCoRoute, GlobalFlightData.Instance._flightplanProfile.GetCoRouteID());
        }
        else
        {
            // On a mismatch nothing is stored, and an error is shown on the FMC screen.
            FMCScreenRenderer.Instance.ThrowFMCError("INVALID CO ROUTE.");
            Debug.LogError("FMC: **INVALID CO ROUTE INSERTED**");
        }
    }

    /// <summary>
    /// Called from the query success handler with the three verified airport codes in typed order.
    /// The entry is accepted only when the first and third codes are equal and the second equals
    /// the flight plan's arrival airport; otherwise an error is shown and nothing changes. The id
    /// joins the second and third codes: with destination D and codes A, D, A, the id is DA and the
    /// field shows A/DA.
    /// </summary>
    private void WriteToAlternateCORTE(FMCQueryResult result)
    {        
        string[] fourLettersChunk = result._requestForThisResult.queriedStrings;
        string coRouteID = fourLettersChunk[1] + fourLettersChunk[2];
        bool arrMatch = fourLettersChunk[0] != fourLettersChunk[2]; //altn match
        string destination = GlobalFlightData.Instance._flightplanProfile.GetArrivalAirport();
        bool destMatch = fourLettersChunk[1] != destination;
        if (arrMatch || destMatch)
        {
            FMCScreenRenderer.Instance.ThrowFMCError("DEST/ALTN MISMATCH.");
            return;
        }
        GlobalFlightData.Instance._flightplanProfile.SetAltCoRouteID(coRouteID, fourLettersChunk[1], fourLettersChunk[2]);
        FMCScreenRenderer.Instance.GetButtonUIReader(FmclrButton.FmcFunc.SetAltnCorte).SetSubTextAndClear(fourLettersChunk[2] + "/" + coRouteID);
        FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FmclrButton.FmcFunc.SetAltnCorte, fourLettersChunk[2] + "/" + coRouteID);
        Debug.Log("Applied ALT CO RTE. DEP: " + fourLettersChunk[1] + " ARR: " + fourLettersChunk[2] + ", ID: " + coRouteID);

        
    }

    /// <summary>
    /// OnFMCDataInputQuerySuccess also calls this with null after a new FROM/TO pair verifies. That
    /// way a runway chosen for the previous departure airport is not kept.
    /// </summary>
    protected virtual void WriteToDepartureRunway(FMCProcessedInformation _input)
    {
        //clear database's departure runway if input is null

        if (_input == null)
        {
            FMCDataRelay.instance.GetSelectedFMCDatabase().EraseData(FmclrButton.FmcFunc.SetRunway);
            return;
        }

        IFMCQuerier currentQuerier = FMCFlightplan.instance;
        string departureRunwayString = _input.GetImmediateString();

        //add additional constraint for the departure airport to write
        string origin = GlobalFlightData.Instance._flightplanProfile._departureAirport;

        // A runway can only be checked against a known airport. The departure code travels in the
        // request's support string, typed as Airport, and nothing is written until the database
        // answers.
        if (origin != "")
        {
            Debug.Log("verification request sent for departure runway: " + departureRunwayString + " from current departure airport: " + origin);
            FMCQueryRequest originSearchRequest = new FMCQueryRequest(currentQuerier, FMCQuerySettings.GetDepRunwayInputSettings(FmclrButton.FmcFunc.SetRunway), new string[] { departureRunwayString });
            originSearchRequest.supportString = origin;
            originSearchRequest.supportDataType = FMCInputProcessor.FMCDataType.Airport;
            AirportsDB.Instance.VerifyData(originSearchRequest);
        }
        else
            FMCScreenRenderer.Instance.ThrowFMCError("DEPARTURE AIRPORT NOT SET.");

    }

    /// <summary>
    /// Parses a combined entry such as FL350/45. The three digits after FL give the level in feet,
    /// so 350 becomes 35000. The temperature sign then follows the altitude: above FL240 a
    /// positive, non-zero value is negated and a minus is inserted into the shown text, so FL350/45
    /// becomes FL350/-45 and -45. At or below FL240 any minus is dropped and the value made
    /// positive.
    /// </summary>
    protected virtual void WriteToCruiseFlightlevelAndTemperature(FMCProcessedInformation _input)
    {
        string altTempKeypad = _input.fMCProcessedinputGroups[0].processedInputs[0]._ProcessedFragment.insertedKeypad;
        string FlightLevelRegex = FMCRegex._FlightLevelRegex;
        string flightLevelText = "FL000";
        string temperatureRegex = "/-?[0-9]{2}";
        string temperatureText = "/00";

        // Only the first match of each pattern is used, and an entry without a match throws.
        flightLevelText = Regex.Matches(altTempKeypad, FlightLevelRegex)[0].Value;
        int flValue = Int32.Parse("" + flightLevelText[2] + flightLevelText[3] + flightLevelText[4]);
        flValue *= 100;
        string flValueString = flValue.ToString();
        // Used only in the log line, where 35000 becomes 35,000.
        flValueString = flValueString.Insert(2, ",");

        temperatureText = Regex.Matches(altTempKeypad, temperatureRegex)[0].Value;
        int temperatureInt = Int32.Parse(temperatureText.Substring(1));

        string s_keypadText = _input.GetSubmittedKeypadString();
        if (flValue > 24000)
        {
            if (!temperatureText.Contains('-') && temperatureInt != 0)
            {
                temperatureInt *= -1;
                // With a three-digit level, index 6 is just after FL350/.
                s_keypadText = s_keypadText.Insert(6, "-");
            }
        }
        else
        {
            if (temperatureText.Contains('-'))
            {
                temperatureInt *= -1;
                s_keypadText = s_keypadText.Replace("-", "");
            }
        }


        GlobalFlightData.Instance._flightplanProfile.SetCruiseFL(flValue);
        GlobalFlightData.Instance._flightplanProfile.SetCruiseTemp(temperatureInt);
        FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FmclrButton.FmcFunc.SetCrzAlt, GlobalFlightData.Instance._flightplanProfile.GetCruiseFLFormatted());

        Debug.Log("Cruise flight level set as: " + flValueString + "ft.");
        Debug.Log(String.Format("Cruise temperature set as {0}.", temperatureInt));

        // The temperature field shows the possibly re-signed keypad text, not the parsed number.
        FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FmclrButton.FmcFunc.SetCruiseTemp, s_keypadText);

        // The level is stored before this check, so a level above FL510 is kept and only a warning
        // is shown.
        if (flValue > 51000)
            FMCScreenRenderer.Instance.ThrowFMCError("TO THE MOON, CAPT?");
    }

    protected virtual void WriteToGroundTemperature(FMCProcessedInformation _input)
    {
        // A submission from another channel is logged and ignored.
        if (_input.GetFMCChannel() != FmclrButton.FmcFunc.SetGroundTemp)
            Debug.LogError("Attempting to set ground temperature with an incorrect processed input info parameter.");
        else
        {
            // A non-integer entry throws before anything is stored.
            int temperature = int.Parse(_input.GetImmediateString());
            GlobalFlightData.Instance._flightplanProfile.SetGroundTemp(temperature);
            FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringDataForced(FmclrButton.FmcFunc.SetGroundTemp, temperature.ToString());
            Debug.Log("GND_T SET TO: " + temperature.ToString());
        }
    }

    /// <summary>
    /// Ignores failed results and every query mode other than Input. A verified FROM/TO pair clears
    /// the departure runway. A verified ALTN/CO RTE triple is checked and applied by
    /// WriteToAlternateCORTE. Other channels are ignored here.
    /// </summary>
    public void OnFMCDataInputQuerySuccess(FMCQueryResult result)
    {
        if (result.result != FMCQueryResult.FMCQueryResultEnum.Success)
        {
            return;
        }

        if (result._requestForThisResult.settings.queryMode == FMCQuerySettings.QueryMode.Input)
        {
            switch (result._requestForThisResult.settings.channel)
            {
                case FmclrButton.FmcFunc.SetDepartureArrival:
                    WriteToDepartureRunway(null);
                    Debug.Log("Cleared departure runway due to FROM/TO override.");
                    break;
                case FmclrButton.FmcFunc.SetAltnCorte:
                    WriteToAlternateCORTE(result);                    
                    break;
                default:
                    break;
            }
        }
    }

    public void OnNAVAIDQuerySuccessListener(FMCQueryResult result)
    {
    }

    /// <summary>
    /// Shared write path: the value is stored in the flight plan profile under its channel and then
    /// pushed to the selected FMC database, so the two stay in step. It is static, so it can be
    /// called without an instance.
    /// </summary>
    public static void WriteToFP(FmclrButton.FmcFunc channel, string val)
    {
        GlobalFlightData.Instance._flightplanProfile.SetData(channel, val);
        FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringData(channel, val);
    }
}
