// NumberType enumeration, which describes the type of number in the controls.
namespace NovelSPECTAcqParamControl.MainParamCtrls.Utils {
    /// <summary>
    /// Explicit values keep stored or bound settings stable if members are reordered.
    /// </summary>
    public enum NumberType {
        None = 0,
        Num = 1,
        Decimal = 2,
    }
}
