using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

/// <summary>
/// Buttons for left or right side of the screen (aka L/R).
/// </summary>
public class FmclrButton : FMCUIButton, IFMCFunctional, IFMCButton
{
    /// <summary>
    /// Filled in Awake and emptied in OnDestroy, so it holds only live buttons.
    /// </summary>
    public static List<FmclrButton> Instances = new();
    /// <summary>
    /// Shared by all buttons. Every button subscribes to the camera events and writes the same
    /// value.
    /// </summary>
    public static bool DisplayFmclrDescriptions = true;

    public bool lockButton = false;

    /// <summary>
    /// Keeps side values saved under the old field name.
    /// </summary>
    [FormerlySerializedAs("fMCLRSide")] public FmclrSide fMclrSide;

    /// <summary>
    /// FMC channel associated with the button.
    /// </summary>
    private FmcFunc GetLrChannel()
    {
        // Depends on the page shown now, so the same side maps to different channels on different
        // pages.
        return FMCController.Instance.GetCurrentPage().GetFMCDataChannel(fMclrSide);
    }

    public string GetFmcButtonID()
    {
        return fMclrSide.ToString();
    }

    public FmclrSide GetFmclrid()
    {
        return fMclrSide;
    }

    protected override void Awake()
    {
        // Renames the object to its side, e.g. "L2".
        name = GetFmcButtonID();
        gameObject.AddComponent<BoxCollider>();
        SetButtonTitle(fMclrSide.ToString());
        SetButtonDescription("A button for inserting or highlighting elements on the FMC screen.");
        Instances.Add(this);
    }

    protected override void Start()
    {
        base.Start();
        FMCCameraFocus.OnFMCFocused += OnFMCFocusListener;
        FMCCameraFocus.OnFMCFocusReset += OnFMCFocusReset;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        Instances.Remove(this);
        FMCCameraFocus.OnFMCFocused -= OnFMCFocusListener;
        FMCCameraFocus.OnFMCFocusReset -= OnFMCFocusReset;
    }

    public override void PerformClick()
    {
        if (lockButton == true)
        {
            Debug.LogWarning("Clicked a locked FMCLR (" + fMclrSide.ToString() + ") button. Aborting.");
            return;
        }

        // Special cases run before the keypad checks, so a request line loads a flight whatever
        // the keypad holds.
        base.PerformClick();

        // Perform any special cases.
        HandleSpecialCases();

        // Get reader.
        var reader = FMCScreenRenderer.GetUIReader(fMclrSide);

        string keypadCache = FMCScreenRenderer.Instance.GetKeypadText();
        string readerSubtext = reader.GetSubText();

        // A keypad matching the line, e.g. just copied from it, is cleared rather than inserted.
        // An empty keypad on an empty line also lands here, so no subpage navigation happens.
        if (keypadCache == readerSubtext)
        {
            FMCScreenRenderer.Instance.ClearKeypad();
            return;
        }

        // Get page element, if it exists.
        var element = FMCController.Instance.GetCurrentPage().GetFMCPageElement(GetFmclrid());

        // Get the keypad text, and apply what we receive to the FMC at the point specified by the FmclrSide.
        if (FMCController.Instance.GetFMCRenderer().GetKeypadText() != string.Empty)
        {
            // Blockers are checked first, so a press that is locked, deleting or spaced never
            // reaches insertion.
            _HandleApplyingKeypadInputToFMC();
        }
        else
        {
            // Check if there's a subpage element, then handle page navigation.
            if (element != null && element.GetSubpage() != null)
            {
                _HandlePageNavigation();
            }
            else
            {
                // With no keypad text and no subpage, the press copies the line into the keypad.
                FMCScreenRenderer.Instance.SetKeypad(reader.GetSubText());
            }
        }
    }

    private void _HandleApplyingKeypadInputToFMC()
    {
        if (_CheckAndResolveInputBlockers()) // Input can be blocked.
        {
            return;
        }
        else
        {
            FMCInputManager.ApplyInputToFMC(this); // Passes the current LR button for insertion.
        }
    }

    private void _HandlePageNavigation()
    {
        FMCPageElement element = FMCController.Instance.GetCurrentPage().GetFMCPageElement(fMclrSide);

        if (element != null)
        {
            FMCPage subP = element.GetSubpage();

            if (subP != null)
            {
                FMCController.Instance.LoadFMCPage(subP, true); // Go to sub page.
            }
        }
    }

