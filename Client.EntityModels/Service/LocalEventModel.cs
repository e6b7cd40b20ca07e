/*
 * Plain record of one local event, with its time kept as a string; declared in the Login
 * namespace.
 */
namespace Client.EntityModels.Login
{
    public class LocalEventModel
    {
        public long Index { get; set; }
        public string EventType { get; set; }
        public string Info { get; set; }
        public string Time { get; set; }
        public string Tag { get; set; }
        public string UserName { get; set; }
        public string ErrorInfo { get; set; }
    }
}
