/*
 * Validation attribute that accepts a value only if its text parses as an integer within an
 * inclusive minimum and maximum.
 */
using System;
using System.Linq;
using System.Text;

namespace NovelSPECTAcqParamControl.MainParamCtrls.Utils.NovelRules
{
    /// <summary>
    /// 用于检查数字范围是否正确
    /// </summary>
    public class NumberRule : NovelAttributeBase
    {

        private double MinValue { get; set; }
        private double MaxValue { get; set; }
        public NumberRule(double minValue, double maxValue, string errorInfo = "")
        {
            MinValue = minValue;
            MaxValue = maxValue;
            // When no message is given, one is built from the bounds; for example, NumberRule(1,
            // 10) gives 值必须在1~10范围.
            if (string.IsNullOrEmpty(errorInfo))
            {
                StringBuilder builder = new StringBuilder(1024);
                builder.Append("值必须在");
                builder.Append(MinValue);
                builder.Append("~");
                builder.Append(MaxValue);
                builder.Append("范围");
                ErrorInfo = builder.ToString();
            }
            else
            {
                ErrorInfo = errorInfo;
            }  
        }
        public override bool IsValidation(object obj)
        {

            if (obj == null)
                return false;
            //如果字符串无法解析，表示错误
            if (!Int32.TryParse(obj.ToString(), out int number))
                return false;
            // Both bounds are inclusive: with 1 and 10, "10" passes and "11" fails. Parsing uses
            // Int32, so text such as "2.5" returns false before the range check is reached.
            if (number > MaxValue || number < MinValue)
                return false;
            return true;
        }

    }


}
