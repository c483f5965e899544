/*
 * Checks the input rules of the stop-condition model: the inclusive integer range of NumberRule,
 * the error text from the model's indexer and Error, the stop-time limits for each unit, and how
 * the detector list and energy sets are refreshed.
 */
using System.Collections.ObjectModel;
using System.Linq;
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl.MainParamCtrls.Models;
using NovelSPECTAcqParamControl.MainParamCtrls.Utils;
using NovelSPECTAcqParamControl.MainParamCtrls.Utils.NovelRules;
using Xunit;

public class InputRuleTests
{
    [Theory]
    [InlineData(1, true)]      // inclusive lower end
    [InlineData(360, true)]    // inclusive upper end
    [InlineData(0, false)]
    [InlineData(361, false)]
    [InlineData(null, false)]
    [InlineData("1.5", false)] // not an integer
    public void NumberRuleAcceptsWholeNumbersWithinInclusiveBounds(object value, bool valid)
    {
        Assert.Equal(valid, new NumberRule(1, 360).IsValidation(value));
    }

    [Fact]
    public void DataErrorInfoGivesTheFailingRulesMessageAndNothingElse()
    {
        // HeartHit 0 is below its 1 to 100000 range, so both the indexer for that property and
        // Error give the rule's message. At 100000, the inclusive top, the indexer gives null.
        var model = new AcqStopConditionGeneralModel { HeartHit = 0 };
        Assert.Equal("值必须在1~100000范围", model["HeartHit"]);
        Assert.Equal("值必须在1~100000范围", model.Error);

        model.HeartHit = 100000;
        Assert.Null(model["HeartHit"]);
        Assert.Null(model["Detector"]);       // property without a rule
        Assert.Null(model["NoSuchProperty"]);
    }

    [Theory]
    [InlineData("0", "1", "1", 1000)]            // seconds, lowest allowed
    [InlineData("0", "0", null, 0)]
    [InlineData("1", "1", "1", 60000)]           // minutes, lowest allowed
    [InlineData("1", "1441", null, 86460000)]    // past 24 h
    [InlineData("2", "500", "500", 500)]         // milliseconds, lowest allowed
    [InlineData("2", "499", null, 499)]
    [InlineData("3", "0.1", "0.1", 360000)]      // hours, lowest allowed
    [InlineData("3", "24.1", null, 86760000)]    // past 24 h
    [InlineData("9", "5", null, 1)]              // unknown unit
    [InlineData("1", null, null, 1)]             // no input
    public void StopTimeIsCheckedAgainstItsUnit(string unit, string input, string expected, double expectedMs)
    {
        // Unit codes, as the rows show: 0 is seconds, 1 minutes, 2 milliseconds and 3 hours. The
        // out value is the input in ms even when the input is rejected. For example, 1441 min is
        // 86460000 ms, which is over the 86400000 of 24 h, and 0.1 h is 360000 ms. An unknown unit
        // or no input gives 1.
        double ms;
        Assert.Equal(expected, new AcqStopConditionGeneralModel().VerificationInput(unit, input, out ms));
        Assert.Equal(expectedMs, ms, 3);
    }

    [Fact]
    public void ChangingTheUnitRechecksTheStopTimeAndHoursKeepOneDecimal()
    {
        // Setting StopDateUnit checks the current StopTime again and clears it when it fails,
        // since 5 ms is below the 500 ms floor. Hours switch NumberType to Decimal and keep one
        // decimal, so 0.25 becomes 0.2. As seconds, 0.2 is not whole, so it is cleared.
        var model = new AcqStopConditionGeneralModel { StopTime = "5" }; // 5 minutes
        Assert.Equal("5", model.StopTime);
        model.StopDateUnit = "2";                                       // 5 ms is too short
        Assert.Null(model.StopTime);
        Assert.Equal((int)NumberType.Num, model.NumberType);

        model.StopDateUnit = "3";
        model.StopTime = "0.25";
        Assert.Equal((int)NumberType.Decimal, model.NumberType);
        Assert.Equal("0.2", model.StopTime);

        model.StopDateUnit = "0";                                       // 0.2 is no whole number of seconds
        Assert.Null(model.StopTime);
    }

    [Theory]
    [InlineData(0, "0", "0")]
    [InlineData(1, "1", "1")]
    [InlineData(2, "0 1 2", "2")]
    [InlineData(-1, "0 1 2", "")]
    public void DetectorListFollowsTheDetectorChoice(int detector, string listed, string selected)
    {
        // Detector starts at "0". A choice of 0 or 1 lists only that detector and selects it. A
        // choice of 2 lists all three and selects "2". A choice of -1 lists all three but clears
        // the selection.
        var model = new AcqStopConditionGeneralModel { Detector = "0" };
        model.UpdateDetectorDataSource(detector);
        Assert.Equal(listed, string.Join(" ", model.DetectorDataSource.Select(d => d.Value)));
        Assert.Equal(selected, model.Detector);
    }

    [Fact]
    public void EnergySourceSelectsTheFirstSetOrNothing()
    {
        var model = new AcqStopConditionGeneralModel();
        var sets = new ObservableCollection<EnergySet> { new EnergySet { strEnergySetName = "In111_171keV" }, new EnergySet { strEnergySetName = "In111_245keV" } };
        model.UpDateSource(sets);
        // The given collection is used as is, and its first set becomes Energcy; null gives an
        // empty name.
        Assert.Same(sets, model.EnergySetDataSource);
        Assert.Equal("In111_171keV", model.Energcy);

        model.UpDateSource(new ObservableCollection<EnergySet> { sets[1] });
        Assert.Equal("In111_245keV", model.Energcy);

        model.UpDateSource(null);
        Assert.Equal("", model.Energcy);
    }
}
