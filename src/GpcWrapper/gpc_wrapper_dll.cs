namespace GpcWrapper
{
	#region Common Structs
	/// <summary>
	/// Vertex
	/// </summary>
	public struct Vertex
	{
		/// <summary>
		/// The "x" coordinate of the vertex.
		/// </summary>
		public double X;

		/// <summary>
		/// The "y" coordinate of the vertex.
		/// </summary>
		public double Y;

		public Vertex(double x, double y)
		{
			X = x;
			Y = y;
		}
		public override string ToString()
		{
			// X.ToString() uses the current culture, so a comma decimal separator makes output
			// like "(1,5,2,5)" ambiguous.
			return "(" + X.ToString() + "," + Y.ToString() + ")";
		}
	}

	/// <summary>
	/// Tristrip
	/// </summary>
	public class Tristrip
	{
		public int NofStrips;
		public  VertexList[] Strip;
	}
	#endregion
}
