/*
 * Represents a subject as an id and name pair. ProgramsController builds these for the
 * multi-select view, placing an entry with id -111 named All before the real subjects.
 */
using System;
using System.Web;

namespace TestKendoMenu.Models
{
    [Serializable()]
    public class SubjectModel
    {
        private int _SubjectId;
        private string _SubjectName;


        public int SubjectId
        {
            get
            {
                return _SubjectId;
            }

            set
            {
                _SubjectId = value;
            }
        }


        public string SubjectName
        {
            get
            {
                return _SubjectName;
            }

            set
            {
                _SubjectName = value;
            }
        }
    }
}
