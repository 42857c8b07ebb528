/*
 * Holds one line segment's two endpoints and the pen to draw it with, and defines value equality
 * over that data.
 */
using System.Windows.Forms;
using System.Drawing;


namespace DataNetR3
{
    public class LineInformation
    {
        public Point p1;
        public Point p2;
        public Pen pen;

        public LineInformation(Point p1, Point p2, Pen pen)
        {
            this.pen = pen;
            this.p1 = p1;
            this.p2 = p2;
        }

        public override bool Equals(object oObject)
        {
            if (!(oObject is LineInformation))
            {
                return false;
            }
            LineInformation objLineInformation = (LineInformation)oObject;
            // Endpoints are compared in order, so a segment with p1 and p2 swapped is not equal.
            if (p1 != objLineInformation.p1)
            {
                return false;
            }
            if (p2 != objLineInformation.p2)
            {
                return false;
            }
            // Two separate Pen objects with the same color and width still count as different.
            if (!object.ReferenceEquals(pen, objLineInformation.pen))
            {
                return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            int hash = p1.GetHashCode() * 31 + p2.GetHashCode();
            // The identity hash matches Equals' reference comparison of pens; a null pen adds 0.
            return hash * 31 + (pen == null ? 0 : System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(pen));
        }
    }
}
