namespace Ixdevex
{
  /// <summary>An order is to be maintained in a list</summary>
  public interface IOrderable
  {
    int Order { get; set; }
  }
}
