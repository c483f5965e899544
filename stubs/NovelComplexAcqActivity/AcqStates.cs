// Stand-in for the workstation host: acquisition states the acquisition server reports, SPECT and CT.
namespace NovelComplexAcqActivity
{
    public enum eNovelAcqState
    {
        SPECTAcqStateUninitialized,
        SPECTAcqStateInitialized,
        SPECTAcqStateAdjust,
        SPECTAcqStatePositioning,
        SPECTAcqStatePositioningEnd,
        SPECTAcqStateStart,
        SPECTAcqStatePause,
        SPECTAcqStateContinue,
        SPECTAcqStateStop,
        SPECTAcqStateComplete,
        SPECTAcqStateError,
        SPECTAcqStateComplement,
        SPECTAcqStateCompleteOneDetector,
        SPECTAcqStatePreImageComplete,
        SPECTAcqStateReImageComplete,
        SPECTAcqStateCompleteScanCT,
        SPECTAcqStateNoReImage,
        SPECTAcqStateCorrect
    }

    public enum eNovelCTAcqState
    {
        CTAcqStateIdle,
        CTAcqStateLocked,
        CTAcqStateScanning,
        CTAcqStateScanned,
        CTAcqStateEndScan,
        CTAcqStateCompleted,
        CTAcqStateTerminal
    }
}
