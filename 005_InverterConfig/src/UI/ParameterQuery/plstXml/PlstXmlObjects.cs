/*
 * XML-serializable classes for a parameter list file. The root ParameterList element holds a
 * ParameterDescriptions block and a ParameterValues block. Boolean flags are stored as the strings
 * "True" and "False" behind get and set helpers. A value that was never set is written as "0".
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace InverterConfig.UI.ParameterQuery.plstXml
{
    public class XmlParameterDescription
    {
        [XmlElement("Pnu")]
        public UInt16 pnu;
        [XmlElement("ArraySize")]
        public UInt16 arraySize;
        [XmlElement("DataType")]
        public UInt16 dataType;
        [XmlElement("DecimalFactor")]
        public UInt16 decimalFactor;
        [XmlElement("MeasurementUnit")]
        public UInt16 measurementUnit;
        /// <summary>
        /// Typed as object so that whatever bound the caller assigns can be stored; the runtime
        /// type depends on that assignment.
        /// </summary>
        [XmlElement("UpperBound")]
        public object upperBound;
        [XmlElement("LowerBound")]
        public object lowerBound;
        [XmlElement("PasswordLevel")]
        public UInt16 passwordLevel;
        [XmlElement("Location")]
        public UInt16 location;
        [XmlElement("OsciAble")]
        public string osciAble;
        [XmlElement("StoreAble")]
        public string storeAble;
        [XmlElement("Name")]
        public string name;
        [XmlElement("Description")]
        public string description;

        /// <summary>
        /// bool.TryParse ignores case, so "true" and "TRUE" both give true; null, an empty string
        /// or any other text gives false.
        /// </summary>
        public bool getIsOsciAble()
        {
            bool theBool = false;
            bool.TryParse(osciAble, out theBool);
            return theBool;
        }

        /// <summary>
        /// Writes exactly "True" or "False", which getIsOsciAble parses back.
        /// </summary>
        public void setIsOsciAble(bool inIsOsciAble)
        {
            if (inIsOsciAble)
            {
                osciAble = "True";
            }
            else
            {
                osciAble = "False";
            }
        }

        /// <summary>
        /// Same parsing rule as getIsOsciAble: unparsable or missing text counts as false.
        /// </summary>
        public bool getIsStoreAble()
        {
            bool theBool = false;
            bool.TryParse(storeAble, out theBool);
            return theBool;
        }

        public void setIsStoreAble(bool inIsStoreAble)
        {
            if (inIsStoreAble)
            {
                storeAble = "True";
            }
            else
            {
                storeAble = "False";
            }
        }
    }

    public class XmlParameterDescriptions
    {
        /// <summary>
        /// XmlElement on a list makes each item a repeated ParameterDescription child directly
        /// inside ParameterDescriptions, with no extra wrapper element.
        /// </summary>
        [XmlElement("ParameterDescription")]
        public List<XmlParameterDescription> ParameterDescriptionList { get; set; }
    }

    public class XmlParameterValues
    {
        [XmlElement("ParameterValue")]
        public List<XmlParameterValue> ParameterValueList { get; set; }
    }

    [XmlRoot("ParameterList")]
    public class XmlParameterList
    {
        [XmlElement("ParameterDescriptions")]
        public XmlParameterDescriptions theParameterDescriptions;
        [XmlElement("ParameterValues")]
        public XmlParameterValues theParameterValues;
    }

    public class XmlParameterValue
    {
        [XmlElement("Pnu")]
        public UInt16 pnu;
        /// <summary>
        /// The field is named id but is serialized as the Index element.
        /// </summary>
        [XmlElement("Index")]
        public UInt16 id;
        private object pValue;
        [XmlElement("Value")]
        public object Value
        {
            // An unset value reads as the string "0", not a number, so the Value element is always
            // written.
            get
            {
                if (null != pValue)
                {
                    return pValue;
                }
                else
                {
                    return "0";
                }
            }
            set
            {
                pValue = value;
            }
        }
    }
}
