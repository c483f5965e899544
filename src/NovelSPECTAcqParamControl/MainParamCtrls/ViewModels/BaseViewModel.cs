/*
 * Base class for the view models and models here. It raises PropertyChanged for property setters
 * and answers IDataErrorInfo queries by checking NumberRule attributes on the named property. The
 * error text is worked out by reflection each time the view asks about a property.
 */
using System.ComponentModel;
using NovelSPECTAcqDefine;
using System.Runtime.CompilerServices;
using NovelSPECTAcqParamControl.MainParamCtrls.Utils;
using NovelSPECTAcqParamControl.MainParamCtrls.Utils.NovelRules;
namespace NovelSPECTAcqParamControl.MainParamCtrls.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged, IDataErrorInfo
    {

        public BaseViewModel()
        {
        }


        /// <summary>
        /// With no argument, the caller's member name is used, so a setter can call
        /// OnPropertyChanged() bare; the classes shown here pass the name explicitly.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }



        #region INotifyPropertyChanged的成员
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion



        #region 实现  IDataErrorInfo

        public string this[string propertyName]
        {
            get
            {
                // Looks up the property on the runtime type, so attributes on a derived class's
                // properties are found; an unknown name returns null, meaning no error.
                var property = GetType().GetProperty(propertyName);
                if (property != null)
                {
                    var value = property.GetValue(this, null);
                    var results = property.GetCustomAttributes(false);
                    foreach (var result in results)
                    {
                        // Only NumberRule attributes are checked; other NovelAttributeBase
                        // subclasses on the property are skipped.
                        NumberRule r = result as NumberRule;
                        if (r != null)
                        {
                            if (!r.IsValidation(value))
                            {
                                // The first failing rule's message is returned and also kept in
                                // error, which Error then reports.
                                error = r.ErrorInfo;
                                return error;
                            }
                        }
                    }
                }
                // Null means the value passed every rule.
                return null;
            }
        }


        public string Error => error;

        string error;
        #endregion
    }


}
