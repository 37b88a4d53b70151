/*
 * Each test gets a new AttenuatorDevice on a free port, connects the static socket to it, loads
 * the channels with connection type 1, and records refreshEvent in raised. Dispose undoes this in
 * reverse order, so the next test instance starts from a fresh device. The numbers follow the
 * device's rule that dB times 2 to the exponent, rounded, gives steps: 10.5 dB with exponent 1 is
 * 21 steps, and 180 steps is 90 dB.
 */
using bigprogramme.Common;
using bigprogramme.DataService;
using bigprogramme.Model;
using bigprogramme.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace bigprogramme.Tests
{
    /// <summary>
    /// Talking to the attenuator, through its stand-in started in-process on a free port
    /// (4 channels, 180 steps, exponent 1), connected and loaded as the connection window does.
    /// </summary>
    public class DeviceTests : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, which device.Port reads back.
        /// </summary>
        private readonly AttenuatorDevice.AttenuatorDevice device = new AttenuatorDevice.AttenuatorDevice(0, 4, 180, 1);
        private readonly DataServiceHelp dataServiceHelp = new DataServiceHelp();
        private readonly List<List<ChannelModel>> raised = new List<List<ChannelModel>>();

        public DeviceTests()
        {
            device.Start();
            // Asserted in setup, so a failed connection stops the test here rather than in a later
            // assert.
            Assert.True(DataServiceHelp._timeOutSocket.Connect("127.0.0.1", device.Port, 3000));
            IniDeviceinfo.LoadingInformation(1);
            // Subscribed after loading, so raised holds only what the test body causes.
            DataServiceHelp.refreshEvent += Refresh;
        }

        private void Refresh(List<ChannelModel> _channelList)
        {
            raised.Add(_channelList);
        }

        public void Dispose()
        {
            DataServiceHelp.refreshEvent -= Refresh;
            TimeOutSocket.Close();
            device.Stop();
        }

        private static double Attenuation(List<ChannelModel> list, string name)
        {
            // Single throws if no channel, or more than one, has the name.
            return list.Single(a => a._channelName == name)._channelATT;
        }

        [Fact]
        public void ConnectAndLoadReadsTheDevice()
        {
            Assert.Equal(4, GlobalParameter.ChannelCount);
            // 0.5 is 2 to the minus exponent 1, and 90 is the device's 180 steps of 0.5 dB, the
            // level every channel starts at.
            Assert.Equal(0.5, Settings.Default.MinStep);
            Assert.Equal(90, Settings.Default.MaxATT);
            Assert.Equal(new[] { "Channel1", "Channel2", "Channel3", "Channel4" }, GlobalParameter.channelModelList.Select(a => a._channelName));
            Assert.All(GlobalParameter.channelModelList, a => Assert.Equal(90, a._channelATT));
        }

        [Fact]
        public void SetOneChannelRaisesTheDeviceValue()
        {
            // Sent as ATT 2 10.5. The device stores 21 steps and replies with all four channels,
            // which SendValue parses and raises once.
            BaseMessage message = dataServiceHelp.SendValue(new ChannelModel() { _channel = 2, _channelATT = 10.5 });

            Assert.True(message.Status);
            Assert.Equal(10.5, Attenuation(Assert.Single(raised), "Channel2"));
            Assert.Equal(10.5, Attenuation(GlobalParameter.channelModelList, "Channel2"));
            // Channel 1 is unchanged because the device updates only the channels named in the
            // command.
            Assert.Equal(90, Attenuation(GlobalParameter.channelModelList, "Channel1"));
        }

        [Fact]
        public void LoadCommandSetsBothChannels()
        {
            Assert.True(dataServiceHelp.SendValue("ATT 1 10.5 2 20").Status);

            Assert.Equal(10.5, Attenuation(GlobalParameter.channelModelList, "Channel1"));
            Assert.Equal(20, Attenuation(GlobalParameter.channelModelList, "Channel2"));
        }

        [Fact]
        public void ReconnectAndLoadReadsTheValuesSet()
        {
            Assert.True(dataServiceHelp.SendValue(new ChannelModel() { _channel = 3, _channelATT = 7.5 }).Status);
            // The device's steps belong to the device instance, not to the connection, so the 7.5
            // dB is still there after reconnecting.
            TimeOutSocket.Close();

            Assert.True(DataServiceHelp._timeOutSocket.Connect("127.0.0.1", device.Port, 3000));
            IniDeviceinfo.LoadingInformation(1);

            Assert.Equal(7.5, Attenuation(GlobalParameter.channelModelList, "Channel3"));
            Assert.Equal(90, Attenuation(GlobalParameter.channelModelList, "Channel1"));
        }

        [Fact]
        public void SaveDefaultsIsTakenAndUnknownCommandIsNot()
        {
            Assert.True(dataServiceHelp.SendValue("ASAV").Status);
            // NOSUCH gets SYNTAX ERROR, which SendValue counts as not taken. ASAV OK starts with
            // neither ATT nor IP, so neither reply raises refreshEvent.
            Assert.False(dataServiceHelp.SendValue("NOSUCH").Status);
            Assert.Empty(raised);
        }

        [Fact]
        public void IpSettingsAreWrittenAndReadBack()
        {
            Assert.True(dataServiceHelp.SendIpValue("127.0.0.5", "255.255.0.0", "127.0.0.6").Status);
            // Clearing the fields the sn reply has already set makes the rn reply fill them again.
            GlobalParameter.iPConfigureModel.ip = GlobalParameter.iPConfigureModel.netmask = GlobalParameter.iPConfigureModel.gateway = null;

            Assert.True(dataServiceHelp.SendValue("rn").Status);

            Assert.Equal("127.0.0.5", GlobalParameter.iPConfigureModel.ip);
            Assert.Equal("255.255.0.0", GlobalParameter.iPConfigureModel.netmask);
            Assert.Equal("127.0.0.6", GlobalParameter.iPConfigureModel.gateway);
            // The device's MAC is fixed, so only rn or sn replies can supply it.
            Assert.Equal("02-00-00-00-00-01", GlobalParameter.iPConfigureModel.mac);
        }

        [Fact]
        public void NothingListeningGivesNoConnectionAndNoSend()
        {
            // Starting and stopping a listener on port 0 yields a port that was just free and now
            // has nothing listening.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();

            Assert.False(DataServiceHelp._timeOutSocket.Connect("127.0.0.1", port, 3000));
            // SendValue returns Status false both when JustSend fails and when the reply is empty,
            // and in neither case is refreshEvent raised.
            Assert.False(dataServiceHelp.SendValue(new ChannelModel() { _channel = 1, _channelATT = 10 }).Status);
            Assert.Empty(raised);
        }
    }
}
