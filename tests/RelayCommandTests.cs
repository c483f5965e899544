/*
 * Checks that RelayCommand passes the parameter to its action. Without a predicate, CanExecute is
 * always true; with one, it returns the predicate's answer for the same parameter.
 */
using NovelSPECTAcqParamControl.MainParamCtrls.Command;
using Xunit;

public class RelayCommandTests
{
    [Fact]
    public void ExecuteRunsTheActionWithTheParameter()
    {
        object received = null;
        new RelayCommand(p => received = p).Execute("go");
        Assert.Equal("go", received);
    }

    [Fact]
    public void WithoutAPredicateTheCommandCanAlwaysExecute()
    {
        Assert.True(new RelayCommand(_ => { }).CanExecute(null));
    }

    [Fact]
    public void WithAPredicateCanExecuteAsksItWithTheParameter()
    {
        var command = new RelayCommand(_ => { }, p => (string)p == "yes");
        Assert.True(command.CanExecute("yes"));
        Assert.False(command.CanExecute("no"));
    }
}
