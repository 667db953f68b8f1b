/*
 * Describes one interface: its id, name, command, the view that renders it, whether it involves a
 * file, and its parameter list. HomeController fills it by XML deserialization, which needs the
 * public read/write properties and the implicit parameterless constructor. GetParamValueByName
 * gives views a parameter's default value by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace TestKendoMenu.Models
{
    /// <summary>
    /// Serializable only affects runtime serialization; XmlSerializer ignores it and uses the
    /// public properties.
    /// </summary>
    [Serializable()]
    public class InterfaceModel
    {
        private int _InterfaceId;
        private string _InterfaceName;
        private int _CommandType;
        private string _CommandName;
        private string _ViewName;
        /// <summary>
        /// XmlSerializer fills this list from the XML. If the XML has no parameter elements, it may
        /// stay null.
        /// </summary>
        private List<InterfaceParamsModel> _InterfaceParams;
        private bool _HasFile;

        public int InterfaceId
        {
            get
            {
                return _InterfaceId;
            }

            set
            {
                _InterfaceId = value;
            }
        }
        public string InterfaceName
        {
            get
            {
                return _InterfaceName;
            }

            set
            {
                _InterfaceName = value;
            }
        }
        public int CommandType
        {
            get
            {
                return _CommandType;
            }

            set
            {
                _CommandType = value;
            }
        }
        public string CommandName
        {
            get
            {
                return _CommandName;
            }

            set
            {
                _CommandName = value;
            }
        }
        public string ViewName
        {
            get
            {
                return _ViewName;
            }

            set
            {
                _ViewName = value;
            }
        }
        public List<InterfaceParamsModel> InterfaceParams
        {
            get
            {
                return _InterfaceParams;
            }

            set
            {
                _InterfaceParams = value;
            }
        }
        public bool HasFile
        {
            get
            {
                return _HasFile;
            }

            set
            {
                _HasFile = value;
            }
        }

        /// <summary>
        /// Linear search using string.Equals, which is ordinal and case-sensitive. If two
        /// parameters share a name, the first one in the list wins. For example, with a parameter
        /// named From, asking for "from" finds nothing and returns the fixed fallback string
        /// instead of a default value.
        /// </summary>
        public string GetParamValueByName(string name)
        {
            InterfaceParamsModel param = InterfaceParams.FirstOrDefault(n => n.ParamName.Equals(name));
            if (param == null)
                return "kukkuku";
            return param.ParamDefaultValue;
        }
    }
}
