/*
 * Turns a bound value into an on or off label for display, in one direction only.
 */
using System;
using System.Windows.Data;
using NovelSPECTAcqParamControl.MainParamCtrls.Models;

namespace NovelSPECTAcqParamControl.MainParamCtrls.Utils
{
    public class NovelConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            // Any non-null value is compared by its string form, so a bool, a string or any other
            // object works. "True" or "true" gives 开, while false, "1" or "yes" gives 关.
            return Convert(value.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This throws, so the converter can only serve bindings that never write back to their
            // source.
            throw new NotImplementedException();
        }

        private static string Convert(string sValue)
        {
            string sReturn = null;
                if (sValue.ToUpper()== "TRUE")
                {
                    sReturn = "开";
                }
                else
                {
                    sReturn = "关";
                }
            return sReturn;
        }

    }

}
