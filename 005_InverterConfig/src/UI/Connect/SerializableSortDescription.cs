/*
 * Plain serializable holder for a sort's property name and direction, with a parameterless
 * constructor.
 */
using System;
using System.ComponentModel;

namespace InverterConfig.UI.Connect
{
    [Serializable]
    public class SerializableSortDescription
    {
        public string PropertyName { get; set; }

        public ListSortDirection Direction { get; set; }

        public SerializableSortDescription()
        {
        }
    }
}
