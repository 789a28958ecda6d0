/*
 * Two task-pane scenarios, numbered 0 and 1 by declaration order.
 */
namespace TorvoTor.PerfectIt.Tests.Scenarios
{
    public enum Scenario
    {
        ActivateRelatedTaskPane,
        ShowRelatedTaskPane
    }
}
