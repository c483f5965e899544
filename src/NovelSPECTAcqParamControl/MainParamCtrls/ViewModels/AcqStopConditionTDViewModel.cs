using System;
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl.MainParamCtrls.Utils;
using NovelSPECTAcqParamControl.MainParamCtrls.Models;
using NovelSPECTAcqParamControl.MainParamCtrls.Utils.NovelRules;
using System.Collections.ObjectModel;
using NovelGeneralActivity.ViewModels;
using System.Windows.Input;
namespace NovelSPECTAcqParamControl.MainParamCtrls.ViewModels
{
    public class AcqStopConditionTDViewModel : BaseViewModel
    {
        /// <summary>
        /// Backing list for DataSource; it stays null until DataSource is assigned.
        /// </summary>
        private ObservableCollection<AcqStopConditionTDModel> Conditions;

        AcqStopConditionTDModel selectedItem = null;

        private string frameDateUnit;
        private int selectedIndex;
        /// <summary>
        /// This goes through the SelectedIndex setter, so a change event for index 0 fires during
        /// construction, before anyone can have subscribed.
        /// </summary>
        public AcqStopConditionTDViewModel()
        {
            SelectedIndex = 0;
        }

        public ObservableCollection<AcqStopConditionTDModel> DataSource
        {
            get { return Conditions; }
            set
            {
                Conditions = value;
                this.OnPropertyChanged("DataSource");
            }
        }


        /// <summary>
        /// Starts as an empty model; replacing it raises no change event.
        /// </summary>
        public AcqStopConditionTDModel AcqStopCondition
        {
            get;
            set;
        } = new AcqStopConditionTDModel();


        public AcqStopConditionTDModel SelectedItem
        {
            get => selectedItem;
            set
            {
                selectedItem = value;
                OnPropertyChanged("SelectedItem");
            }
        }

        /// <summary>
        /// None of these commands is created in this class; each stays null until it is assigned
        /// from outside.
        /// </summary>
        public ICommand AddCommand { get; set; }
        public ICommand AddForwardCommand { get; set; }
        public ICommand AddBehindCommand { get; set; }
        public ICommand UpdateCommand { get; set; }
        public ICommand RemoveCommand { get; set; }
        public ICommand UpCommand { get; set; }
        public ICommand DownCommand { get; set; }

        public Int32 SelectedIndex
        {
            get => this.selectedIndex; set
            {
                this.selectedIndex = value;
                OnPropertyChanged("SelectedIndex");
            }
        }

        public string FrameDateUnit
        {
            get => this.frameDateUnit;
            set
            {
                this.frameDateUnit = value;
                OnPropertyChanged("FrameDateUnit");
            }
        }
    }


}
