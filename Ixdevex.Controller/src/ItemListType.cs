/*
 * Four kinds of item list, numbered from zero in declared order.
 */
namespace Ixdevex.Controller
{
    enum ItemListType : int
    {
        ControlList,
        ItemList,
        MenuList,
        ToolbarItemList,
    };
}
