// The texts behind one result list of the pane: arrListBoxActualText as a check found them, and
// arrListBoxCurrentText as the list shows them now (rows are result sets, columns list items).
namespace IxvoTro
{
    public class MyListBoxProperties
    {
        public string[,] arrListBoxActualText;
        public string[,] arrListBoxCurrentText;

        /// <summary>The list starts again from what was found; later edits of the current text leave the found text as it was.</summary>
        public void CopyActualToCurrent()
        {
            arrListBoxCurrentText = (string[,])arrListBoxActualText.Clone();
        }
    }
}
