// What AddinModule asks of a task pane: the name of the document it belongs to.
namespace IxvoTro
{
    public interface ITaskPaneContent
    {
        string DocName();
    }
}
