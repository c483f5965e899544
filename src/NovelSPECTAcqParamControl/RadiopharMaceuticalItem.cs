/*
 * Holds one radiopharmaceutical entry as plain strings: its name and category, who gave it, and
 * the before, at and after injection times and activities. Each setter stores the value and then
 * raises PropertyChanged with the matching property name, so bound views can refresh. No value is
 * checked, parsed or compared first, so repeated assignments still notify.
 */
using System.ComponentModel;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows.Threading;

namespace NovelSPECTAcqParamControl
{
    /// <summary>
    /// Has the same timing and activity fields as InterventionDrugItem, but no dose, start, stop or
    /// notes fields. All fields start as null.
    /// </summary>
    public class RadiopharMaceuticalItem : INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no subscribers this does nothing. The string given must exactly match a property
        /// name for a binding to pick up the change.
        /// </summary>
        protected virtual internal void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }


        /// <summary>
        /// 放射制药名称
        /// </summary>
        private string _radiopharMaceuticalName = null;
        public string RadiopharMaceuticalName
        {
            get { return _radiopharMaceuticalName; }
            // The field is written before the event fires, so handlers read the new name.
            set { _radiopharMaceuticalName = value; OnPropertyChanged("RadiopharMaceuticalName"); }
        }

        /// <summary>
        /// 药物分类
        /// </summary>
        private string _Category = null;
        public string Category
        {
            get { return _Category; }
            set { _Category = value; OnPropertyChanged("Category"); }
        }

        /// <summary>
        /// 药物管理人员
        /// </summary>
        private string _AdministeredBy = null;
        public string AdministeredBy
        {
            get { return _AdministeredBy; }
            set { _AdministeredBy = value; OnPropertyChanged("AdministeredBy"); }
        }

        /// <summary>
        /// 给药前时间
        /// </summary>
        private string _preInjectionDateTime = null;
        /// <summary>
        /// Times are kept as unformatted text, and their order before, at and after injection is
        /// not enforced here.
        /// </summary>
        public string PreInjectionDateTime
        {
            get { return _preInjectionDateTime; }
            set { _preInjectionDateTime = value; OnPropertyChanged("PreInjectionDateTime"); }
        }

        /// <summary>
        /// 给药时间
        /// </summary>
        private string _administrationDateTime = null;
        public string AdministrationDateTime
        {
            get { return _administrationDateTime; }
            set { _administrationDateTime = value; OnPropertyChanged("AdministrationDateTime"); }
        }

        /// <summary>
        /// 给药后时间
        /// </summary>
        private string _postInjectionDateTime = null;
        public string PostInjectionDateTime
        {
            get { return _postInjectionDateTime; }
            set { _postInjectionDateTime = value; OnPropertyChanged("PostInjectionDateTime"); }
        }

        /// <summary>
        /// 给药前活度
        /// </summary>
        private string _preInjectionActivityMBq = null;
        /// <summary>
        /// Activity values stay strings. The MBq suffix is part of the name only, with no
        /// conversion or range check.
        /// </summary>
        public string PreInjectionActivityMBq
        {
            get { return _preInjectionActivityMBq; }
            set { _preInjectionActivityMBq = value; OnPropertyChanged("PreInjectionActivityMBq"); }
        }

        /// <summary>
        /// 给药活度
        /// </summary>
        private string _administrationActivityMBq = null;
        public string AdministrationActivityMBq
        {
            get { return _administrationActivityMBq; }
            set { _administrationActivityMBq = value; OnPropertyChanged("AdministrationActivityMBq"); }
        }

        /// <summary>
        /// 给药后活度
        /// </summary>
        private string _postInjectionActivityMBq = null;
        public string PostInjectionActivityMBq
        {
            get { return _postInjectionActivityMBq; }
            set { _postInjectionActivityMBq = value; OnPropertyChanged("PostInjectionActivityMBq"); }
        }
    }
}
