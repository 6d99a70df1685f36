using System.Drawing;


namespace Ixdevex.UI.Desktop
{
    /// <summary>
    /// Implemented by Controls that support Title styling
    /// </summary>
    public interface ITitled
    {
        string Title { get; set; }
        Color TitleBackColor { get; set; }
        Font TitleFont { get; set; }
        Color TitleForeColor { get; set; }
        int TitleHeight { get; }
    }
}
