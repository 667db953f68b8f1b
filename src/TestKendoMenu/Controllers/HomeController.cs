/*
 * Serves the home page and the partial views and JSON data behind its interface-selection widgets.
 * InterestCalculationWZ builds Hebrew month choices for the view and loads its model from an XML
 * file through DeserializeObject. ReadInterfaceListView feeds a Kendo grid or list with a fixed
 * in-memory list that Kendo pages, sorts and filters per request.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using TestKendoMenu.Models;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using System.Globalization;
using System.Xml;
using System.IO;
using System.Xml.Serialization;


namespace TestKendoMenu.Controllers
{
    public class HomeController : Controller
    {
        /// <summary>
        /// Value/text pair handed to the view through ViewBag as the month dropdown's items.
        /// </summary>
        protected class DataType
        {
            private int _Value;
            public int Value
            {
                get { return _Value; }
                set { _Value = value; }
            }
            private string _Text;
            public string Text
            {
                get { return _Text; }
                set { _Text = value; }
            }
        }

        /// <summary>
        /// Reads the whole file as type T. FileMode.Open throws if the file is missing.
        /// FileShare.Read lets other readers open the same file at the same time. The stream is
        /// closed when the using block exits, after Deserialize has returned.
        /// </summary>
        private T DeserializeObject<T>(string filename)
        {
            XmlSerializer ser = new XmlSerializer(typeof(T));
            using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                XmlReader reader = XmlReader.Create(fs);
                return (T)ser.Deserialize(reader);
            }
        }
        public ActionResult InterestCalculationWZ()
        {
            InterfaceModel model = new InterfaceModel();
            string path = Path.Combine(Server.MapPath("~/App_Data"), "interfaceModel.xml");
            List<DataType> lst = new List<DataType>();
            //// internationalize the Month Names and change them to begin with Jan (1) and not Empty (0)
            CultureInfo hebrewInfo = CultureInfo.GetCultureInfo("he-IL");
            DateTimeFormatInfo monthFormat = DateTimeFormatInfo.GetInstance(hebrewInfo);
            string[] months = monthFormat.MonthNames;
            int index = 1;
            // MonthNames has 13 slots, and in a 12-month calendar the last is empty. Blank names
            // are skipped and index rises only on kept names, so January gets 1 and December gets
            // 12.
            foreach (string m in months)
            {
                if (m.Trim().Length > 0)
                {
                    DataType type = new DataType() { Text = m, Value = index++ };
                    lst.Add(type);
                }
            }
            ViewBag.MonthNames = lst;
            // Any error reading or parsing App_Data/interfaceModel.xml propagates out of the
            // action.
            model = DeserializeObject<InterfaceModel>(path);
            return PartialView(model);
        }
        public PartialViewResult DatePicker()
        {
            return PartialView();
        }


         // GET: /Home/ChooseInterface
        public PartialViewResult ChooseInterface(int actionType)
        {
            // The view reads the action type from ViewData; its model is an empty list.
            ViewData["ActionType"] = actionType;
            var views = new List<InterfaceModel>();
            return PartialView(views);
        }

        /// <summary>
        /// Duration 0 with NoStore stops caching, so each grid read reaches the action.
        /// </summary>
        [OutputCache(Duration = 0, NoStore = true)]
        public ActionResult ReadInterfaceListView([DataSourceRequest] DataSourceRequest request)
        {
            var views = new List<InterfaceModel>()
            {
                new InterfaceModel
                    {
                        InterfaceId = 1,
                        InterfaceName = "Testing",
                        ViewName = "FileExportWizard"
                    },
            };
            // ToDataSourceResult applies the request's paging, sorting and filtering to the list.
            // Json without AllowGet refuses GET, so the client must read this with POST.
            return Json(views.ToDataSourceResult(request));
        }

        //
        // GET: /Home/
        public ActionResult Index()
        {
            return View();
        }

    }
}
