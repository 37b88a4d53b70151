/*
 * Covers start-up without a device: the local data file that MainWindow reads and writes, and
 * channel loading with connection type 2.
 */
using bigprogramme.Common;
using bigprogramme.Model;
using bigprogramme.Properties;
using System.IO;
using Xunit;

// GlobalParameter and the one TcpClient are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace bigprogramme.Tests
{
    public class StartTests
    {
        /// <summary>
        /// The connection window's memory: created when missing, then read and updated.
        /// </summary>
        [Fact]
        public void LocalDataIsCreatedReadAndUpdated()
        {
            // File.Delete does nothing when the file is absent. Deleting first means the read sees
            // the file exactly as XmlDocumentNullCreateXmlFile writes it, whatever an earlier run
            // left behind.
            File.Delete(XmlOperationHelp.xmlPath);
            XmlOperationHelp.XmlDocumentNullCreateXmlFile();
            XmlOperationHelp.XmlDocumentReadXmlInformation();
            Assert.Equal("127.0.0.1", GlobalParameter.iPAddress.ToString());
            Assert.Equal(5000, GlobalParameter.PORT);
            Assert.True(GlobalParameter.UnForgetCheckBox);

            // SetAttributeName is left null here, yet the values given are the ones read back.
            XmlOperationHelp.XmlDocumentUpdateXmlInformation(new XmlOperationModel() { ElementIPAddress = "127.0.0.2", ElementPort = "5001", ElementCheBox = "True" });
            XmlOperationHelp.XmlDocumentReadXmlInformation();
            Assert.Equal("127.0.0.2", GlobalParameter.iPAddress.ToString());
            Assert.Equal(5001, GlobalParameter.PORT);

            // Not remembered: only the check box changes, the address and port stay.
            XmlOperationHelp.XmlDocumentUpdateXmlCheBox(new XmlOperationModel() { ElementIPAddress = "127.0.0.3", ElementPort = "5002", ElementCheBox = "False" });
            XmlOperationHelp.XmlDocumentReadXmlInformation();
            Assert.Equal("127.0.0.2", GlobalParameter.iPAddress.ToString());
            Assert.Equal(5001, GlobalParameter.PORT);
            // The check box is the only value that this update stores.
            Assert.False(GlobalParameter.UnForgetCheckBox);
        }

        [Fact]
        public void LoadingWithoutDeviceGivesOneChannel()
        {
            // Runs with no connection open and still yields one channel at 90 dB, the same maximum
            // the device tests read.
            IniDeviceinfo.LoadingInformation(2);
            ChannelModel channel = Assert.Single(GlobalParameter.channelModelList);
            Assert.Equal("Channel1", channel._channelName);
            Assert.Equal(0.5, Settings.Default.MinStep);
            Assert.Equal(90, Settings.Default.MaxATT);
            Assert.Equal(90, channel._channelATT);
        }
    }
}
