/*
 * Manages an ordered list of acquisition phases for a view. AcqStopCondition holds the values
 * being edited, DataSource holds the phases, and SelectedItem marks the phase the commands act on.
 * Add and the two insert commands create a phase from the edited values; Update copies the edited
 * values into the selected phase, Remove deletes it, and Up and Down move it one place. The list
 * comes from AcqStopCondition.GetData() when the view model is built.
 */
using System;
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl.MainParamCtrls.Command;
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
        /// Backing list for DataSource; the constructor assigns it the root model's phase list.
        /// </summary>
        private ObservableCollection<AcqStopConditionTDModel> Conditions;

        /// <summary>
        /// Update checks this field for null; the insert and move commands act only when IndexOf
        /// finds it in DataSource.
        /// </summary>
        AcqStopConditionTDModel selectedItem = null;

        private string frameDateUnit;
        private int selectedIndex;
        public AcqStopConditionTDViewModel()
        {
            // AcqStopCondition is already set here, because property initializers run before the
            // constructor body, and GetData is called on that instance.
            SelectedIndex = 0;
            DataSource = AcqStopCondition.GetData();
            // Add always appends at the end, whatever phase is selected.
            AddCommand = new RelayCommandExc(() => DataSource.Add(CopyEditedValues(new AcqStopConditionTDModel())));
            AddForwardCommand = new RelayCommandExc(() => InsertAtSelected(0));
            AddBehindCommand = new RelayCommandExc(() => InsertAtSelected(1));
            UpdateCommand = new RelayCommandExc(() => { if (SelectedItem != null) CopyEditedValues(SelectedItem); });
            // Collection.Remove returns false instead of throwing for null or for a phase not in
            // the list, so the list is then left unchanged.
            RemoveCommand = new RelayCommandExc(() => DataSource.Remove(SelectedItem));
            UpCommand = new RelayCommandExc(() => MoveSelected(-1));
            DownCommand = new RelayCommandExc(() => MoveSelected(1));
        }

        /// <summary>
        /// Copies the values being edited on AcqStopCondition into the given phase.
        /// </summary>
        private AcqStopConditionTDModel CopyEditedValues(AcqStopConditionTDModel phase)
        {
            // The phase is returned so that Add and InsertAtSelected can build it and insert it in
            // one expression.
            phase.DateUnit = AcqStopCondition.DateUnit;
            phase.PositionNum = AcqStopCondition.PositionNum;
            phase.LengthPerFrame = AcqStopCondition.LengthPerFrame;
            phase.TotalFrame = AcqStopCondition.TotalFrame;
            phase.TotalTimesOfPosition = AcqStopCondition.TotalTimesOfPosition;
            phase.DelayOfStart = AcqStopCondition.DelayOfStart;
            phase.DelayOfFrame = AcqStopCondition.DelayOfFrame;
            phase.SuspendFromStart = AcqStopCondition.SuspendFromStart;
            return phase;
        }

        /// <summary>
        /// Offset 0 inserts a new phase before the selected one, 1 after it.
        /// </summary>
        private void InsertAtSelected(int offset)
        {
            // IndexOf returns -1 when nothing is selected or the selection is not in the list, and
            // then nothing is inserted. With [A, B, C] and B selected, offset 0 inserts at index
            // 1, before B; offset 1 inserts at index 2, after B.
            int index = DataSource.IndexOf(SelectedItem);
            if (index >= 0)
            {
                DataSource.Insert(index + offset, CopyEditedValues(new AcqStopConditionTDModel()));
            }
        }

        /// <summary>
        /// Moves the selected phase one place and keeps it selected; the ends do not wrap.
        /// </summary>
        private void MoveSelected(int offset)
        {
            AcqStopConditionTDModel phase = SelectedItem;
            int index = DataSource.IndexOf(phase);
            // The bounds test stops moves past either end. With [A, B, C] and B selected, offset
            // -1 moves B to index 0, giving [B, A, C], and a second -1 then does nothing.
            if (index >= 0 && index + offset >= 0 && index + offset < DataSource.Count)
            {
                DataSource.Move(index, index + offset);
                // SelectedItem and SelectedIndex are set again after the move so that properties
                // bound to the selection report the phase at its new place.
                SelectedItem = phase;
                SelectedIndex = index + offset;
            }
        }

        /// <summary>
        /// Assigning a new collection raises DataSource so the view rebinds to the new list;
        /// changes inside the collection are reported by ObservableCollection itself.
        /// </summary>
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
        /// This is the edit buffer: the commands read it but never replace it, and it is never
        /// added to the list itself.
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
        /// Created in the constructor; they edit the phase list in DataSource.
        /// </summary>
        public ICommand AddCommand { get; set; }
        public ICommand AddForwardCommand { get; set; }
        public ICommand AddBehindCommand { get; set; }
        public ICommand UpdateCommand { get; set; }
        public ICommand RemoveCommand { get; set; }
        public ICommand UpCommand { get; set; }
        public ICommand DownCommand { get; set; }

        /// <summary>
        /// Set to 0 at construction and to the new position after a move; nothing here checks it
        /// against DataSource.Count.
        /// </summary>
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
