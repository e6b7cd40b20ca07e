/*
 * Eight empty UIModel subclasses that add no members and differ only by type, so any code keyed on
 * the runtime type can tell these menu and detail models apart.
 */
using Client.Controls.Base;

namespace Client.Controls.Models
{
    public class MemoryMenuSimpleUIModel : UIModel
    {
    }

    public class MemoryMenuDetailUIModel : UIModel
    {
    }

    public class MemoryMenuHeadSimpleUIModel : UIModel
    {
    }

    public class FileMenuSimpleUIModel : UIModel
    {
    }

    public class FileMenuDetailUIModel : UIModel
    {
    }

    public class FileMenuHeadSimpleUIModel : UIModel
    {
    }

    public class MemoryDetailsUIModel : UIModel
    {
    }

    public class FileDetailsUIModel : UIModel
    {
    }
}
