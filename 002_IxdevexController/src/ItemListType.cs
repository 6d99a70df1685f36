using Common;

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
