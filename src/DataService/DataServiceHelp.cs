using bigprogramme.Common;
using bigprogramme.Model;
using System;
using System.Collections.Generic;

namespace bigprogramme.DataService
{
    /// <summary>
    /// Sends commands to the attenuator over the one TCP connection and hands the replies on:
    /// channel values to GlobalParameter.channelModelList and refreshEvent, network settings to
    /// GlobalParameter.iPConfigureModel.
    /// </summary>
    public class DataServiceHelp
    {
        public static TimeOutSocket _timeOutSocket = new TimeOutSocket();

        public delegate void RefreshEventHandler(List<ChannelModel> _channelList);

        public static event RefreshEventHandler refreshEvent;

        /// <summary>
        /// Panels send from timers and threads of their own; one command at a time, so each
        /// reply is read by the sender of its command.
        /// </summary>
        private static readonly object _sendLock = new object();

        public BaseMessage SendValue(string cmd)
        {
            BaseMessage baseMessage = new BaseMessage();
            string reply;
            lock (_sendLock)
            {
                if (!_timeOutSocket.JustSend(cmd))
                {
                    return baseMessage;
                }
                reply = TimeOutSocket.receive().Trim();
            }
            baseMessage.Status = reply.Length > 0 && !reply.ToUpper().Contains("SYNTAX");
            if (baseMessage.Status && reply.StartsWith("ATT"))
            {
                GlobalParameter.channelModelList = IniDeviceinfo.ReadChannelList(reply);
                refreshEvent?.Invoke(GlobalParameter.channelModelList);
            }
            else if (baseMessage.Status && reply.StartsWith("IP"))
            {
                // IP:x;MAC:x;NETMASK:x;GATEWAY:x, read as name and value pairs.
                string[] textLine = reply.Split(IniDeviceinfo.split_sp, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i + 1 < textLine.Length; i += 2)
                {
                    switch (textLine[i].ToUpper())
                    {
                        case "IP": GlobalParameter.iPConfigureModel.ip = textLine[i + 1]; break;
                        case "MAC": GlobalParameter.iPConfigureModel.mac = textLine[i + 1]; break;
                        case "NETMASK": GlobalParameter.iPConfigureModel.netmask = textLine[i + 1]; break;
                        case "GATEWAY": GlobalParameter.iPConfigureModel.gateway = textLine[i + 1]; break;
                    }
                }
            }
            return baseMessage;
        }

        /// <summary>
        /// One ATT command for the whole list, formatted as MainView saves it; an empty list
        /// sends ATT alone, which reads every channel.
        /// </summary>
        public BaseMessage SendValue(List<ChannelModel> _channelList)
        {
            string cmd = "ATT";
            foreach (ChannelModel item in _channelList)
            {
                cmd += string.Format(" {0} {1}", item._channel, item._channelATT);
            }
            return SendValue(cmd);
        }

        public BaseMessage SendValue(ChannelModel _channel)
        {
            return SendValue(new List<ChannelModel>() { _channel });
        }

        public BaseMessage SendIpValue(string ip, string netmask, string gateway)
        {
            return SendValue(string.Format("sn {0} {1} {2}", ip, netmask, gateway));
        }
    }
}
