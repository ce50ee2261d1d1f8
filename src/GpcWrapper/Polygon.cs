using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Clipper2Lib;
using SMath.Math.Numeric;

namespace GpcWrapper
{
	/// <summary>
	/// Polygon: its contours, each with a flag that tells whether it cuts a hole.
	/// The clipping is done by Clipper2 in place of GPC's native library.
	/// </summary>
	public class Polygon
	{
		private readonly List<Vertex[]> contours = new List<Vertex[]>();
		private readonly List<bool> holes = new List<bool>();

		/// <summary>
		/// An empty polygon.
		/// </summary>
		public Polygon()
		{
		}

		/// <summary>
		/// Reads the matrix layout: row [number of contours, 0], then for each contour a row
		/// [number of vertices, hole flag] followed by one row [x, y] a vertex.
		/// </summary>
		public Polygon(TMatrix matrix)
		{
			Read(new Queue<double>(matrix.Values.Cast<double>()), true, true);
		}

		/// <summary>
		/// Reads a file in GPC's text format; the hole flags are in it only when readHoleFlags is set.
		/// </summary>
		public static Polygon FromFile(string filename, bool readHoleFlags)
		{
			Polygon polygon = new Polygon();
			polygon.Read(new Queue<double>(File.ReadAllText(filename)
				.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
				.Select(token => double.Parse(token, CultureInfo.InvariantCulture))), false, readHoleFlags);
			return polygon;
		}

		/// <summary>
		/// Reads the numbers of the matrix layout, row by row, or of GPC's text format, which has no
		/// column of zeros after the number of contours.
		/// </summary>
		private void Read(Queue<double> numbers, bool matrixLayout, bool readHoleFlags)
		{
			int count = (int)numbers.Dequeue();
			if (matrixLayout)
				numbers.Dequeue();
			for (int c = 0; c < count; c++)
			{
				Vertex[] vertices = new Vertex[(int)numbers.Dequeue()];
				holes.Add(readHoleFlags && numbers.Dequeue() != 0);
				for (int v = 0; v < vertices.Length; v++)
					vertices[v] = new Vertex(numbers.Dequeue(), numbers.Dequeue());
				contours.Add(vertices);
			}
		}

		/// <summary>
		/// Writes the polygon in GPC's text format, with the hole flags when writeHoleFlags is set.
		/// </summary>
		public void Save(string filename, bool writeHoleFlags)
		{
			List<string> lines = new List<string> { contours.Count.ToString(CultureInfo.InvariantCulture) };
			for (int c = 0; c < contours.Count; c++)
			{
				lines.Add(contours[c].Length.ToString(CultureInfo.InvariantCulture));
				if (writeHoleFlags)
					lines.Add(holes[c] ? "1" : "0");
				lines.AddRange(contours[c].Select(vertex =>
					vertex.X.ToString(CultureInfo.InvariantCulture) + " " + vertex.Y.ToString(CultureInfo.InvariantCulture)));
			}
			File.WriteAllLines(filename, lines);
		}

		public void AddContour(VertexList vertexList, bool isHole)
		{
			contours.Add(vertexList.Vertices);
			holes.Add(isHole);
		}

		/// <summary>
		/// This polygon as subject, clipPolygon as clip, with even-odd fill.
		/// </summary>
		public Polygon Clip(GpcOperation operation, Polygon clipPolygon)
		{
			// GpcOperation and ClipType order their members differently, so they are matched by name.
			ClipType clipType = Enum.Parse<ClipType>(operation.ToString(), true);
			// 8 decimal places, Clipper2's highest; its default of 2 would round the input.
			PathsD solution = Clipper.BooleanOp(clipType, ToPaths(), clipPolygon.ToPaths(), FillRule.EvenOdd, 8);
			Polygon result = new Polygon();
			foreach (PathD path in solution)
			{
				result.contours.Add(path.Select(point => new Vertex(point.x, point.y)).ToArray());
				result.holes.Add(!Clipper.IsPositive(path));
			}
			return result;
		}

		private PathsD ToPaths()
		{
			return new PathsD(contours.Select(contour => new PathD(contour.Select(vertex => new PointD(vertex.X, vertex.Y)))));
		}

		/// <summary>
		/// Contour number (counting from 1); with drawFlag 1 its first vertex is repeated at the end,
		/// so that a plot closes the outline.
		/// </summary>
		public TMatrix GetContour(TNumber number, TNumber drawFlag)
		{
			Vertex[] contour = contours[(int)number.obj.ToDouble() - 1];
			return ToMatrix((int)drawFlag.obj.ToDouble() == 1 ? contour.Append(contour[0]) : contour);
		}

		public TMatrix ToTMatrix()
		{
			List<Vertex> rows = new List<Vertex> { new Vertex(contours.Count, 0) };
			for (int c = 0; c < contours.Count; c++)
			{
				rows.Add(new Vertex(contours[c].Length, holes[c] ? 1 : 0));
				rows.AddRange(contours[c]);
			}
			return ToMatrix(rows);
		}

		/// <summary>
		/// A matrix of two columns, one row a pair of numbers.
		/// </summary>
		private static TMatrix ToMatrix(IEnumerable<Vertex> rows)
		{
			Vertex[] pairs = rows.ToArray();
			double[,] values = new double[pairs.Length, 2];
			for (int row = 0; row < pairs.Length; row++)
			{
				values[row, 0] = pairs[row].X;
				values[row, 1] = pairs[row].Y;
			}
			return new TMatrix(values);
		}
	}
}
