namespace bigprogramme.Model
{
    /// <summary>
    /// 连接窗口记录在 localdata.Xml 中的值
    /// </summary>
    public class XmlOperationModel
    {
        public string SetAttributeName { get; set; }
        public string ElementIPAddress { get; set; }
        public string ElementPort { get; set; }
        /// <summary>
        /// This is bool.ToString() of the check box, either "True" or "False".
        /// </summary>
        public string ElementCheBox { get; set; }
    }
}
