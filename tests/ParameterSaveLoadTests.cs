/*
 * Checks how the table-height, image and energy-correction models write their values into the scan
 * parameter records with GetParams and read them back with SetParams, including a round trip
 * through an XML file. The other tests pin the fallbacks: the collimator ID looked up by name, the
 * table height chosen by the default flag, and the values kept when a matrix, shift or default
 * height can't be used.
 */
using System.Collections.ObjectModel;
using System.IO;
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl.MainParamCtrls.Utils;
using NovelSPECTScanTOMOAcqActivity.Controls.MainParamCtrls.Models;
using NovelSPECTScanTOMOAcqActivity.Controls.Other.Models;
using Xunit;

public class ParameterSaveLoadTests
{
    /// <summary>
    /// Takes alternating names and values, so it needs an even number of arguments.
    /// </summary>
    static ObservableCollection<NovelValue> Collimators(params string[] nameValue)
    {
        var list = new ObservableCollection<NovelValue>();
        for (int i = 0; i < nameValue.Length; i += 2)
            list.Add(new NovelValue { Name = nameValue[i], Value = nameValue[i + 1] });
        return list;
    }

    [Fact]
    public void SavedParametersLoadBackIntoFreshModels()
    {
        // The three models fill the sections of one record by ref; the image and energy models
        // both write into detectorImageParam.
        var param = new NovelTomoScanParam();
        new AcqTableHeightSetModel { IsDefaultTableHeight = false, DefaultTableHeight = 100, UserDefinedTableHeight = 110 }
            .GetParams(ref param.locationScanParam);
        new AcqImageSetModel { NovelMatrix = "256*64", ZoomInfo = 1.5f, ImageShiftX = "12", ImageShiftY = "-3" }
            .GetParams(ref param.detectorImageParam);
        new AcqEnergyCorrectSetModel { EnergyPreset = "Tc99m", CollimatorPreset = "LEGP", IsUseFloodCorr = true, CollimatorSource = Collimators("LEHR", "1", "LEGP", "2") }
            .GetParams(ref param.detectorImageParam);

        string path = Path.GetTempFileName();
        try
        {
            NovelTools.CreateXml(path, param);
            var loaded = (NovelTomoScanParam)NovelTools.ReadXml(path, typeof(NovelTomoScanParam));

            // The height is 110 because the default is off, so the user height is used. The ID is
            // 2 because that is the value of the LEGP entry in the collimator source.
            Assert.Equal(110f, loaded.locationScanParam.nTableHeight);
            Assert.Equal(2, loaded.detectorImageParam.nCollID);
            var table = new AcqTableHeightSetModel();
            table.SetParams(loaded.locationScanParam);
            var image = new AcqImageSetModel();
            image.SetParams(loaded.detectorImageParam);
            var energy = new AcqEnergyCorrectSetModel();
            energy.SetParams(loaded.detectorImageParam);

            // A fresh model rebuilt from the loaded record shows the same values, with
            // IsUserDefinedTableHeight as the opposite of the default flag.
            Assert.Equal(new object[] { false, true, 100f, 110f }, new object[] { table.IsDefaultTableHeight, table.IsUserDefinedTableHeight, table.DefaultTableHeight, table.UserDefinedTableHeight });
            Assert.Equal(new object[] { "256*64", 1.5f, "12", "-3" }, new object[] { image.NovelMatrix, image.ZoomInfo, image.ImageShiftX, image.ImageShiftY });
            Assert.Equal(new object[] { "Tc99m", "LEGP", true }, new object[] { energy.EnergyPreset, energy.CollimatorPreset, energy.IsUseFloodCorr });
        }
        finally
        {
            File.Delete(path);
        }
    }

    // Source: LEHR=1, LEGP="" then LEGP=2, HEGP=not a number; incoming ID 99.
    [Theory]
    [InlineData("LEHR", 1)]     // matched by name
    [InlineData("LEGP", 2)]     // an entry with an empty value is skipped
    [InlineData("HEGP", 99)]    // matched but not an integer: old ID kept
    [InlineData("Unknown", 99)] // no entry of that name: old ID kept
    public void CollimatorIdIsTakenFromSourceByName(string collimator, int expectedId)
    {
        // 99 stands for an ID already present, so a lookup that finds nothing usable can be seen
        // to leave it.
        var imaging = new NovelDetectorImaging { nCollID = 99 };
        new AcqEnergyCorrectSetModel { CollimatorPreset = collimator, CollimatorSource = Collimators("LEHR", "1", "LEGP", "", "LEGP", "2", "HEGP", "x") }
            .GetParams(ref imaging);
        Assert.Equal(expectedId, imaging.nCollID);
        // The name is written as given, even when no ID is found.
        Assert.Equal(collimator, imaging.strCollName);
    }

    [Theory]
    [InlineData(true, 100f)]
    [InlineData(false, 110f)]
    public void TableHeightUsedIsDefaultOrUserValue(bool useDefault, float expected)
    {
        var location = new NovelScanLocationParam();
        new AcqTableHeightSetModel { IsDefaultTableHeight = useDefault, DefaultTableHeight = 100, UserDefinedTableHeight = 110 }
            .GetParams(ref location);
        Assert.Equal(expected, location.nTableHeight);
    }

    [Fact]
    public void LoadingANonPositiveDefaultHeightKeepsTheCurrentDefault()
    {
        var table = new AcqTableHeightSetModel();
        // A fresh model's default height is 96. A loaded default of 0 is not taken, while the user
        // height of 80 is.
        table.SetParams(new NovelScanLocationParam { bDefaultAcqTableHeight = true, nDefaultTableHeight = 0, nDefinitionTableHeight = 80 });
        Assert.Equal(new object[] { true, false, 96f, 80f }, new object[] { table.IsDefaultTableHeight, table.IsUserDefinedTableHeight, table.DefaultTableHeight, table.UserDefinedTableHeight });
    }

    [Theory]
    [InlineData(null)]
    [InlineData("256")]
    public void MatrixWithoutXTimesYWritesNothing(string matrix)
    {
        // Without an X*Y matrix nothing is written: matrix, zoom and pan keep their prior values,
        // here 128, 1 and 7, though ZoomInfo and ImageShiftX were set.
        var imaging = new NovelDetectorImaging { dPanX = 7 };
        new AcqImageSetModel { NovelMatrix = matrix, ZoomInfo = 2f, ImageShiftX = "1" }.GetParams(ref imaging);
        Assert.Equal(new object[] { 128, 128, 1f, 7 }, new object[] { imaging.nMatrixX, imaging.nMatrixY, imaging.dZoom, imaging.dPanX });
    }

    [Fact]
    public void ImageShiftIsTruncatedAndAnUnparsableShiftKeepsThePan()
    {
        var imaging = new NovelDetectorImaging { dPanX = 7, dPanY = 8 };
        // -3.9 is cut toward zero to -3, while "abc" can't be parsed and leaves dPanY at 8. The
        // matrix splits on "*" into 64 and 32.
        new AcqImageSetModel { NovelMatrix = "64*32", ZoomInfo = 2f, ImageShiftX = "-3.9", ImageShiftY = "abc" }.GetParams(ref imaging);
        Assert.Equal(new object[] { 64, 32, 2f, -3, 8 }, new object[] { imaging.nMatrixX, imaging.nMatrixY, imaging.dZoom, imaging.dPanX, imaging.dPanY });
    }
}
