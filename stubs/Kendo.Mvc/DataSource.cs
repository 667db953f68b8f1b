// Stand-in for Telerik's Kendo.Mvc server library, which no registry serves here. It holds only
// what the site calls: a grid read request bound from the posted fields page, pageSize, sort and
// filter, and ToDataSourceResult, which filters, counts, sorts and pages a list by that request.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;
using Kendo.Mvc.UI;

namespace Kendo.Mvc.UI
{
    /// <summary>
    /// Page is 1-based and PageSize 0 means no paging. Sort is "Field-asc~Other-desc"; Filter is
    /// "Field~operator~value" terms joined by "~and~", with a string value in single quotes.
    /// </summary>
    public class DataSourceRequest
    {
        private int _Page;
        private int _PageSize;
        /// <summary>
        /// Kendo's own DataSourceRequest keeps sorting and filtering as parsed descriptor lists
        /// (Sorts and Filters) and also carries Groups and Aggregates; this stub keeps only the raw
        /// posted strings and parses them later, in ToDataSourceResult.
        /// </summary>
        private string _Sort;
        private string _Filter;

        public int Page
        {
            get { return _Page; }
            set { _Page = value; }
        }
        public int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }
        public string Sort
        {
            get { return _Sort; }
            set { _Sort = value; }
        }
        public string Filter
        {
            get { return _Filter; }
            set { _Filter = value; }
        }
    }

    public class DataSourceResult
    {
        private IEnumerable _Data;
        private int _Total;

        public IEnumerable Data
        {
            get { return _Data; }
            set { _Data = value; }
        }
        /// <summary>
        /// The count after filtering and before paging.
        /// </summary>
        public int Total
        {
            get { return _Total; }
            set { _Total = value; }
        }
    }

    /// <summary>
    /// Binds a DataSourceRequest from the request's fields.
    /// </summary>
    public class DataSourceRequestAttribute : CustomModelBinderAttribute, IModelBinder
    {
        public override IModelBinder GetBinder()
        {
            return this;
        }

        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            int page;
            int pageSize;
            int.TryParse(Field(bindingContext, "page"), out page);
            int.TryParse(Field(bindingContext, "pageSize"), out pageSize);
            return new DataSourceRequest
            {
                Page = page,
                PageSize = pageSize,
                Sort = Field(bindingContext, "sort"),
                Filter = Field(bindingContext, "filter")
            };
        }

        private static string Field(ModelBindingContext bindingContext, string name)
        {
            ValueProviderResult result = bindingContext.ValueProvider.GetValue(name);
            return result == null ? null : result.AttemptedValue;
        }
    }
}

namespace Kendo.Mvc.Extensions
{
    public static class QueryableExtensions
    {
        public static DataSourceResult ToDataSourceResult<T>(this IEnumerable<T> source, DataSourceRequest request)
        {
            IEnumerable<T> items = source;
            if (!String.IsNullOrEmpty(request.Filter))
            {
                foreach (string term in request.Filter.Split(new string[] { "~and~" }, StringSplitOptions.None))
                {
                    string[] parts = term.Split(new char[] { '~' }, 3);
                    string value = parts[2].StartsWith("'") ? parts[2].Substring(1, parts[2].Length - 2).Replace("''", "'") : parts[2];
                    items = items.Where(item => Matches(Convert.ToString(Value(item, parts[0]), CultureInfo.InvariantCulture), parts[1], value));
                }
            }
            List<T> filtered = items.ToList();
            IEnumerable<T> ordered = filtered;
            if (!String.IsNullOrEmpty(request.Sort))
            {
                IOrderedEnumerable<T> sorted = null;
                foreach (string term in request.Sort.Split('~'))
                {
                    string[] parts = term.Split('-');
                    Func<T, object> key = item => Value(item, parts[0]);
                    bool descending = parts.Length > 1 && parts[1] == "desc";
                    if (sorted == null)
                        sorted = descending ? filtered.OrderByDescending(key) : filtered.OrderBy(key);
                    else
                        sorted = descending ? sorted.ThenByDescending(key) : sorted.ThenBy(key);
                }
                ordered = sorted;
            }
            if (request.PageSize > 0)
                ordered = ordered.Skip((request.Page - 1) * request.PageSize).Take(request.PageSize);
            return new DataSourceResult { Data = ordered.ToList(), Total = filtered.Count };
        }

        private static object Value<T>(T item, string field)
        {
            return typeof(T).GetProperty(field).GetValue(item, null);
        }

        private static bool Matches(string actual, string op, string value)
        {
            switch (op)
            {
                case "eq":
                    return String.Equals(actual, value, StringComparison.OrdinalIgnoreCase);
                case "neq":
                    return !String.Equals(actual, value, StringComparison.OrdinalIgnoreCase);
                case "contains":
                    return actual != null && actual.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
                case "startswith":
                    return actual != null && actual.StartsWith(value, StringComparison.OrdinalIgnoreCase);
            }
            // Only eq, neq, contains and startswith are handled here, and any other operator
            // throws; Kendo's own filtering also handles operators such as lt, gt, endswith and
            // doesnotcontain.
            throw new NotSupportedException("Filter operator " + op);
        }
    }
}
