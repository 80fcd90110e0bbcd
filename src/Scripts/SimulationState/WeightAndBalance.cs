namespace Code.AMFMC_Code.Flight_Plan
{
    /// <summary>
    /// Zero-fuel weight and its centre of gravity, from the flight plan's load and the aircraft's arms.
    /// </summary>
    public static class WeightAndBalance
    {
        /// <summary>
        /// ZFW (kg) = DOW + passengers x single passenger weight + cargo.
        /// </summary>
        public static float CalculateZfw(FlightplanProfile flightplan, AircraftProfile aircraft)
        {
            return aircraft.GetDOW_KG() + GetPaxWeightKg(flightplan) + flightplan.GetCargo_kg();
        }

        /// <summary>
        /// ZFWCG in % MAC = (moment / ZFW - LEMAC arm) / MAC length x 100.
        /// </summary>
        public static float CalculateZFWCG(AircraftProfile aircraft, FlightplanProfile flightplan)
        {
            float moment = aircraft.GetDOW_KG() * aircraft.GetDOWArm_m()
                           + GetPaxWeightKg(flightplan) * aircraft.GetPaxArm_m()
                           + flightplan.GetCargo_kg() * aircraft.GetCargoArm_m();
            float cgArm = moment / CalculateZfw(flightplan, aircraft);
            return (cgArm - aircraft.GetLEMACArm_m()) / aircraft.GetMAC_length_m() * 100f;
        }

        static float GetPaxWeightKg(FlightplanProfile flightplan)
        {
            return flightplan.GetPaxCount() * flightplan.GetSinglePaxWeightKg();
        }
    }
}
