/*
 * Adds an integer ID to the partial, serializable MenuInfo class.
 */
namespace Client.EntityModels.Menu
{
    public partial class MenuInfo
    {
        public int ID { get; set; }
    }
}
