/*
 * Relays departure and arrival airport codes to a static event's subscribers; raising it with none
 * does nothing.
 */
using System;
using UnityEngine;

public class FMCEventManager : MonoBehaviour
{
    public static event Action<string, string> OnInputDepartureArrivalAirports;

    public static void CallOnInputDepartureArrivalAirports(string x, string y)
    {
        OnInputDepartureArrivalAirports?.Invoke(x, y);
    }
}
