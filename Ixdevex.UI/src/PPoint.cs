using System.Drawing;

namespace Ixdevex.UI
{
    /// <summary>
    /// Point with platform independency.
    /// </summary>
    public struct PPoint
    {
        /// <summary>
        /// Create with system point.
        /// </summary>
        private PPoint(Point systemPoint)
        {
            this.systemPoint = systemPoint;
        }
        /// <summary>
        /// Create with x and y coordinates.
        /// </summary>
        public PPoint(int x, int y)
        {
            systemPoint = new Point(x, y);
        }
        /// <summary>
        /// The x coordinate of this PPoint.
        /// </summary>
        public int X
        {
            get { return systemPoint.X; }
            set { systemPoint.X = value; }
        }
        /// <summary>
        /// The y coordinate of this PPoint.
        /// </summary>
        public int Y
        {
            get { return systemPoint.Y; }
            set { systemPoint.Y = value; }
        }

        /// <summary>
        /// Represents an empty PPoint.
        /// </summary>
        public static readonly PPoint Empty = new PPoint(Point.Empty);

        /// <summary>
        /// Implicit conversion to system Point.
        /// </summary>
        public static implicit operator Point(PPoint point)
        {
            return point.systemPoint;
        }
        /// <summary>
        /// Implicit conversion from system Point.
        /// </summary>
        public static implicit operator PPoint(Point point)
        {
            return new PPoint(point);
        }
        private Point systemPoint;
    }
}
