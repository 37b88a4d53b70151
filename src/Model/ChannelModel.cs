/*
 * Plain data with no change notification; SendValue writes _channel and _channelATT into ATT
 * commands.
 */
namespace bigprogramme.Model
{
    /// <summary>
    /// 通道：编号、名称、步进和衰减量（dB）
    /// </summary>
    public class ChannelModel
    {
        public int _channel { get; set; }
        public string _channelName { get; set; }
        public double _stepvalue { get; set; }
        public double _channelATT { get; set; }
    }
}
