/*
 * Swaps the rows and columns of a two-dimensional array, so the element at [r, c] moves to [c, r]
 * and a 2x3 array becomes 3x2. An empty array returns a new 0x0 array.
 */
namespace PolyWorksObmeVo.Logic.UI.TaskPane
{
    public class Table
    {
        public static T[,] Transpose<T>(T[,] matrix)
        {
            if (matrix.Length == 0)
                return new T[0, 0];
            var i = matrix.GetUpperBound(0);
            var j = matrix.GetUpperBound(1);
            var rowUpper = i; //upper bounds are inclusive
            var columnUpper = j; //upper bounds are inclusive
            var transposedMatrix = new T[j + 1, rowUpper + 1];

            for (int column = 0; column <= columnUpper; column++)
            {
                for (int row = 0; row <= rowUpper; row++)
                    transposedMatrix[column, row] = matrix[row, column];
            }
            return transposedMatrix;
        }
    }
}
