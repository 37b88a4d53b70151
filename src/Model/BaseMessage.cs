namespace bigprogramme.Model
{
    /// <summary>
    /// Status is true when the device took the command.
    /// </summary>
    public class BaseMessage
    {
        public bool Status { get; set; }
    }
}
