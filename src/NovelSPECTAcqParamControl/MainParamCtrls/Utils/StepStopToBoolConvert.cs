using System;
using System.Windows.Data;
using NovelSPECTAcqParamControl.MainParamCtrls.Models;

namespace NovelSPECTAcqParamControl.MainParamCtrls.Utils
{
    public class StepStopToBoolConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            // value must be a TOMOStepStopMode. parameter must be the mode's number as text, for
            // example "1", and int.Parse throws otherwise. The result is true when they match.
            var mode = (AcqStopConditionTGModel.TOMOStepStopMode)value;
            return (int)mode == int.Parse(parameter.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A button that is being unchecked writes nothing; the checked one writes its own
            // mode, the one named by the parameter.
            if (value is false)
            {
                return Binding.DoNothing;
            }
            return (AcqStopConditionTGModel.TOMOStepStopMode)int.Parse(parameter.ToString());
        }
    }
}
