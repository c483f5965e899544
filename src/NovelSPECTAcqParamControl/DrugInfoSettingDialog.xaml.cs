/*
 * Shows one drug item for adding or editing, either as a radiopharmaceutical or as an intervention
 * drug. Each public constructor first chains to the private one, which loads the XAML and sets the
 * title. It then hides the other drug's grid and binds the shown grid to the item. After the
 * window closes, the caller reads IsClickOKBtn to tell OK from Cancel.
 */
using System.Windows;

namespace NovelSPECTAcqParamControl
{
    /// <summary>
    /// Adds or edits one drug item; the fields are bound to the item, so an edit is made in place.
    /// </summary>
    public partial class DrugInfoSettingDialog : Window
    {
        public bool IsClickOKBtn = false;
        public RadiopharMaceuticalItem m_radiopharMaceuticalItem;
        public InterventionDrugItem m_interventionDrugItem;

        public DrugInfoSettingDialog(bool isAdd, string drugType, RadiopharMaceuticalItem item)
            : this(isAdd, drugType)
        {
            m_radiopharMaceuticalItem = item;
            interventionDrug_grid.Visibility = Visibility.Collapsed;
            radiopharMaceutical_grid.DataContext = item;
        }

        public DrugInfoSettingDialog(bool isAdd, string drugType, InterventionDrugItem item)
            : this(isAdd, drugType)
        {
            m_interventionDrugItem = item;
            radiopharMaceutical_grid.Visibility = Visibility.Collapsed;
            interventionDrug_grid.DataContext = item;
        }

        private DrugInfoSettingDialog(bool isAdd, string drugType)
        {
            InitializeComponent();
            // Any drugType other than exactly "InterventionDrug" gets the radiopharmaceutical
            // title.
            Title = (isAdd ? "添加" : "编辑") + (drugType == "InterventionDrug" ? "介入药物" : "放射性药物");
        }

        private void OK_btn_Click(object sender, RoutedEventArgs e)
        {
            IsClickOKBtn = true;
            Close();
        }

        private void Cancel_btn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
