/*
 * Drives the time-dynamic stop panel's view model through its commands. Checks the phase list that
 * GetParams writes, the edit fields kept for each phase, and where the selection ends up.
 */
using System.Linq;
using System.Windows.Input;
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl.MainParamCtrls.ViewModels;
using Xunit;

// The time-dynamic stop panel's commands (add, insert before/after, update, remove, move up/down)
// edit the root model's phase list.
public class StopConditionTests
{
    // Edits the values on AcqStopCondition to phase n, then runs the command.
    static void Run(AcqStopConditionTDViewModel vm, ICommand command, int n = 9)
    {
        // Each value is derived from n so a phase can be told apart in the output. GetParams
        // scales the decimal times by 1000, so phase 4 gives 4500, 40, 400 and 400000.
        var edited = vm.AcqStopCondition;
        edited.DateUnit = "u" + n;
        edited.PositionNum = n;
        edited.TotalFrame = 10 * n;
        edited.LengthPerFrame = n + 0.5M;
        edited.DelayOfFrame = n / 100M;
        edited.DelayOfStart = n / 10M;
        edited.TotalTimesOfPosition = 100 * n;
        edited.SuspendFromStart = n % 2 == 1;
        command.Execute(null);
    }

    static string Phases(AcqStopConditionTDViewModel vm)
    {
        var criteria = new NovelDynamicScanStopCriteria();
        vm.AcqStopCondition.GetParams(ref criteria);
        return string.Join(" ", criteria.vecPlanarDynamicPhase.Select(p =>
            p.nPhaseID + ":" + p.nFrameWithinPhase + "/" + p.nEachFrameTime + "/" + p.nDelayBetween2Frames + "/" + p.nDelayBeforePhase + "/" + p.nTotalPhaseTime));
    }

    [Fact]
    public void CommandsBuildThePhaseListThatGetParamsWrites()
    {
        var vm = new AcqStopConditionTDViewModel();
        Run(vm, vm.AddCommand, 1);
        Run(vm, vm.AddCommand, 3);
        vm.SelectedItem = vm.DataSource[1];
        Run(vm, vm.AddForwardCommand, 2); // 1 2 3
        Run(vm, vm.AddBehindCommand, 4);  // 1 2 3 4
        vm.SelectedItem = vm.DataSource[0];
        Run(vm, vm.UpdateCommand, 5);     // 5 2 3 4
        vm.SelectedItem = vm.DataSource[1];
        vm.RemoveCommand.Execute(null);   // 5 3 4
        vm.SelectedItem = vm.DataSource[2];
        vm.UpCommand.Execute(null);       // 5 4 3
        // After moving up, the selection follows the moved phase to index 1.
        Assert.Equal(4, vm.SelectedItem.PositionNum);
        Assert.Equal(1, vm.SelectedIndex);
        vm.SelectedItem = vm.DataSource[0];
        vm.DownCommand.Execute(null);     // 4 5 3
        Assert.Equal(1, vm.SelectedIndex);

        // Each phase keeps the values it had when added or updated, even though AcqStopCondition
        // was edited again afterwards. DateUnit and SuspendFromStart are not in the written
        // record, so they are read from DataSource.
        Assert.Equal("4:40/4500/40/400/400000 5:50/5500/50/500/500000 3:30/3500/30/300/300000", Phases(vm));
        Assert.Equal("u4False u5True u3True", string.Join(" ", vm.DataSource.Select(p => p.DateUnit + p.SuspendFromStart)));
    }

    [Fact]
    public void WithoutSelectionOrAtTheEndsTheListStays()
    {
        var vm = new AcqStopConditionTDViewModel();
        Run(vm, vm.AddCommand, 1);
        Run(vm, vm.AddCommand, 2);
        string before = Phases(vm);

        // With no selection, every command that works on the selected phase changes nothing, even
        // though Run still edits AcqStopCondition. Up on the first phase and Down on the last also
        // do nothing.
        vm.SelectedItem = null;
        foreach (var command in new[] { vm.AddForwardCommand, vm.AddBehindCommand, vm.UpdateCommand, vm.RemoveCommand, vm.UpCommand, vm.DownCommand })
            Run(vm, command);
        vm.SelectedItem = vm.DataSource[0];
        vm.UpCommand.Execute(null);
        vm.SelectedItem = vm.DataSource[1];
        vm.DownCommand.Execute(null);

        Assert.Equal(before, Phases(vm));
    }
}
