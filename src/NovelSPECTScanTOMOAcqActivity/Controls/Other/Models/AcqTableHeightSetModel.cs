/*
 * Keeps a default and a user-defined table height, plus two flags that choose between them, and
 * copies them to and from a NovelScanLocationParam. GetParams works out the effective height from
 * IsDefaultTableHeight, and SetParams keeps the two flags opposite to each other.
 */
using NovelSPECTAcqParamControl.MainParamCtrls.ViewModels;
using NovelSPECTAcqDefine;

namespace NovelSPECTScanTOMOAcqActivity.Controls.Other.Models
{
    public class AcqTableHeightSetModel : BaseViewModel
    {
        #region 成员属性
        private bool isDefaultTableHeight;
        /// <summary>
        /// Starts at 96 and is replaced by SetParams only when the incoming default is positive.
        /// </summary>
        private float defaultTableHeight=96f;
        public float DefaultTableHeight
        {
            get { return defaultTableHeight; }
            set { defaultTableHeight = value; OnPropertyChanged("DefaultTableHeight"); }
        }
        private float userDefinedTableHeight;
        public float UserDefinedTableHeight
        {
            get { return userDefinedTableHeight; }
            set { userDefinedTableHeight = value; OnPropertyChanged("UserDefinedTableHeight"); }
        }

        public bool IsDefaultTableHeight
        {
            get { return isDefaultTableHeight; }
            set { isDefaultTableHeight = value; OnPropertyChanged("IsDefaultTableHeight"); }
        }
        private bool isUserDefinedTableHeight;
        public bool IsUserDefinedTableHeight
        {
            get { return isUserDefinedTableHeight; }
            set { isUserDefinedTableHeight = value; OnPropertyChanged("IsUserDefinedTableHeight"); }
        }

        
        /// <summary>
        /// Writes both heights as well as the chosen one: default 96, user 80 and
        /// IsDefaultTableHeight false give nTableHeight 80. IsUserDefinedTableHeight is not read
        /// here. Always returns true.
        /// </summary>
        public bool GetParams(ref NovelScanLocationParam novelScanLocation)
        {
            novelScanLocation.bDefaultAcqTableHeight = IsDefaultTableHeight;
            novelScanLocation.nDefaultTableHeight = DefaultTableHeight;
            novelScanLocation.nDefinitionTableHeight = UserDefinedTableHeight;
            novelScanLocation.nTableHeight = IsDefaultTableHeight ? DefaultTableHeight : UserDefinedTableHeight;
            return true;
        }
        public bool SetParams(NovelScanLocationParam novelScanLocation)
        {
            IsDefaultTableHeight = novelScanLocation.bDefaultAcqTableHeight;
            IsUserDefinedTableHeight = !novelScanLocation.bDefaultAcqTableHeight;

            // A zero or negative stored default keeps the current value, for example 96.
            if (novelScanLocation.nDefaultTableHeight > 0)
            {
                this.DefaultTableHeight = novelScanLocation.nDefaultTableHeight;
            }
            UserDefinedTableHeight = novelScanLocation.nDefinitionTableHeight;
            return true;
        }
        #endregion
    }
}
