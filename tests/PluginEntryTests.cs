using NovelGeneralFactoryNS;
using NovelSPECTScanTOMOAcqActivity.GFCreator;
using Xunit;

public class PluginEntryTests
{
    // NovelGFCreator.CreateActivity itself cannot run under Mono: JIT-compiling it loads the
    // activity type, whose host base class holds the WPF scan widget.
    [Fact]
    public void DllMainHandsOutTheProjectsCreator()
    {
        Assert.IsType<NovelGFCreator>(new DllMain().CreateGFCreator());
    }
}
