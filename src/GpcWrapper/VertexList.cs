using System.Linq;
using SMath.Math.Numeric;

namespace GpcWrapper
{
	/// <summary>
	/// VertexList
	/// </summary>
	public class VertexList
	{
		/// <summary>
		/// The vertices of the contour, in order.
		/// </summary>
		internal Vertex[] Vertices;

		/// <summary>
		/// Takes a matrix of two columns X, Y, one row a vertex.
		/// </summary>
		public VertexList(TMatrix matrix)
		{
			Vertices = Enumerable.Range(0, matrix.Values.GetLength(0))
				.Select(row => new Vertex(matrix.Values[row, 0], matrix.Values[row, 1])).ToArray();
		}
	}
}