    /// <summary>
    /// Checks whether the input should be accepted and resolves any existing conflict.
    /// </summary>
    /// <returns>Returns TRUE, if encountered an issue and input should be rejected.</returns>
    protected virtual bool _CheckAndResolveInputBlockers()
    {
        // The order matters: a lock wins, then deletion mode, then the space check.
        if (lockButton == true)
        {
            return true;
        }

        // Check deletion mode.
        if (FMCClearButton.deletionMode == FMCClearButton.DeletionMode.LR)
        {
            // Deletion blanks the screen line and erases the current page's channel data, and the
            // press is consumed.
            FMCScreenRenderer.GetUIReader(this.fMclrSide).SetSubText(FMCScreenRenderer.Instance.GetFMCEmptyLRString());
            FMCDataRelay.instance.GetSelectedFMCDatabase().EraseData(GetLrChannel());
            FMCScreenRenderer.Instance.ClearKeypad();
            return true;
        }
        else
        {
            // Check if there are any spaces.
            if (FMCScreenRenderer.Instance.GetKeypadText().Contains(" "))
            {
                // Any space in the keypad rejects the whole entry and clears it.
                FMCScreenRenderer.Instance.ClearKeypad();
                Debug.LogWarning("Keypad contained a space. Format error message displayed.");
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Handles LR buttons with special behavior.
    /// </summary>
    protected virtual void HandleSpecialCases()
    {
        // Request button - used to init the FMC with a flight plan.
        if (FMCScreenRenderer.Instance.GetButtonUIReader(fMclrSide).GetMainText().ToLower().Contains("request") == true)
        {
            // Load a random flight and clear the button's texts.
            FMCInitializerSystem.InitializeFMC_Random_Flight();
            // Blanking the texts means the line no longer contains "request", so the next press
            // does not load another flight.
            FMCScreenRenderer.Instance.GetButtonUIReader(fMclrSide).SetMainText("");
            FMCScreenRenderer.Instance.GetButtonUIReader(fMclrSide).SetSubText("");
            FMCScreenRenderer.Instance.ThrowFMCMessage("FP LOAD IN PROGRESS...");
        }
    }

    /// <summary>
    /// Listens to the camera to see whether it was zoomed in on FMC.
    /// </summary>
    /// <param name="settings"></param>
    protected virtual void OnFMCFocusListener(FMCCameraFocusSettings settings)
    {
        DisplayFmclrDescriptions = false;
    }

    /// <summary>
    /// Listens to the camera to see whether it stopped zooming in on FMC.
    /// </summary>
    protected virtual void OnFMCFocusReset()
    {
        DisplayFmclrDescriptions = true;
    }

    public enum FmclrSide
    {
        /// <summary>
        /// Each side takes a block of six: L1–L6 are 0–5, R 6–11, M 12–17. Unity saves enums by
        /// value, so renumbering changes which side saved buttons hold.
        /// </summary>
        L1 = 0,
        L2,
        L3,
        L4,
        L5,
        L6,
        R1 = 6,
        R2,
        R3,
        R4,
        R5,
        R6,
        M1 = 12,
        M2,
        M3,
        M4,
        M5,
        M6
    }

    /// <summary>
    /// FMC channel dealing with the FMC data connected to the LR button.
    /// The correct data string for a specific LR button is expected to be sent to its corresponding channel. If the string is not correct, then a false positive insertion occurs, which is identified when processing the input on the FMCProcessor.
    /// </summary>
    public enum FmcFunc
    {
        /// <summary>
        /// Values are implicit, so inserting a member shifts every later value.
        /// </summary>
        None,
        PageLoad,
        SetFlightNumber,
        SetCostIndex,
        SetDepartureAirport,
        SetArrivalAirport,
        SetAlternateAirport,
        SetRoute,
        SetRunway,
        SetCoRoute,
        SetCruiseTemp,
        SetCruiseMach,
        SetTakeoffThrust,
        SetFlexTemp,
        SetVSpeeds,
        SetTransitionAltitude,
        SetClimbThrustReduction,
        SetClimbAcceleration,
        SetLandingFlaps,
        SetLandingGear,
        SetWaypoint,
        SetAltitudeConstraint,
        SetSpeedConstraint,
        SetHoldingPattern,
        SetLateralOffset,
        SetDirectToWaypoint,
        SetAirway,
        SetClimbSchedule,
        SetDescentSchedule,
        SetTopOfDescent,
        SetVnavSpeedLimits,
        SetVnavAltitudeRestrictions,
        SetFuelOnBoard,
        SetZeroFuelWeight,
        SetPayloadWeight,
        SetFuelFlowBias,
        SetCenterOfGravity,
        SetFuelReserve,
        SetWindData,
        SetTemperatureDeviation,
        SetDescentWinds,
        SetClimbWinds,
        SetWeatherConstraints,
        SetEngineOutAcc,
        SetAntiIceSettings,
        SetHydraulics,
        SetApuState,
        SetPressurization,
        SetBleedAirConfiguration,
        SetApproachType,
        SetMinimums,
        SetAutobrake,
        SetTaxiRoute,
        SetArrivalRunway,
        SetFinalApproachFix,
        SetMissedApproachProcedure,
        SetDiversionRoute,
        SetSideslipData,
        SetRnpValue,
        SetTerrainDisplay,
        SetWarningsDisplay,
        SetCabinTemperature,
        SetCrewAlertnessTimer,
        SetDatacomSettings,
        SetDepartureArrival,
        SetV1,
        SetVr,
        SetV2,
        SetGroundTemp,
        SetTropo,
        SetFlapsThs,
        SetTaxiFuel,
        SetTripTime,
        SetPaxCount,
        SetAltnTime,
        SetFinalTime,
        SetMinDestFob,
        SetZfwZfwcg,
        SetBlockFuel,
        SetTowLw,
        SetTripWind,
        SetExtraTime,
        SetToShift,
        SetDepSid,
        SetDepSidTrans,
        SetThrRedAcc,
        SetDestEfob,
        SetAircraftName,
        SetAircraftID,
        SetAircraftEngine,
        SetActiveNavDatabase,
        SetAlternateDepRwy,
        SetAlternateArrRwy,
        SetCrzAlt,
        SetAltnCorte,
        SetDepArrApt,
        GetAppVersion,
    }
}
