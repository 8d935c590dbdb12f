/*
 * Loads the list of previously used connections from an XML file in the local application data
 * folder when the view model is constructed, and falls back to an empty list if the file cannot be
 * read. The list view binds to AllConnectionsGui, SelectedConnection and SelectedConnectionIndex.
 * SetUp receives the callback that the use command later calls with the chosen connection. Once
 * the connection is handed over, the window is closed through ExecuteCancel. SetUp must run before
 * the command, because the callback is assigned only there.
 */
using Galaxy.WPF;
using InverterConfig.Core.Utils;
using InverterConfig.Helpers;
using Galaxy.Data;
using InverterConfig.Resources;
using InverterConfig.UI.XmlConnectionMgmt;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Input;
using System.Xml.Serialization;

namespace InverterConfig.UI.ConnectionHistoryWindow
{
    public class ConnectionHistoryViewModel : ReadingViewModel
    {
        #region members

        /// <summary>
        /// Backing object for AllConnectionsGui, which reads and writes its
        /// KnownInverterConnections collection directly.
        /// </summary>
        private XmlConnections listKnownConnections;
        private ICommand useConnectionCommand;
        private XmlConnection selectedConnection;
        private int selectedConnectionIndex;
        /// <summary>
        /// Assigned in SetUp from args[0] and invoked by ConveyConnectionData with the selected
        /// connection.
        /// </summary>
        SetConnectionDataCallback setConnectionData;

        #endregion member

        #region getter, setter

        public ObservableCollection<XmlConnection> AllConnectionsGui
        {
            get { return listKnownConnections.KnownInverterConnections; }
            // Replaces the inner collection of listKnownConnections rather than storing a copy,
            // then notifies the view.
            set
            {
                listKnownConnections.KnownInverterConnections = value;
                RaisePropertyChanged("AllConnectionsGui");
            }
        }

        #endregion getter, setter

        ///////////////////////////////////////
        // Declarations of Commands
        ///////////////////////////////////////

        public ICommand UseConnectionCommand
        {
            get
            {
                // Created on first access and reused afterwards; its can-execute predicate always
                // returns true.
                if (useConnectionCommand == null)
                {
                    useConnectionCommand = new RelayCommand(param => { ConveyConnectionData(); }, param => true);
                }
                return useConnectionCommand;
            }
        }

        public XmlConnection SelectedConnection
        {
            get { return selectedConnection; }
            set
            {
                selectedConnection = value;
                RaisePropertyChanged("SelectedConnection");
            }
        }

        public int SelectedConnectionIndex
        {
            get 
            {
                return selectedConnectionIndex;
            }
            set
            {
                selectedConnectionIndex = value;
                RaisePropertyChanged("SelectedConnectionIndex");
            }
        }

        //////////////////////////////////////////////
        // Constructor                              //
        //////////////////////////////////////////////

        public ConnectionHistoryViewModel() : base()
        {
            string theCompanyName = AssemblyInformation.CompanyName;
            string theProductName = AssemblyInformation.ProductName;
            PathUtil thePather = new PathUtil()
            {
                CompanyName = theCompanyName,
                ProductName = theProductName,
            };

            string theLocalAppPath = thePather.GetLocalAppDataPath();
            // The file path is the local app data path plus "\KnownConnections.xml".
            string theFileName = theLocalAppPath + "\\" + "KnownConnections.xml";
            XmlSerializer theSerializer = new XmlSerializer(typeof(XmlConnections));

            Stream theStream = null;
            // Any exception while opening or deserializing, such as a missing file or malformed
            // XML, lands in the catch.
            try
            {
                theStream = File.OpenRead(theFileName);
                this.listKnownConnections = theSerializer.Deserialize(theStream) as XmlConnections;
                theStream.Close();
            }
            catch (Exception)
            {
                // A fresh XmlConnections keeps the getters from working on a null list when no
                // stored history exists.
                this.listKnownConnections = new XmlConnections();
            }
        }

        //////////////////////////////////
        // Public methods. 
        //////////////////////////////////

        public override void SetUp(object[] args)
        {
            // Each SetUp starts the selection at the first row; args[0] has to be a
            // SetConnectionDataCallback, otherwise `as` stores null.
            SelectedConnectionIndex = 0;
            setConnectionData = args[0] as SetConnectionDataCallback;
        }

        public void ConveyConnectionData()
        {
            // With no selection nothing is handed over, but the window is still closed below.
            if (selectedConnection != null)
            {
                setConnectionData.Invoke(selectedConnection);
            }
            ExecuteCancel();
        }

        #region delegates
        /// <summary>
        /// Signature that the caller's handler must match to receive the chosen connection.
        /// </summary>
        public delegate void SetConnectionDataCallback(XmlConnection inConnectionData);
        #endregion delegates
    }
}
