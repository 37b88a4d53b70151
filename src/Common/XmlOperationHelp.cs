/*
 * Stores the last-used connection settings in an XML file in the working directory and copies them
 * into GlobalParameter. The create method writes a fresh file containing a declaration, an HJData
 * root and one HJTempData element named MainWindow, which holds IPAddress, Port and CheBox. Every
 * other method loads that file, reads or changes it, and saves it back. The file must therefore
 * exist, normally from the create method, before any other method runs, or Load throws.
 */
using bigprogramme.Model;
using System.IO;
using System.Xml;

namespace bigprogramme.Common
{
    public class XmlOperationHelp
    {
        
        /// <summary>
        /// Computed once, when the class is first used, from the current directory at that moment;
        /// later changes to the directory do not move the file.
        /// </summary>
        public static string xmlPath = Directory.GetCurrentDirectory() + "//localdata.Xml";

        /// <summary>
        /// ///////如果此Xml文件没有创建，则创建此Xml文件内容，//////
        /// </summary>
        public static void XmlDocumentNullCreateXmlFile()
        {
            XmlDocument xmlDocument = new XmlDocument();
            XmlDeclaration xmlDeclaration = xmlDocument.CreateXmlDeclaration("1.0", "utf-8", null);
            // DocumentElement is still null at this point, so InsertBefore with a null reference
            // node appends the declaration as the first node.
            XmlElement root = xmlDocument.DocumentElement;
            xmlDocument.InsertBefore(xmlDeclaration, root);

            XmlElement xmlHJData = xmlDocument.CreateElement("HJData");
            xmlDocument.AppendChild(xmlHJData);

            //*******************记录上次操作的值***********************//
            XmlElement xmlHJTempData= xmlDocument.CreateElement("HJTempData");
            xmlHJTempData.SetAttribute("Name", "MainWindow");

            XmlElement xmlElementIPAddress = xmlDocument.CreateElement("IPAddress");//IPAddress
            xmlElementIPAddress.InnerText = "127.0.0.1";
            xmlHJTempData.AppendChild(xmlElementIPAddress);

            XmlElement xmlElementPort = xmlDocument.CreateElement("Port");//Port
            // The defaults written on creation are port 5000 and the checkbox set to True.
            xmlElementPort.InnerText = "5000";
            xmlHJTempData.AppendChild(xmlElementPort);

            XmlElement xmlElementCheBox = xmlDocument.CreateElement("CheBox");//CheBox
            xmlElementCheBox.InnerText = "True";
            xmlHJTempData.AppendChild(xmlElementCheBox);
            xmlHJData.AppendChild(xmlHJTempData);

            xmlDocument.Save(xmlPath);
        }
        /// <summary>
        /// /////////读取出Xml中内容
        /// </summary>
        public static void XmlDocumentReadXmlInformation()
        {
            XmlDocument xmlDocument = new XmlDocument();
            // A null resolver means external resources such as DTDs are not resolved while
            // loading.
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(xmlPath);//加载XMl文档
            XmlNodeList xmlNodeList = xmlDocument.SelectNodes("/HJData/HJTempData");

            // Each HJTempData element overwrites the same globals, so if there are several the
            // last one wins; a missing Name attribute or child element throws
            // NullReferenceException.
            foreach (XmlNode xmlNode in xmlNodeList)
            {
                SetValue(new XmlOperationModel() {
                    SetAttributeName = xmlNode.Attributes["Name"].Value,
                    ElementIPAddress = xmlNode["IPAddress"].InnerText,
                    ElementPort = xmlNode["Port"].InnerText,
                    ElementCheBox = xmlNode["CheBox"].InnerText,
                });
            }
        }
        /*写入信息到全局变量*/ 
        private static void SetValue(XmlOperationModel xmlOperationModel)
        {
            // IPAddress.Parse, int.Parse and bool.Parse throw on malformed text; globals assigned
            // before the failing one keep their new values and the rest are left unchanged.
            GlobalParameter.iPAddress = System.Net.IPAddress.Parse(xmlOperationModel.ElementIPAddress);
            GlobalParameter.PORT = int.Parse(xmlOperationModel.ElementPort);
            GlobalParameter.UnForgetCheckBox = bool.Parse(xmlOperationModel.ElementCheBox);
        }
        /// <summary>
        /// Appends a Customers element with two fixed attribute values under the root and saves;
        /// XmlDocumentDeleXmlInformation removes the first such element again.
        /// </summary>
        public static void XmlDocumentReadUpdateXmlInformation()
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(xmlPath);//加载XMl文档
            XmlElement root = xmlDocument.DocumentElement;
            XmlElement xe3 = xmlDocument.CreateElement("Customers");
            xe3.SetAttribute("City", "Berlin");
            xe3.SetAttribute("PostalCode", "12209");
            root.AppendChild(xe3);
            xmlDocument.Save(xmlPath);
        }
        /*更新XML表格*/
        public static void XmlDocumentUpdateXmlInformation(XmlOperationModel xmlOperation)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(xmlPath);//加载XMl文档
            // Updates only the first HJTempData element; a file that lacks it, or lacks one of its
            // three children, throws NullReferenceException.
            XmlNode xmlNode = xmlDocument.SelectSingleNode("/HJData/HJTempData");
            xmlNode["IPAddress"].InnerText = xmlOperation.ElementIPAddress;
            xmlNode["Port"].InnerText = xmlOperation.ElementPort;
            xmlNode["CheBox"].InnerText = xmlOperation.ElementCheBox;
            xmlDocument.Save(xmlPath);
        }
        /*更新XmlDocument记录*/
        public static void XmlDocumentUpdateXmlCheBox(XmlOperationModel xmlOperation)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(xmlPath);//加载XMl文档
            XmlNode xmlNode = xmlDocument.SelectSingleNode("/HJData/HJTempData");
            // Changes only CheBox and leaves the stored address and port as they are.
            xmlNode["CheBox"].InnerText = xmlOperation.ElementCheBox;
            xmlDocument.Save(xmlPath);
        }
        /*删除Xml内容*/
        public static void XmlDocumentDeleXmlInformation()
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(xmlPath);//加载XMl文档
            // Removes only the first Customers element directly under the root; the file is saved
            // whether or not one was found.
            XmlNode node = xmlDocument.SelectSingleNode("/HJData/Customers");
            if (node != null)
            {
                xmlDocument.DocumentElement.RemoveChild(node);
            }
            xmlDocument.Save(xmlPath);
        }
    }
}
