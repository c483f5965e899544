/*
 * Base attribute for property validation rules: ErrorInfo holds the message, and IsValidation
 * accepts every value unless a subclass overrides it.
 */
using System;

namespace NovelSPECTAcqParamControl.MainParamCtrls.Utils.NovelRules
{
    /// <summary>
    /// 定制特性基类，定义错误信息，定义验证方法
    /// </summary>
    public abstract class NovelAttributeBase : Attribute
    {
        public string ErrorInfo { get; set; }
        public virtual bool IsValidation(Object obj)
        {
            return true;
        }

    }


}
