/*
 * Checks the flight-plan rules that run without a scene: weight and balance, runway reciprocals,
 * FMC string parsing and formatting, regex typing of scratchpad input, and the splitting of
 * compound entries into profile fields. Each test builds its own profiles or calls static helpers
 * directly, so the tests share no setup. The assembly attribute below turns off parallel runs for
 * every test in the assembly, the scene tests included.
 */
using Code.AMFMC_Code.Flight_Plan;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The rules that need no scene.
public class RuleTests
{
    [Fact]
    public void WeightAndBalanceGivesZfwAndZfwcgInPercentMacFromTheA320Arms()
    {
        var aircraft = new AircraftProfile(AircraftProfile.AircraftType.A320);
        var flightplan = new FlightplanProfile();
        flightplan.SetPaxCount(100);
        flightplan.SetCargo_kg(5000f);

        // 42600 DOW + 100 x 104 kg + 5000 kg cargo.
        Assert.Equal(58000f, WeightAndBalance.CalculateZfw(flightplan, aircraft), 1);
        // ((42600 x 15.5 + 10400 x 17 + 5000 x 20) / 58000 - 14) / 4.19 x 100.
        Assert.Equal(51.477f, WeightAndBalance.CalculateZFWCG(aircraft, flightplan), 2);

        // The A320 flightplan's payload is reused unchanged, so only the aircraft's own weights
        // move the ZFW.
        var a321 = new AircraftProfile(AircraftProfile.AircraftType.A321); // Its own weights and fuel.
        Assert.Equal((64000f, 48500f, 30030f), (WeightAndBalance.CalculateZfw(flightplan, a321), a321.GetOEW_KG(), a321.GetMaxFuel_kgs()));
    }

    [Theory]
    [InlineData("34R", "16L")]
    [InlineData("16L", "34R")]
    [InlineData("18C", "36C")]
    [InlineData("27", "09")]
    public void ReciprocalRunwaySwapsTheSideLetterAndWrapsPast360(string runway, string reciprocal)
    {
        // The cases cover L and R swapping, C staying C, and zero padding. 34 plus 18 is 52, which
        // wraps to 16.
        Assert.Equal(reciprocal, AirportsDB.GetReciprocalRunwayIdentForRunway(runway));
    }

    [Fact]
    public void StringUtilitySeparatesAndParsesFmcFormats()
    {
        Assert.Equal(new[] { "OEJN", "HECA" }, FMCStringUtility.Separate("OEJN/HECA", '/'));
        // A leading separator keeps an empty first element instead of dropping it.
        Assert.Equal(new[] { "", "UP1.5" }, FMCStringUtility.Separate("/UP1.5", '/'));
        // Empty input gives no elements, not one empty string.
        Assert.Empty(FMCStringUtility.Separate("", '/'));
        Assert.Equal(("OEJN,HECA", ""), (FMCStringUtility.SequenceStrings(new[] { "OEJN", "HECA" }, ','), FMCStringUtility.SequenceStrings(new string[0], ',')));

        Assert.True(FMCStringUtility.GetCruiseAltitudeFromValidFlightLevelString("FL350", out int fl));
        Assert.Equal(350, fl);
        // The strict parser rejects a level that carries a temperature suffix.
        Assert.False(FMCStringUtility.GetCruiseAltitudeFromValidFlightLevelString("FL350/-55", out _));
        // The expected 350000 is written as 35000 times 10.
        Assert.Equal(35000 * 10, FMCStringUtility.ConvertToCruiseInt("FL350"));

        // HHMM is read as hours and minutes: 0130 is 60 plus 30, giving 90. Malformed input
        // returns 0 instead of failing.
        Assert.Equal(90, FMCStringUtility.GetMinutesFromZuluFormat("0130"));
        Assert.Equal(0, FMCStringUtility.GetMinutesFromZuluFormat("130"));
        Assert.Equal(0, FMCStringUtility.GetMinutesFromZuluFormat("A1234")); // Four digits, not at the start.

        FMCStringUtility.ExtractFrom_FLAPS_THS("2/DN1.5", out int flaps, out string ths, out float trim);
        // DN makes the trim negative, and the THS text is kept as typed.
        Assert.Equal((2, "DN1.5", -1.5f), (flaps, ths, trim));

        // 12.34 is rounded to one decimal, and 1 h 5 min is zero-padded to 0105.
        Assert.Equal("12.3/0105", FMCStringUtility.GET_FUEL_TIME_FORMAT(12.34f, 1, 5));
        // Tag brackets become spaces, so the tag names stay in the text.
        Assert.Equal(" b FL350 /b ", FMCStringUtility.RemoveRichText("<b>FL350</b>"));
    }

    [Theory]
    [InlineData("OEJN", FMCInputProcessor.FMCDataType.Airport)]
    [InlineData("-12", FMCInputProcessor.FMCDataType.Int)]
    [InlineData("118.75", FMCInputProcessor.FMCDataType.Frequency)]
    [InlineData("1.5", FMCInputProcessor.FMCDataType.Float)]
    [InlineData("34R", FMCInputProcessor.FMCDataType.Runway)]
    [InlineData("UP1.5", FMCInputProcessor.FMCDataType.THS)]
    [InlineData("FL350", FMCInputProcessor.FMCDataType.Flightlevel)]
    [InlineData("TEST1A", FMCInputProcessor.FMCDataType.SIDSTAR)]
    public void RegexPairsAStringWithItsFirstMatchingDataType(string input, FMCInputProcessor.FMCDataType expected)
    {
        // The pair echoes the input as rawString beside the first matching type.
        var pair = FMCRegex.GetMatchingFMCDataTypeForString(input);
        Assert.Equal((input, expected), (pair.rawString, pair.fmcData));
    }

    [Fact]
    public void RegexPairsNothingForAStringNoDataTypeMatches()
    {
        // A compound slash entry matches no single type, so no pair is returned.
        Assert.Null(FMCRegex.GetMatchingFMCDataTypeForString("OEJN/HECA"));
    }

    [Fact]
    public void FlightplanSplitsTheInputOfItsCompoundChannels()
    {
        var fp = new FlightplanProfile();
        fp.SetData(FmclrButton.FmcFunc.SetDepartureArrival, "OEJN/HECA");
        // The eight-letter co-route ID yields its first four letters as departure and its last
        // four as arrival.
        fp.SetData(FmclrButton.FmcFunc.SetCoRoute, "OERKHEGN");
        fp.SetData(FmclrButton.FmcFunc.SetFlapsThs, "2/DN1.5");
        fp.SetData(FmclrButton.FmcFunc.SetTripTime, "12.5/0130");
        fp.SetData(FmclrButton.FmcFunc.SetZfwZfwcg, "60.5/25.0");

        Assert.Equal(("OEJN", "HECA"), (fp.GetDepartureAirport(), fp.GetArrivalAirport()));
        Assert.Equal(("OERKHEGN", "OERK", "HEGN"), (fp.GetCoRouteID(), fp.GetCoRouteDep(), fp.GetCoRouteArr()));
        Assert.Equal(2, fp.GetTakeoffFlaps());
        Assert.Equal((12.5f, 90), (fp.GetTrip_fuel(), fp.GetTripTimeMinutes()));
        Assert.Equal((60.5f, 25.0f), (fp.GetZeroFuelWeight(), fp.GetZeroFuelWeightCG()));
    }
}
