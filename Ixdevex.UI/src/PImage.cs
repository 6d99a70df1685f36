using System;
using System.Drawing;

namespace Ixdevex.UI
{
    /// <summary>
    /// Image with platform independency.
    /// </summary>
    public struct PImage
    {
        /// <summary>
        /// Create with system image.
        /// </summary>
        private PImage(Image systemImage)
        {
            this.systemImage = systemImage;
        }
        /// <summary>
        /// Create with byte array.
        /// </summary>
        public PImage(byte[] value)
        {
            if (value == null || value.Length == 0)
            {
                systemImage = null;
                return;
            }
            var converter = new ImageConverter();
            systemImage = (Image)converter.ConvertFrom(value);
        }
        /// <summary>
        /// Convert to a byte array.
        /// </summary>
        public byte[] ToByteArray()
        {
            if (systemImage == null)
                return new byte[0];
            var converter = new ImageConverter();
            return (byte[])converter.ConvertTo(systemImage, typeof(byte[]));
        }
        /// <summary>
        /// The size of the image.
        /// </summary>
        public PSize Size
        {
            get { return systemImage == null ? PSize.Empty : systemImage.Size; }
        }

        /// <summary>
        /// Represents an empty PImage.
        /// </summary>
        public static readonly PImage Empty = new PImage((Image)null);

        /// <summary>
        /// Returns true if this is an empty PImage.
        /// </summary>
        public bool IsEmpty { get { return systemImage == null; } }
        /// <summary>
        /// Implicit conversion to system Image.
        /// </summary>
        public static implicit operator Image(PImage image)
        {
            return image.systemImage;
        }
        /// <summary>
        /// Implicit conversion from system Image.
        /// </summary>
        public static implicit operator PImage(Image image)
        {
            return new PImage(image);
        }
        private Image systemImage;
    }
}
