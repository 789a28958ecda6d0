/*
 * Sorts a two-dimensional array in place by one column. The rows are copied into a DataTable whose
 * columns are named by their index, DataTable.Select orders them, and the ordered rows are written
 * back over the array.
 */
using System;
using System.Data;

namespace TorvoTor.PerfectIt.Tests
{
    public class SortArray
    {
        public SortArray()
        { }

        public static void Sort<T>(T[,] array, int sortCol, string order)
        {
            int cols = array.GetLength(1);
            int rows = array.GetLength(0);
            // One row or none is already in order.
            if (rows < 2) return;

            // The column must lie in 0..cols-1: with 3 columns, sortCol 3 or -1 throws. The check
            // runs only when there are two or more rows.
            if (!(sortCol < cols) || sortCol < 0)
                throw new ArgumentOutOfRangeException(ResourceLoader.ResolveString(1376181095), ResourceLoader.ResolveString(1376181097));

            DataTable dtArray = new DataTable();
            for (int col = 0; col < cols; col++)
            {
                // Naming columns by index lets the sort expression refer to sortCol as text.
                DataColumn dcImported = new DataColumn(col.ToString(),
                    typeof(T));
                dtArray.Columns.Add(dcImported);
            }

            for (int row = 0; row < rows; row++)
            {
                DataRow drImported = dtArray.NewRow();
                for (int col = 0; col < cols; col++)
                    drImported[col] = array[row, col];
                dtArray.Rows.Add(drImported);
            }
            // The empty filter selects every row. Only the sort expression, built from the column
            // name, a resolved string and order, sets their sequence.
            DataRow[] drSorted = dtArray.Select(
                string.Empty, sortCol.ToString() + ResourceLoader.ResolveString(1376139296) + order);
            for (int rowSorted = 0;
                rowSorted <= drSorted.GetUpperBound(0); rowSorted++)
                for (int col = 0; col < cols; col++)
                    array[rowSorted, col] = (T)drSorted[rowSorted][col];

            dtArray.Dispose();
        }
    }
}
