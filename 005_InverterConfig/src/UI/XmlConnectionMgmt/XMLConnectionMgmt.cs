/*
 * Defines the XmlSerializer mapping for saved inverter connections: a Connections root holding
 * Connection elements, each with flag and name attributes and child elements for address, port,
 * serial settings and date. Address builds a one-line description from whichever fields apply to
 * the connection kind.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace InverterConfig.UI.XmlConnectionMgmt
{
    public class XmlConnection
    {
        [XmlAttribute("IsEth")]
        public bool IsEth;

        [XmlAttribute("IsIp")]
        public bool IsIp;

        [XmlAttribute("InverterName")]
        public string InverterName;

        [XmlElement("Ip")]
        public string Ip;

        [XmlElement("Hostname")]
        public string Hostname;

        [XmlElement("TcpPort")]
        public string TcpPort;

        [XmlElement("SerialCommPort")]
        public string SerialCommPort;

        [XmlElement("Baudrate")]
        public string Baudrate;

        [XmlElement("UssAddr")]
        public string UssAddr;

        [XmlElement("LastConnectionDate")]
        public string LastConnectionDate;

        /// <summary>
        /// Read-only alias of LastConnectionDate.
        /// </summary>
        public string LastAccess { get { return this.LastConnectionDate; } }

        /// <summary>
        /// IsEth false means a serial connection. Otherwise IsIp chooses Ip over Hostname; for
        /// example, Hostname "inv" with TcpPort "80" gives "inv : 80".
        /// </summary>
        public string Address
        {
            get
            {
                string address = "";
                try
                {
                    if (!IsEth)
                    {
                        address = "COM Port: " + SerialCommPort + "; Baudrate: " + Baudrate;
                    }
                    else if (IsIp)
                    {
                        address = Ip + " : " + TcpPort;
                    }
                    else
                    {
                        address = Hostname + " : " + TcpPort;
                    }
                }
                catch (Exception)
                {
                    address = "";
                }

                return address;
            }
        }
    }

    [XmlRoot("Connections")]
    public class XmlConnections
    {
        public XmlConnections()
        {
            // A new instance starts with an empty list rather than null.
            this.KnownInverterConnections = new ObservableCollection<XmlConnection>();
        }

        [XmlElement("Connection")]
        public ObservableCollection<XmlConnection> KnownInverterConnections { get; set; }
    }
}
