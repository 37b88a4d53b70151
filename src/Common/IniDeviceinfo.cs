/*
 * Fills the shared channel list and the step and maximum-attenuation settings, either from a
 * connected device or from fixed defaults. LoadingInformation picks the source: type 1 asks the
 * device over the shared socket for its configuration with CHA and then for its current
 * attenuations with ATT, type 2 sets one channel with fixed values, and type 3 does nothing.
 * Values that arrive as step counts are multiplied by MinStep, so MinStep must be set before any
 * list is built. GetFtpData reads the same settings from a configuration file fetched over FTP.
 */
using bigprogramme.DataService;
using HjUIElementControlsLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using bigprogramme.Model;

namespace bigprogramme.Common
{
    public class IniDeviceinfo
    {
        private static FtpHelper _ftpHelper = null;
        /// <summary>
        /// Tracks whether the section of the configuration file being read is &lt;MOD_STD_ATT&gt;;
        /// only keys inside that section are applied. Because it is static, it keeps its last value
        /// between calls.
        /// </summary>
        private static bool ATT_MODEL = false;/*判断模块是否是ATT模块*/
        /// <summary>
        /// These are the separators used to split the CHA and ATT replies: space, semicolon, colon,
        /// tab and comma.
        /// </summary>
        public static char[] split_sp = new char[] { ' ', ';', ':', '\t', ',' };

        public static void LoadingInformation(int _type)
        {
            switch (_type)
            {
                // The order matters: GetCmdData sets MinStep and the channel count before
                // GetChannelList multiplies the ATT values by MinStep.
                case 1: GetCmdData();
                    GetChannelList();
                    break;
                case 2:
                {
                    GetInfoFromCOM();
                    
                    break;
                }
                case 3:
                    break;
            }
            return;
        }

