using System.Linq;
using System.Drawing;

namespace Ixdevex.UI
{
    /// <summary>
    /// Size with platform independency.
    /// </summary>
    public struct PSize
    {
        /// <summary>
        /// Create with system size.
        /// </summary>
        private PSize(Size systemSize)
        {
            this.systemSize = systemSize;
        }
        /// <summary>
        /// Create with width and height.
        /// </summary>
        public PSize(int width, int height)
        {
            systemSize = new Size(width, height);
        }
        /// <summary>
        /// The width of this PSize.
        /// </summary>
        public int Width
        {
            get { return systemSize.Width; }
            set { systemSize.Width = value; }
        }
        /// <summary>
        /// The height of this PSize.
        /// </summary>
        public int Height
        {
            get { return systemSize.Height; }
            set { systemSize.Height = value; }
        }

        /// <summary>
        /// Represents an empty PSize.
        /// </summary>
        public static readonly PSize Empty = new PSize(Size.Empty);

        /// <summary>
        /// Implicit conversion to system Size.
        /// </summary>
        public static implicit operator Size(PSize size)
        {
            return size.systemSize;
        }
        /// <summary>
        /// Implicit conversion from system Size.
        /// </summary>
        public static implicit operator PSize(Size size)
        {
            return new PSize(size);
        }
        private Size systemSize;
    }
}
