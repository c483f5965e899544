// Stand-in for the workstation host: NM-to-CT registration calibrations, read from the platform configuration.
using System.Globalization;
using NovelMedicalPlatformConfigNS;

namespace NovelSPECTAcqDicomHelperNS
{
    /// <summary>
    /// A 4x4 registration matrix, row by row: X1 Y1 Z1 TX / X2 Y2 Z2 TY / X3 Y3 Z3 TZ / Default1..4.
    /// </summary>
    public class Novel_REG_MatrixParam
    {
        public double X1, Y1, Z1, TX;
        public double X2, Y2, Z2, TY;
        public double X3, Y3, Z3, TZ;
        public double Default1, Default2, Default3, Default4;
    }

    public class Novel_REG_CalibrationHelper
    {
        private static readonly string[] Names =
        {
            "X1", "Y1", "Z1", "TX", "X2", "Y2", "Z2", "TY", "X3", "Y3", "Z3", "TZ",
            "Default1", "Default2", "Default3", "Default4"
        };

        /// <summary>
        /// Reads the element SystemConfig\Registration\&lt;collName&gt;_&lt;detMode&gt;_&lt;kVpType&gt; with one attribute
        /// per value (e.g. LEHR_H_0 X1="1" ...). Null when the calibration is not configured or a value is missing
        /// or not a number.
        /// </summary>
        public Novel_REG_MatrixParam Get_REGMatrixParam(int kVpType, string detMode, string collName)
        {
            string path = "SystemConfig\\Registration\\" + collName + "_" + detMode + "_" + kVpType;
            double[] values = new double[Names.Length];
            for (int i = 0; i < Names.Length; i++)
            {
                string text = NovelMedicalPlatformConfig.Instance().GetAttributeValue(path, Names[i]);
                if (string.IsNullOrEmpty(text) || !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
                {
                    return null;
                }
            }
            return new Novel_REG_MatrixParam
            {
                X1 = values[0], Y1 = values[1], Z1 = values[2], TX = values[3],
                X2 = values[4], Y2 = values[5], Z2 = values[6], TY = values[7],
                X3 = values[8], Y3 = values[9], Z3 = values[10], TZ = values[11],
                Default1 = values[12], Default2 = values[13], Default3 = values[14], Default4 = values[15]
            };
        }
    }
}
