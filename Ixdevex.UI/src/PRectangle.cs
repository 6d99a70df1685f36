using System;
using System.Linq;
using System.Drawing;

namespace Ixdevex.UI
{
    /// <summary>
    /// Rectangle with platform independency.
    /// </summary>
    public struct PRectangle
    {
        /// <summary>
        /// Create with system rectangle.
        /// </summary>
        private PRectangle(Rectangle systemRectangle)
        {
            this.systemRectangle = systemRectangle;
        }
        /// <summary>
        /// Create with x, y, width and height.
        /// </summary>
        public PRectangle(int x, int y, int width, int height)
        {
            systemRectangle = new Rectangle(x, y, width, height);
        }
        /// <summary>
        /// Create with location and size.
        /// </summary>
        public PRectangle(PPoint location, PSize size)
        {
            systemRectangle = new Rectangle(location, size);
        }
        /// <summary>
        /// The x coordinate of the left edge of this rectangle.
        /// </summary>
        public int X
        {
            get { return systemRectangle.X; }
            set { systemRectangle.X = value; }
        }
        /// <summary>
        /// The y coordinate of the top edge of this rectangle.
        /// </summary>
        public int Y
        {
            get { return systemRectangle.Y; }
            set { systemRectangle.Y = value; }
        }
        /// <summary>
        /// The width of this rectangle.
        /// </summary>
        public int Width
        {
            get { return systemRectangle.Width; }
            set { systemRectangle.Width = value; }
        }
        /// <summary>
        /// The height of this rectangle.
        /// </summary>
        public int Height
        {
            get { return systemRectangle.Height; }
            set { systemRectangle.Height = value; }
        }
        /// <summary>
        /// The x coordinate of the left edge of this rectangle.
        /// </summary>
        public int Left { get { return systemRectangle.Left; } }
        /// <summary>
        /// The y coordinate of the top edge of this rectangle.
        /// </summary>
        public int Top { get { return systemRectangle.Top; } }
        /// <summary>
        /// The x coordinate extending from the left edge by the width of this rectangle.
        /// </summary>
        public int Right { get { return systemRectangle.Right; } }
        /// <summary>
        /// The y coordinate extending from the top edge by the height of this rectangle.
        /// </summary>
        public int Bottom { get { return systemRectangle.Bottom; } }
        /// <summary>
        /// Returns true if this PRectangle is empty.
        /// </summary>
        public bool IsEmpty { get { return systemRectangle.IsEmpty; } }
        /// <summary>
        /// Returns true if the point is within this rectangle.
        /// </summary>
        public bool Contains(PPoint point)
        {
            return systemRectangle.Contains(point);
        }

        /// <summary>
        /// Represents an empty PRectangle.
        /// </summary>
        public static readonly PRectangle Empty = new PRectangle(Rectangle.Empty);

        /// <summary>
        /// Implicit conversion to system Rectangle.
        /// </summary>
        public static implicit operator Rectangle(PRectangle rectangle)
        {
            return rectangle.systemRectangle;
        }
        /// <summary>
        /// Implicit conversion from system Rectangle.
        /// </summary>
        public static implicit operator PRectangle(Rectangle rectangle)
        {
            return new PRectangle(rectangle);
        }
        private Rectangle systemRectangle;
    }
}
