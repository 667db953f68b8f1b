/*
 * Holds one parameter of an interface: its id, owning interface id, name, numeric data type,
 * default value, caption, lookup text and a non-standard flag. Instances are deserialized as items
 * of InterfaceModel.InterfaceParams.
 */
using System;
using System.Web;

namespace TestKendoMenu.Models
{
    [Serializable()]
    public class InterfaceParamsModel
    {
        private int _ParamID;
        private int _InterfaceId;
        private string _ParamName;
        private int _ParamDataType;
        private string _ParamDefaultValue;
        private string _DisplayCaption;
        private string _LookupText;
        private bool _NonStandard;
        

        public int ParamID
        {
            get
            {
                return _ParamID;
            }

            set
            {
                _ParamID = value;
            }
        }
        /// <summary>
        /// Plain value copied from the data. Nothing checks that it equals the InterfaceId of the
        /// InterfaceModel whose list contains this parameter.
        /// </summary>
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
        /// <summary>
        /// InterfaceModel.GetParamValueByName matches this name exactly and case-sensitively, so
        /// its spelling in the XML must match what callers pass.
        /// </summary>
        public string ParamName
        {
            get
            {
                return _ParamName;
            }

            set
            {
                _ParamName = value;
            }
        }
        public int ParamDataType
        {
            get
            {
                return _ParamDataType;
            }

            set
            {
                _ParamDataType = value;
            }
        }
        /// <summary>
        /// This is the string that GetParamValueByName returns for a matched name, and it may be
        /// null if the XML omits it.
        /// </summary>
        public string ParamDefaultValue
        {
            get
            {
                return _ParamDefaultValue;
            }

            set
            {
                _ParamDefaultValue = value;
            }
        }
        public string DisplayCaption
        {
            get
            {
                return _DisplayCaption;
            }

            set
            {
                _DisplayCaption = value;
            }
        }
        public string LookupText
        {
            get
            {
                return _LookupText;
            }

            set
            {
                _LookupText = value;
            }
        }
        public bool NonStandard
        {
            get
            {
                return _NonStandard;
            }
            set
            {
                _NonStandard = value;
            }
        }
    }
}
