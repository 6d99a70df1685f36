/*
 * Gets or sets a LayoutStyle, applies it, and toggles whether applied styles are used.
 */
namespace Ixdevex
{
  public interface IStyled
  {
    LayoutStyle LayoutStyle { get; set; }
    void ApplyLayoutStyle();
    bool UseAppliedStyles { get; set; }
  }
}
