// Stands in for the maker's AuxiliaryLibrary (closed and absent): AuxiliaryLibrary.MathLib.Matrix, Vector and
// ICloneableEx; the small linear solve of the thermistor calibration fit. Written from its callers.
using System;

namespace AuxiliaryLibrary.MathLib
{
    /// <summary>Marks the opcode setups that are copied whole (DorbeRio's EC8xx, PicoLite and PicoLite2 Setup).</summary>
    public interface ICloneableEx
    {
    }

    public class Vector
    {
        readonly double[] items;

        public Vector(double[] Items)
        {
            items = (double[])Items.Clone();
        }

        public int Length
        {
            get { return items.Length; }
        }

        public double this[int Index]
        {
            get { return items[Index]; }
            set { items[Index] = value; }
        }
    }

    public class Matrix
    {
        readonly double[,] items;

        public Matrix(int Rows, int Columns)
        {
            items = new double[Rows, Columns];
        }

        /// <summary>One array per row.</summary>
        public Matrix(double[][] Rows)
        {
            items = new double[Rows.Length, Rows.Length == 0 ? 0 : Rows[0].Length];
            for (int r = 0; r < Rows.Length; r++)
            {
                if (Rows[r].Length != Columns)
                    throw new ArgumentException("Every row needs the same length", "Rows");
                for (int c = 0; c < Columns; c++)
                    items[r, c] = Rows[r][c];
            }
        }

        public int Rows
        {
            get { return items.GetLength(0); }
        }

        public int Columns
        {
            get { return items.GetLength(1); }
        }

        public double this[int Row, int Column]
        {
            get { return items[Row, Column]; }
            set { items[Row, Column] = value; }
        }

        /// <summary>
        /// Solves this·x = B by Gaussian elimination with partial pivoting; x comes back as a one-column matrix
        /// (x[i, 0]). A singular matrix throws ArithmeticException.
        /// </summary>
        public Matrix Solve(Vector B)
        {
            int n = Rows;
            if (Columns != n || B.Length != n)
                throw new ArgumentException("Solve needs a square matrix and a vector of its size");
            double[,] a = new double[n, n + 1];
            double scale = 0;
            for (int r = 0; r < n; r++)
            {
                for (int c = 0; c < n; c++)
                {
                    a[r, c] = items[r, c];
                    scale = Math.Max(scale, Math.Abs(items[r, c]));
                }
                a[r, n] = B[r];
            }
            for (int col = 0; col < n; col++)
            {
                int pivot = col;
                for (int r = col + 1; r < n; r++)
                    if (Math.Abs(a[r, col]) > Math.Abs(a[pivot, col]))
                        pivot = r;
                if (Math.Abs(a[pivot, col]) <= scale * 1e-12)
                    throw new ArithmeticException("The matrix is singular");
                if (pivot != col)
                    for (int c = col; c <= n; c++)
                    {
                        double t = a[col, c]; a[col, c] = a[pivot, c]; a[pivot, c] = t;
                    }
                for (int r = col + 1; r < n; r++)
                {
                    double f = a[r, col] / a[col, col];
                    for (int c = col; c <= n; c++)
                        a[r, c] -= f * a[col, c];
                }
            }
            Matrix x = new Matrix(n, 1);
            for (int r = n - 1; r >= 0; r--)
            {
                double sum = a[r, n];
                for (int c = r + 1; c < n; c++)
                    sum -= a[r, c] * x[c, 0];
                x[r, 0] = sum / a[r, r];
            }
            return x;
        }
    }
}
