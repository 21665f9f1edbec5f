/*
 * Adds one ViewDataDictionary entry keyed by a lambda's parameter name and valued by calling that
 * lambda with null, so viewData.Append(title => "Home") stores "Home" under "title".
 */
using System;
using System.Linq.Expressions;
using System.Web.Mvc;

namespace Universum.Infrastructure.Utils.Extensions
{
    public static class ViewDataDictionaryExtension
    {
        public static ViewDataDictionary Append(this ViewDataDictionary viewData, Func<object, object> item)
        {
            viewData.Add((item.Method.GetParameters())[0].Name, item.Invoke(null));
            return viewData;
        }
    }
}
