/*
 * Holds one intervention drug entry as plain strings: what was given and how much, when it started
 * and stopped, notes and category, who gave it, and the before, at and after injection times and
 * activities. Each setter first stores the value and then raises PropertyChanged with that
 * property's own name, so bound views refresh. Nothing is parsed, checked or compared, so
 * assigning the same value again still raises the event.
 */
using System.ComponentModel;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows.Threading;

namespace NovelSPECTAcqParamControl
{
    /// <summary>
    /// Every backing field starts as null, so a new item shows empty values until its setters are
    /// called.
    /// </summary>
    public class InterventionDrugItem : INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null check makes raising a no-op when nothing has subscribed. The name passed must
        /// match a property name exactly, or bindings on that property will not refresh. Being
        /// protected internal virtual, it can be overridden by derived classes or called from this
        /// assembly.
        /// </summary>
        protected virtual internal void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// 药物名称
        /// </summary>
        private string _interventionDrugName = null;
        public string InterventionDrugName
        {
            get { return _interventionDrugName; }
            // The event is raised after the field is written, so a handler that reads
            // InterventionDrugName already sees the new value.
            set { _interventionDrugName = value; OnPropertyChanged("InterventionDrugName"); }
        }

        /// <summary>
        /// 剂量
        /// </summary>
        private string _Dose = null;
        public string Dose
        {
            get { return _Dose; }
            // Dose is free text, and no unit or number format is enforced here.
            set { _Dose = value; OnPropertyChanged("Dose"); }
        }

        /// <summary>
        /// 药物开始时间
        /// </summary>
        private string _StarTime = null;
        /// <summary>
        /// Start and stop times are stored as text. Nothing here requires a format, or that
        /// StarTime comes before StopTime.
        /// </summary>
        public string StarTime
        {
            get { return _StarTime; }
            set { _StarTime = value; OnPropertyChanged("StarTime"); }
        }

        /// <summary>
        /// 药物结束时间
        /// </summary>
        private string _StopTime = null;
        public string StopTime
        {
            get { return _StopTime; }
            set { _StopTime = value; OnPropertyChanged("StopTime"); }
        }

        /// <summary>
        /// 扫描备注
        /// </summary>
        private string _ScanNotes = null;
        public string ScanNotes
        {
            get { return _ScanNotes; }
            set { _ScanNotes = value; OnPropertyChanged("ScanNotes"); }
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
        /// The three injection times share one pattern: a string value, then a change notice named
        /// after the property.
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
        /// Activities are strings. The MBq unit appears only in the name, and no numeric conversion
        /// or range check happens here.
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
