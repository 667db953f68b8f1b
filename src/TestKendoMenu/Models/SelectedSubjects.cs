/*
 * Holds one selected subject as a string, with a lowercase property name that binding and views
 * refer to as written.
 */
using System.Web;
using System.Web.Mvc;

namespace TestKendoMenu.Models
{
    public class SelectedSubjects
    {
        private string _SelectedSubject;

        public string selectedSubject
        {
            get
            {
                return _SelectedSubject;
            }

            set
            {
                _SelectedSubject = value;
            }
        }
    }
}
