/*
 * A BaseViewModel-derived model with no properties of its own; its constructor does nothing.
 */
using NovelSPECTAcqParamControl.MainParamCtrls.ViewModels;
using System.Security.Cryptography;


namespace NovelSPECTScanTOMOAcqActivity.Controls.Other.Models
{
    public class OtherModel : BaseViewModel
    {
        public OtherModel()
        {

        }
       
    }
}
