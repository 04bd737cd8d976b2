/*
 * The static constructor runs Bootstrap.Startup2.EnsureInitialized once, before building the
 * shared Default scope over DieselEngine.DefaultScope. GetFunction hands each name to GetFunc with
 * a table of project function names.
 */
using System;

using Elvora.FoundationClasses.Diesel;
using Elvora.FoundationClasses;

namespace Projects
{
    internal partial class DieselScopeHost
    {
        #region Nested Types
        private partial class DefaultDieselScope : DieselScope
        {
            private static readonly DieselScope Default;

            #region Methods

            static DefaultDieselScope()
            {
                Bootstrap.Startup2.EnsureInitialized();
                Default = new DefaultDieselScope(DieselEngine.DefaultScope);
            }

            public override DieselFunction GetFunction(string name)
            {
                // Nine slots, of which seven are filled; slots 7 and 8 stay null, and each call
                // builds a new ProjectFunction.
                String[] names = new String[9];
                names[0] = "Date";
                names[1] = "Number";
                names[2] = "Year";
                names[3] = "Month";
                names[4] = "MonthOfYear";
                names[5] = "DayOfWeek";
                names[6] = "SessionNumber";
                return GetFunc(name, names, new ProjectFunction(this));
            }

            #endregion
        }

        #endregion

    }
}
