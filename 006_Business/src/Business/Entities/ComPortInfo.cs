/*
 * Describes a serial port by its name and a description, for showing and sorting in lists. Two
 * instances are equal under ==, != or Equals when both port and description match. The hash code
 * is built from the same fields, so equal instances hash alike. Sorting uses a padded sort name,
 * so ports with one digit come before ports with two.
 */
using System;

namespace InverterConfig.Core.Entities
{
    public class ComPortInfo : IComparable
    {
        public ComPortInfo() {}

        private string port;
        public string Port
        {
            get { return port; }
            set { port = value; }
        }
        private string description;
        public string Description
        {
            get {return description; }
            set { description = value; }
        }

        public string PortDescription { get { return String.Format("{0} - {1}", this.port, this.description); } }

        /// <summary>
        /// Pads four-character names, so "COM3" becomes "COM03" and, compared as text, sorts before
        /// "COM10" rather than after it. Names of other lengths are used as they are. The digit
        /// must be at index 3.
        /// </summary>
        private string SortName
        {
            get
            {
                if (port.Length == 4)
                {
                    return String.Format("COM0{0}", port.Substring(3, 1));
                }
                else
                {
                    return port;
                }
            }
        }

        public static bool operator ==(ComPortInfo firstComPortInfo, ComPortInfo secondComPortInfo)
        {
            if (ReferenceEquals(firstComPortInfo, secondComPortInfo))
            {
                return true;
            }
            if (ReferenceEquals(firstComPortInfo, null) || ReferenceEquals(secondComPortInfo, null))
            {
                return false;
            }
            return ((firstComPortInfo.port == secondComPortInfo.port) && (firstComPortInfo.description == secondComPortInfo.description));
        }

        public static bool operator !=(ComPortInfo a, ComPortInfo b)
        {
            return !(a == b);
        }

        public int CompareTo(object obj)
        {
            // An object of another type compares as equal (0) instead of throwing.
            if (typeof(ComPortInfo) == obj.GetType())
            {
                return String.Compare(this.SortName, (obj as ComPortInfo).SortName, StringComparison.CurrentCulture);
            }
            else
            {
                return 0;
            }
        }

        public override bool Equals(object obj)
        {
            ComPortInfo pair = obj as ComPortInfo;
            return ((object)pair != null) && (this.port == pair.port) && (this.description == pair.description);
        }

        public override int GetHashCode()
        {
            return new {this.port, this.description, this.PortDescription}.GetHashCode();
        }
    }
}
