/*
 * Returns the Programs pages, including a multi-select view whose subjects are a hard-coded list.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using TestKendoMenu.Models;

namespace TestKendoMenu.Controllers
{
    public class ProgramsController : Controller
    {
        public ActionResult MultiSelectDDL(int progId)
        {
            List<SubjectModel> subjectList = new List<SubjectModel>();
            // The All entry comes first with id -111, followed by subjects with ids 1 to 3.
            subjectList.Add(new SubjectModel { SubjectId = -111, SubjectName = "All" });
            subjectList.Add(new SubjectModel { SubjectId = 1, SubjectName = "good" });
            subjectList.Add(new SubjectModel { SubjectId = 2, SubjectName = "better" });
            subjectList.Add(new SubjectModel { SubjectId = 3, SubjectName = "best" });
            return View(subjectList);
        }


        //
        // GET: /Programs/

        public ActionResult Index()
        {
            return View();
        }

    }
}