        private static bool GetFtpData()
        {
            try
            {
                if (DataServiceHelp._timeOutSocket.Connected)
                {
                    // Probes the device with VERSION; the FTP read goes ahead only if the reply
                    // does not contain SYNTAX, and otherwise false is returned.
                    DataServiceHelp._timeOutSocket.JustSend("VERSION");
                    if (TimeOutSocket.receive().ToUpper().Contains("SYNTAX")==false)
                    {
                        _ftpHelper = new FtpHelper("192.168.1.18", "", "admin", "admin");
                        char[] split_item = new char[] { '\r', '\n' }, split_name = new char[] { '=' };
                        try
                        {
                            string fileText = _ftpHelper.GetChannelConfig("system//install.cfg");

                            if (string.IsNullOrWhiteSpace(fileText))
                            {
                                return false;
                            }
                            string[] s_item = fileText.Split(split_item, StringSplitOptions.RemoveEmptyEntries);
                            for (int i = 0; i < s_item.Length; i++)
                            {
                                // Any line containing '<' starts a new section, and ATT_MODEL
                                // stays true only while the current header is exactly
                                // <MOD_STD_ATT>.
                                if (s_item[i].Contains("<"))
                                {
                                    if (s_item[i] == "<MOD_STD_ATT>")
                                        ATT_MODEL = true;
                                    else
                                        ATT_MODEL = false;
                                }
                                //判断通道数
                                if (s_item[i].Contains("max_ch") && ATT_MODEL)
                                {
                                    // Takes the text after '=' on a max_ch line. A missing or
                                    // non-numeric value throws, the rethrow reaches the outer
                                    // catch and false is returned, but settings saved from earlier
                                    // lines stay in place.
                                    GlobalParameter.ChannelCount = int.Parse(s_item[i].Split(split_name, StringSplitOptions.RemoveEmptyEntries)[1]);
                                }
                                //判断步进
                                if (s_item[i].Contains("step") && !s_item[i].Contains("board") && ATT_MODEL)
                                {
                                    // Lines that mention board are skipped. The value is an
                                    // exponent, so step=2 gives MinStep = 1/2^2 = 0.25.
                                    int multiple = int.Parse(s_item[i].Split(split_name, StringSplitOptions.RemoveEmptyEntries)[1]);
                                    Properties.Settings.Default.MinStep = (float)(1.0 / Math.Pow(2.0, multiple));
                                    Properties.Settings.Default.Save();
                                }
                                //判断ATT最大值
                                if (s_item[i].Contains("max_set_val") && ATT_MODEL)
                                {
                                    int multiple = int.Parse(s_item[i].Split(split_name, StringSplitOptions.RemoveEmptyEntries)[1]);
                                    // The maximum is in steps, as in GetCmdData.
                                    Properties.Settings.Default.MaxATT = multiple * Properties.Settings.Default.MinStep;
                                    Properties.Settings.Default.Save();

                                }
                            }
                            return true;
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }
                }
            }
            catch
            {
            }
            // Not connected, no VERSION or a failure: nothing was loaded.
            return false;
        }
        private static void GetCmdData()
        {
            // All three numbers are parsed before anything is assigned, so a short or malformed
            // reply throws into the empty catch and leaves the earlier settings and list
            // untouched.
            try
            {
                if (DataServiceHelp._timeOutSocket.Connected)
                {
                    // Reads a single reply of up to 1024 bytes, waiting at most one second; an
                    // empty reply changes nothing.
                    DataServiceHelp._timeOutSocket.JustSend("CHA");
                    string _cmddata = TimeOutSocket.receive();
                    if (!string.IsNullOrWhiteSpace(_cmddata))
                    {
                        // Token 0 is skipped. Token 1 is the channel count, token 2 the maximum
                        // attenuation in steps and token 3 the step exponent. For example, tokens
                        // 4, 120 and 2 give four channels, MinStep 0.25 and MaxATT 30.
                        string[] textLine = _cmddata.Split(split_sp, StringSplitOptions.RemoveEmptyEntries);
                        int channel = int.Parse(textLine[1]);
                        float maxATT = float.Parse(textLine[2]);
                        int multiple = int.Parse(textLine[3]);
                        Properties.Settings.Default.MinStep = (float)(1.0 / Math.Pow(2.0, multiple));
                        Properties.Settings.Default.MaxATT = maxATT * Properties.Settings.Default.MinStep;// 最大衰减量
                        Properties.Settings.Default.Save();
                        GlobalParameter.ChannelCount = channel;
                        List<ChannelModel> _dataList = new List<ChannelModel>() { };
                        // Channels are numbered from 1, and each starts at the maximum
                        // attenuation until GetChannelList reads the device's values.
                        for (int i = 1; i <= channel; i++)
                        {
                            _dataList.Add(new ChannelModel() { _channel = i, _channelName = "Channel" + i.ToString(), _stepvalue = Properties.Settings.Default.MinStep, _channelATT = maxATT * Properties.Settings.Default.MinStep });
                        }
                        GlobalParameter.channelModelList = _dataList;
                    }
                }
            }
            catch
            {
            }
        }
        /*通道状态以及衰减量查询*/
        private static void GetChannelList()
        {
            // Unlike GetCmdData, this method has no try/catch, so a parse failure in
            // ReadChannelList propagates to the caller of LoadingInformation.
            if (DataServiceHelp._timeOutSocket.Connected)
            {
                System.Threading.Thread.Sleep(1000);
                DataServiceHelp._timeOutSocket.JustSend("ATT");
                string _cmddata = TimeOutSocket.receive();
                if (!string.IsNullOrWhiteSpace(_cmddata))
                {
                    // Replaces the list built by GetCmdData, so any channel missing from the ATT
                    // reply drops out of the list.
                    GlobalParameter.channelModelList = ReadChannelList(_cmddata);
                }
            }
        }
        /*解析ATT回复，DataServiceHelp 共用*/
        public static List<ChannelModel> ReadChannelList(string _cmddata)
        {
            // Reads the reply as groups of three tokens. In each group the first token is skipped,
            // the second is the channel number and the third is the attenuation in steps. Tokens
            // after the last full group are ignored. For example, tokens a 1 40 a 2 20 with
            // MinStep 0.5 give Channel1 at 20 and Channel2 at 10.
            string[] textLine = _cmddata.Split(split_sp, StringSplitOptions.RemoveEmptyEntries);
            List<ChannelModel> _list = new List<ChannelModel>() { };
            for (int i = 0; i < textLine.Length / 3; i++)
            {
                _list.Add(new ChannelModel() { _channel = int.Parse(textLine[i * 3 + 1]), _channelName = "Channel" + int.Parse(textLine[i * 3 + 1]).ToString(), _stepvalue = Properties.Settings.Default.MinStep, _channelATT = int.Parse(textLine[i * 3 + 2]) * Properties.Settings.Default.MinStep });
            }
            return _list;
        }
        private static void GetInfoFromCOM()
        {
            // Sets fixed values for type 2 without reading anything from the device: a step of
            // 0.5, a maximum of 180 steps (which is 90), and a single channel that starts at that
            // maximum.
            Properties.Settings.Default.MinStep = 0.5f;
            Properties.Settings.Default.MaxATT = 180f * Properties.Settings.Default.MinStep;
            GlobalParameter.channelModelList = new List<ChannelModel>() { new ChannelModel() { _channel = 1, _channelName = "Channel1", _stepvalue = Properties.Settings.Default.MinStep, _channelATT = Properties.Settings.Default.MaxATT }, };
        }
    }//end class IniDeviceinfo
}
