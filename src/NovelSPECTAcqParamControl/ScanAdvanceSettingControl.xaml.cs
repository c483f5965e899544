/*
 * Builds the "advanced settings" panel of a SPECT acquisition parameter screen: start/end option
 * checkboxes, drug lists, a description box, and operator and body-part combo boxes. The
 * constructor regroups five XAML panels under titled wrappers, then InitUI fills the lists and
 * combo boxes from NovelSPECTAcqConfig. Values travel two ways: SetParams and GetParams copy
 * between the controls and a caller's NovelGeneralScanParam, while the click and selection
 * handlers write straight into the held m_NovelGeneralScanParam. A body-part change is also
 * reported through ParamControlEventHandle. SetBodyPart and SetOperName queue their work on the
 * control's Dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using NovelLogManagement;
using NovelSPECTAcqDefine;
using NovelSPECTAcqDicomHelper;
using NovelUILib;
using NovelSPECTScanGeneralControl;

namespace NovelSPECTAcqParamControl
{
    /// <summary>
    /// ScanAdvanceSettingControl.xaml 的交互逻辑
    /// </summary>
    public partial class ScanAdvanceSettingControl : UserControl, INovelSPECTScanParamControl
    {
        #region 数据成员
        /// <summary>
        /// Only used to label error log entries in SetParams and GetParams.
        /// </summary>
        private NovelScanType _ScanType = NovelScanType.NovelSPECTScanMPS; //扫描类型

        /// <summary>
        /// Both drug collections are bound as list ItemsSource in InitUI, so adding or removing
        /// items here updates the lists on screen.
        /// </summary>
        private RadiopharMaceuticalCollection m_radiopharMaceuticalCollection = new RadiopharMaceuticalCollection(); // 药剂信息集合
        private InterventionDrugCollection m_interventionDrugCollection = new InterventionDrugCollection();   // 介入药物集合

        /// <summary>
        /// Shared target of every event handler below; replacing it through m_NovelGeneralScanParam
        /// redirects later UI edits to the new object.
        /// </summary>
        private NovelGeneralScanParam _novelGeneralScanParam = new NovelGeneralScanParam();  // 扫描参数
        private string _operatorName = null;
        private string _description = null;

        /// <summary>
        /// Parameterless delegate that wraps the anonymous methods queued on the Dispatcher in
        /// SetBodyPart and SetOperName.
        /// </summary>
        private delegate void ShowDelegate();   // 函数委托

        /// <summary>
        /// Tags passed to DrugInfoSettingDialog and compared in AddDrug_btn_Click to pick the
        /// target collection; the two values must stay distinct.
        /// </summary>
        private string DRUG_Type_RadiopharMaceutical = "RadiopharMaceutical";
        private string DRUG_Type_InterventionDrug = "InterventionDrug";
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ScanAdvanceSettingControl(NovelScanType ScanType)
        {
            this.InitializeComponent();
            this._ScanType = ScanType;

            // A WPF element can have only one parent, so each panel is taken out of ScanSetting
            // before it is handed to a NovelSetScanPanel and added back.
            ScanSetting.Children.Remove(startOperatorSet_wp);
            ScanSetting.Children.Remove(endOperatorSet_wp);
            ScanSetting.Children.Remove(drugInfo_wp);
            ScanSetting.Children.Remove(ElseInfo_wp);
            ScanSetting.Children.Remove(scanPart_wp);

            // The panel's name is dropped from the name scope before it is wrapped; each
            // remove/unregister/add step repeats this for the next panel.
            ScanSetting.UnregisterName("startOperatorSet_wp");
            // Panels are re-added in this order, so the on-screen order is start, end, drugs,
            // other information, other settings.
            ScanSetting.Children.Add(new NovelSetScanPanel("扫描开始时的操作设置", startOperatorSet_wp));

            ScanSetting.UnregisterName("endOperatorSet_wp");
            ScanSetting.Children.Add(new NovelSetScanPanel("扫描结束时的操作设置", endOperatorSet_wp));

            ScanSetting.UnregisterName("drugInfo_wp");
            ScanSetting.Children.Add(new NovelSetScanPanel("给药信息", drugInfo_wp));

            ScanSetting.UnregisterName("ElseInfo_wp");
            ScanSetting.Children.Add(new NovelSetScanPanel("其他信息", ElseInfo_wp));

            ScanSetting.UnregisterName("scanPart_wp");
            ScanSetting.Children.Add(new NovelSetScanPanel("其它设置", scanPart_wp));

            // Runs after the panels are rebuilt, so the list and combo box controls are filled in
            // their final place.
            InitUI();
        }
        #endregion

        #region 接口方法

        /// <summary>
        /// Changes made by other parameter controls are ignored here.
        /// </summary>
        public void RespondParamChanged(INovelSPECTScanParamControl sourceParamControl, string paramName, object paramData)
        {
            return;
        }

        /// <summary>
        /// No value is exposed by name; callers must use GetParams or GetNovelGeneralScanParam.
        /// </summary>
        public object GetParamValue(string paramName)
        {
            return null;
        }

        /// <summary>
        /// Set by the owner; may stay null, which ScanPartSelectionChanged allows for with a
        /// null-conditional call.
        /// </summary>
        public INovelSPECTScanParamControlEventHandle ParamControlEventHandle
        {
            get;
            set;
        }

        /// <summary>
        /// 扫描参数
        /// </summary>
        public NovelGeneralScanParam m_NovelGeneralScanParam
        {
            set
            {
                // The reference is stored as given, so the handlers then modify the caller's
                // object directly.
                _novelGeneralScanParam = value;
            }

            get
            {
                return _novelGeneralScanParam;
            }

        }

        /// <summary>
        /// Returns the same shared object the handlers edit, not a copy.
        /// </summary>
        public NovelGeneralScanParam GetNovelGeneralScanParam()
        {
            return m_NovelGeneralScanParam;
        }

        /// <summary>
        /// 操作员姓名
        /// </summary>
        public string m_operatorName
        {
            set
            {
                _operatorName = value;
            }

            get
            {
                return _operatorName;
            }
        }

        /// <summary>
        /// 描述
        /// </summary>
        public string m_Description
        {
            set
            {
                _description = value;
            }

            get
            {
                return _description;
            }
        }
        #endregion

        /// <summary>
        /// Fixed display name and identifier that the hosting screen can use to tell this control
        /// apart from the other parameter controls.
        /// </summary>
        public string ParamControlName => "高级设置";
        public string ParamControlID => "AcquireAdvanceParam";


        #region 初始控件


        /// <summary>
        /// 用户控件加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        private void InitUI()
        {
            //放射性药物
            radiopharMaceutical_listview.ItemsSource = m_radiopharMaceuticalCollection;
            //介入药物
            interventionDrug_listview.ItemsSource = m_interventionDrugCollection;

            // Each list starts with one default entry, so neither drug list is empty on first
            // display.
            RadiopharMaceuticalItem radiopharMaceutical = new RadiopharMaceuticalItem();
            radiopharMaceutical.RadiopharMaceuticalName = "Tc-99m";
            m_radiopharMaceuticalCollection.Add(radiopharMaceutical);

            InterventionDrugItem interventionDrug = new InterventionDrugItem();
            interventionDrug.InterventionDrugName = "InterventionDrug";
            m_interventionDrugCollection.Add(interventionDrug);

            // Entries that are null are skipped, but SelectedIndex 0 is still set whenever the
            // array has at least one element.
            NovelSPECTAcqConfigItem[] scanOrganArray = NovelSPECTAcqConfig.Instance.GetAllOrgans();
            if (null != scanOrganArray && 0 != scanOrganArray.Length)
            {
                for (int i = 0; i < scanOrganArray.Length; i++)
                {
                    if (null != scanOrganArray[i])
                    {
                        // Items are stored as plain strings; SetParams, SetBodyPart and the
                        // handlers rely on this when they iterate Items as string.
                        scanPart_cmbx.Items.Add(scanOrganArray[i].Name.ToString());
                    }
                }
                // Setting the selection raises SelectionChanged as a user change would, so the
                // first organ is written to the shared parameter and reported at start-up.
                scanPart_cmbx.SelectedIndex = 0;
            }

            // Same fill pattern as the organ list, feeding the operator combo box.
            NovelSPECTAcqConfigItem[] operaterArray = NovelSPECTAcqConfig.Instance.GetAllOperaters();

            if (null != operaterArray && 0 != operaterArray.Length)
            {
                for (int i = 0; i < operaterArray.Length; i++)
                {
                    if (null != operaterArray[i])
                    {
                        operatorName_cobx.Items.Add(operaterArray[i].Name.ToString());
                    }
                }
                operatorName_cobx.SelectedIndex = 0;
            }
        }

        #endregion

        #region 参数处理
        /// <summary>
        /// 设置参数
        /// </summary>
        public void SetParams(NovelGeneralScanParam novelGeneralScanParam)
        {
            try
            {
                // A null argument leaves every control untouched and logs nothing.
                if (null != novelGeneralScanParam)
                {
                    isAutoStart_cbx.IsChecked = novelGeneralScanParam.bAutoProceed;
                    detectorReset_cbx.IsChecked = novelGeneralScanParam.bAutoOpenDetectors;
                    // Checkbox-to-field pairing must match GetParams and the click handlers:
                    // bedReset_cbx maps to bAutoUpload, detectorReset_cbx to bAutoOpenDetectors.
                    bedReset_cbx.IsChecked = novelGeneralScanParam.bAutoUpload;
                    listMode_cbx.IsChecked = novelGeneralScanParam.bListModeAcqSyn;
                    Description_tbx.Text = novelGeneralScanParam.strOtherInformation;

                    // Selects the stored operator, appending it when it is not in the list.
                    // Example: items ["X","Y"] and strOperatorName "Z" gives no match, so "Z" is
                    // added at index 2 and SelectedIndex becomes 2.
                    if (null != novelGeneralScanParam.strOperatorName)
                    {
                        // An empty list skips the search and adds the name as the only item.
                        if (0 == operatorName_cobx.Items.Count)
                        {
                            operatorName_cobx.Items.Add(novelGeneralScanParam.strOperatorName);
                            operatorName_cobx.SelectedIndex = operatorName_cobx.Items.Count - 1;
                        }
                        else
                        {
                            bool isExist = false;
                            // Exact, case-sensitive string comparison; the first match wins and
                            // the loop stops.
                            foreach (string strOper in operatorName_cobx.Items)
                            {
                                if (strOper == novelGeneralScanParam.strOperatorName)
                                {
                                    operatorName_cobx.SelectedItem = strOper;
                                    isExist = true;
                                    break;
                                }
                            }

                            // Selecting the new item raises SelectionChanged, which also copies
                            // the name into m_NovelGeneralScanParam.
                            if (!isExist)
                            {
                                operatorName_cobx.Items.Add(novelGeneralScanParam.strOperatorName);
                                operatorName_cobx.SelectedIndex = operatorName_cobx.Items.Count - 1;
                            }
                        }
                    }

                    // Same find-or-append rule for the body part; a new selection here also fires
                    // ScanPart_cmbx_SelectionChanged and so OnParamChanged.
                    if (null != novelGeneralScanParam.strBodyPart)
                    {
                        if (0 == scanPart_cmbx.Items.Count)
                        {
                            scanPart_cmbx.Items.Add(novelGeneralScanParam.strBodyPart);
                            scanPart_cmbx.SelectedIndex = scanPart_cmbx.Items.Count - 1;
                        }
                        else
                        {
                            bool isExist = false;
                            foreach (string strOrgan in scanPart_cmbx.Items)
                            {
                                if (strOrgan == novelGeneralScanParam.strBodyPart)
                                {
                                    scanPart_cmbx.SelectedItem = strOrgan;
                                    isExist = true;
                                    break;
                                }
                            }

                            if (!isExist)
                            {
                                scanPart_cmbx.Items.Add(novelGeneralScanParam.strBodyPart);
                                scanPart_cmbx.SelectedIndex = scanPart_cmbx.Items.Count - 1;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; controls set before the failure keep their new values.
                NovelLog.WriteLog(Log4NetLevel.Error, "NovelMedicalStation", "NovelSPECTAcqParamControl",
                  "Advance param control set param failed, type: {0}, error: {1}", _ScanType.ToString(), ex.Message);
            }
        }

        /// <summary>
        /// 获取参数
        /// </summary>
        public bool GetParams(ref NovelGeneralScanParam novelGeneralScanParam)
        {
            // Never set to false, so the result is true even when an exception was caught and
            // logged.
            bool bRet = true;
            try
            {
                if (null != novelGeneralScanParam)
                {
                    // IsChecked is a nullable bool; comparing with true maps both false and null
                    // to false.
                    if (true == isAutoStart_cbx.IsChecked)
                    {
                        novelGeneralScanParam.bAutoProceed = true;
                    }
                    else
                    {
                        novelGeneralScanParam.bAutoProceed = false;
                    }

                    if (true == detectorReset_cbx.IsChecked)
                    {
                        novelGeneralScanParam.bAutoOpenDetectors = true;
                    }
                    else
                    {
                        novelGeneralScanParam.bAutoOpenDetectors = false;
                    }

                    if (true == bedReset_cbx.IsChecked)
                    {
                        novelGeneralScanParam.bAutoUpload = true;
                    }
                    else
                    {
                        novelGeneralScanParam.bAutoUpload = false;
                    }

                    if (true == listMode_cbx.IsChecked)
                    {
                        novelGeneralScanParam.bListModeAcqSyn = true;
                    }
                    else
                    {
                        novelGeneralScanParam.bListModeAcqSyn = false;
                    }

                    // With no selection the existing strBodyPart on the argument is kept rather
                    // than cleared.
                    if (null != scanPart_cmbx.SelectedItem)
                    {
                        novelGeneralScanParam.strBodyPart = scanPart_cmbx.SelectedItem.ToString();
                    }

                    if (null != operatorName_cobx.SelectedItem)
                    {
                        novelGeneralScanParam.strOperatorName = operatorName_cobx.SelectedItem.ToString();
                    }

                    // Copied even when empty, unlike Description_tbx_LostFocus, which ignores an
                    // empty box.
                    novelGeneralScanParam.strOtherInformation = Description_tbx.Text;
                }
            }
            catch (Exception ex)
            {
                NovelLog.WriteLog(Log4NetLevel.Error, "NovelMedicalStation", "NovelSPECTAcqParamControl",
                    "Advance param control get param failed, type: {0}, error: {1}", _ScanType.ToString(), ex.Message);
            }
            // Callers learn about a failure only through the log, not from this value.
            return bRet;
        }
        #endregion

        #region 事件响应

        /// <summary>
        /// Handlers from here on update the shared m_NovelGeneralScanParam at once; GetParams later
        /// reads the same checkboxes into a caller's object.
        /// </summary>
        private void IsAutoStart_cbx_Click(object sender, RoutedEventArgs e)
        {
            if (true == isAutoStart_cbx.IsChecked)
            {
                m_NovelGeneralScanParam.bAutoProceed = true;
            }
            else
            {
                m_NovelGeneralScanParam.bAutoProceed = false;
            }
        }

        /// <summary>
        /// Checking enables only the detector flag; unchecking also clears the bed-reset option.
        /// </summary>
        private void DetectorReset_cbx_Click(object sender, RoutedEventArgs e)
        {
            if (true == detectorReset_cbx.IsChecked)
            {
                m_NovelGeneralScanParam.bAutoOpenDetectors = true;
            }
            else
            {
                // The bed-reset checkbox and bAutoUpload are forced off with the detector option,
                // so turning the detector option off always leaves bAutoUpload false.
                bedReset_cbx.IsChecked = false;
                m_NovelGeneralScanParam.bAutoUpload = false;
                m_NovelGeneralScanParam.bAutoOpenDetectors = false;
            }
        }

        /// <summary>
        /// Not tied to detectorReset_cbx, so this box can be checked again after the detector
        /// option is cleared.
        /// </summary>
        private void BedReset_cbx_Click(object sender, RoutedEventArgs e)
        {
            if (true == bedReset_cbx.IsChecked)
            {
                m_NovelGeneralScanParam.bAutoUpload = true;
            }
            else
            {
                m_NovelGeneralScanParam.bAutoUpload = false;
            }
        }

        /// <summary>
        /// Mirrors the list-mode checkbox into bListModeAcqSyn.
        /// </summary>
        private void ListMode_cbx_Click(object sender, RoutedEventArgs e)
        {
            if (true == listMode_cbx.IsChecked)
            {
                m_NovelGeneralScanParam.bListModeAcqSyn = true;
            }
            else
            {
                m_NovelGeneralScanParam.bListModeAcqSyn = false;
            }
        }

        /// <summary>
        /// 添加操作员名称
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddOperatorName_btn_Click(object sender, RoutedEventArgs e)
        {
            // Adds the typed text as a new operator choice; empty text is ignored.
            if (false == string.IsNullOrEmpty(operatorName_cobx.Text))
            {
                // Items.Contains uses equality on the string, so a name differing only in case is
                // added as a separate entry. The new item is not selected.
                if (!operatorName_cobx.Items.Contains(operatorName_cobx.Text))
                {
                    operatorName_cobx.Items.Add(operatorName_cobx.Text);
                }
            }
        }
        #region 在药物信息中添加/修改/删除药品

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddDrug_btn_Click(object sender, RoutedEventArgs e)
        {
            // Created in the branch below with a fresh item and the flag true, which is the mode
            // this method uses for adding.
            DrugInfoSettingDialog drugInfoSetting_dlg = null;
            //点击添加，弹出窗口

            //drugType类型
            string drugType = null;
            // The selected tab decides the drug type, and drugType is kept so the result is added to
            // the matching collection after the modal dialog closes.
            if (radiopharMaceuticalTabItem.IsSelected == true)
            {
                drugType = DRUG_Type_RadiopharMaceutical;
                RadiopharMaceuticalItem radiopharMaceuticalItem = new RadiopharMaceuticalItem();
                drugInfoSetting_dlg = new DrugInfoSettingDialog(true, drugType, radiopharMaceuticalItem);
            }
            else
            {
                drugType = DRUG_Type_InterventionDrug;
                InterventionDrugItem interventionDrugItem = new InterventionDrugItem();
                drugInfoSetting_dlg = new DrugInfoSettingDialog(true, drugType, interventionDrugItem);
            }

            // ShowDialog blocks until the dialog closes, so IsClickOKBtn is read only after the
            // user has finished.
            drugInfoSetting_dlg.ShowDialog();
            // Cancelling discards the new item; nothing is added to either list.
            if (drugInfoSetting_dlg.IsClickOKBtn)
            {
                // Uses the stored drugType rather than the tab state, so the item goes to the
                // collection that matched the dialog that was opened.
                if (DRUG_Type_RadiopharMaceutical == drugType)
                {
                    m_radiopharMaceuticalCollection.Add(drugInfoSetting_dlg.m_radiopharMaceuticalItem);
                }
                else
                {
                    m_interventionDrugCollection.Add(drugInfoSetting_dlg.m_interventionDrugItem);
                }
            }
        }

        /// <summary>
        /// 修改“介入药物”药品名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditInterventionDrugItem_btn_Click(object sender, RoutedEventArgs e)
        {
            EditDrugListItem(sender);
        }

        /// <summary>
        /// 修改“放射性药物”药品名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditRMDrugItem_btn_Click(object sender, RoutedEventArgs e)
        {
            EditDrugListItem(sender);
        }

        /// <summary>
        /// 药物信息点击弹出框
        /// </summary>
        /// <param name="sender"></param>
        private void EditDrugListItem(object sender)
        {
            // The button's DataContext is the row item it sits in, so the list row supplies which
            // drug to edit.
            Button btn = sender as Button;
            DrugInfoSettingDialog drugInfoSetting_dlg = null;

            // The selected tab decides which item type the DataContext is read as; the dialog gets
            // the existing item with the flag false, the mode used for editing.
            if (radiopharMaceuticalTabItem.IsSelected == true)
            {
                RadiopharMaceuticalItem dataItem_RM = btn.DataContext as RadiopharMaceuticalItem;
                if (null != dataItem_RM)
                {
                    drugInfoSetting_dlg = new DrugInfoSettingDialog(false, DRUG_Type_RadiopharMaceutical, dataItem_RM);
                }
            }
            else
            {
                InterventionDrugItem dataItem_ID = btn.DataContext as InterventionDrugItem;
                if (null != dataItem_ID)
                {
                    drugInfoSetting_dlg = new DrugInfoSettingDialog(false, DRUG_Type_InterventionDrug, dataItem_ID);
                }
            }
            drugInfoSetting_dlg.ShowDialog();
        }

        /// <summary>
        /// 删除放射性药物窗口的某项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteRMDrugItem_btn_Click(object sender, RoutedEventArgs e)
        {
            deleteDrugListItem(sender);
        }

        /// <summary>
        /// 删除介入药物窗口的某项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteInterventionDrugItem_btn_Click(object sender, RoutedEventArgs e)
        {
            deleteDrugListItem(sender);
        }

        /// <summary>
        /// 药物信息列表点击删除
        /// </summary>
        /// <param name="sender"></param>
        private void deleteDrugListItem(object sender)
        {
            // Same row lookup as EditDrugListItem: the row item comes from the button's
            // DataContext.
            Button btn = sender as Button;
            if (radiopharMaceuticalTabItem.IsSelected == true)
            {
                RadiopharMaceuticalItem dataItem = btn.DataContext as RadiopharMaceuticalItem;
                if (null != dataItem)
                {
                    // Removing from the bound collection removes the row from its list; a
                    // DataContext of the other drug type matches neither cast and nothing is
                    // removed.
                    m_radiopharMaceuticalCollection.Remove(dataItem);
                }
            }
            else
            {
                InterventionDrugItem dataItem = btn.DataContext as InterventionDrugItem;
                if (null != dataItem)
                {
                    m_interventionDrugCollection.Remove(dataItem);
                }
            }
        }
        #endregion

        #region 设置扫描部位

        private void ScanPart_cmbx_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged also fires when the selection is cleared, so a null SelectedItem is
            // skipped.
            if (null != scanPart_cmbx.SelectedItem)
            {
                m_NovelGeneralScanParam.strBodyPart = scanPart_cmbx.SelectedItem.ToString();

                // Every non-null selection, including ones made by SetParams, InitUI or
                // SetBodyPart, is passed on to the owner.
                ScanPartSelectionChanged(m_NovelGeneralScanParam.strBodyPart);
            }
        }
        /// <summary>
        /// 应答值改变
        /// </summary>
        /// <param name="strBodyPart">扫描部位</param>
        private void ScanPartSelectionChanged(string strBodyPart)
        {
            // The "ScanPart" key and the body-part string are what other parameter controls
            // receive; nothing is sent when no handler is set.
            ParamControlEventHandle?.OnParamChanged(this, "ScanPart", strBodyPart);
        }
        #endregion

        private void OperatorName_cobx_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps the shared operator name in step with the combo box; a cleared selection
            // leaves the old name.
            if (null != operatorName_cobx.SelectedItem)
            {
                m_NovelGeneralScanParam.strOperatorName = operatorName_cobx.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// 描述
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Description_tbx_LostFocus(object sender, RoutedEventArgs e)
        {
            // Empty text is skipped, so clearing the box does not clear strOtherInformation here.
            if (false == string.IsNullOrEmpty(Description_tbx.Text))
            {
                m_NovelGeneralScanParam.strOtherInformation = Description_tbx.Text;
            }
        }
        #endregion

        public void SetBodyPart(string strBodyPart)
        {
            // BeginInvoke queues the update on the control's UI thread and returns before it runs.
            this.Dispatcher.BeginInvoke(new ShowDelegate(delegate ()
            {
                if (null != scanPart_cmbx)
                {
                    if (0 < scanPart_cmbx.Items.Count)
                    {
                        // Only selects an existing entry; an unknown body part is ignored and the
                        // current selection stays, unlike SetOperName, which adds missing names.
                        foreach(string strOrgan in scanPart_cmbx.Items)
                        {

                            // A match changes SelectedItem, which raises
                            // ScanPart_cmbx_SelectionChanged and so notifies the owner.
                            if(strBodyPart == strOrgan)
                            {
                                scanPart_cmbx.SelectedItem = strBodyPart;
                                break;
                            }
                        }
                    }
                }
            }));
        }

        public void SetOperName(string strOperName)
        {
            // Queued on the UI thread like SetBodyPart; the find-or-append logic matches the
            // operator branch of SetParams.
            this.Dispatcher.BeginInvoke(new ShowDelegate(delegate ()
            {
                if (null != operatorName_cobx)
                {
                    bool isExist = false;
                    if (0 < operatorName_cobx.Items.Count)
                    {
                        foreach(string oper in operatorName_cobx.Items)
                        {
                            if(strOperName == oper)
                            {
                                operatorName_cobx.SelectedItem = strOperName;
                                isExist = true;
                                break;
                            }
                        }
                    }

                    // A name that is not found is appended and selected. Example: items ["X"] and
                    // strOperName "Y" gives items ["X","Y"] with SelectedIndex 1.
                    if (!isExist)
                    {
                        operatorName_cobx.Items.Add(strOperName);
                        operatorName_cobx.SelectedIndex = operatorName_cobx.Items.Count - 1;
                    }

                }

            }));
        }
    }
}
