using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using Elvora.FoundationClasses.Diesel;
using Elvora.Robur;

namespace Projects
{
    /// <summary>The scope of the project functions that Diesel expressions naming or numbering models call.</summary>
    internal partial class DieselScopeHost
    {
        /// <summary>An engine whose expressions reach the project functions.</summary>
        public static DieselEngine CreateEngine()
        {
            return new DieselEngine { Scope = DefaultDieselScope.Scope };
        }

        private partial class DefaultDieselScope
        {
            private DefaultDieselScope(DieselScope parent)
                : base(parent)
            {
            }

            public static DieselScope Scope
            {
                get { return Default; }
            }
        }

        /// <summary>
        /// Date (in the format of its argument, short by default), Year, Month (its number),
        /// MonthOfYear and DayOfWeek (their names) of today; Number, how many models the open
        /// project holds; SessionNumber, the session of the system this program runs in.
        /// </summary>
        private class ProjectFunction : DieselFunction
        {
            private readonly DieselScope scope;

            public ProjectFunction(DieselScope scope)
            {
                this.scope = scope;
            }

            public override string Evaluate(string name, string[] arguments)
            {
                DateTime now = DateTime.Now;
                DateTimeFormatInfo format = CultureInfo.CurrentCulture.DateTimeFormat;
                switch (name.ToLowerInvariant())
                {
                    case "date":
                        return now.ToString(arguments.Length > 0 && arguments[0].Length > 0 ? arguments[0] : "d", format);
                    case "number":
                        return AppCommon.CurrentProject == null ? "0" : AppCommon.CurrentProject.Models.Count().ToString(CultureInfo.InvariantCulture);
                    case "year":
                        return now.Year.ToString(CultureInfo.InvariantCulture);
                    case "month":
                        return now.Month.ToString(CultureInfo.InvariantCulture);
                    case "monthofyear":
                        return format.GetMonthName(now.Month);
                    case "dayofweek":
                        return format.GetDayName(now.DayOfWeek);
                    default:
                        return Process.GetCurrentProcess().SessionId.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
    }
}
