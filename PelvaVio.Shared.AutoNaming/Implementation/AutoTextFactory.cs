/*
 * Dispatches auto-name requests to applications registered by application type, with a built-in
 * default behind them. Apply checks the request's mapping, looks up the type ignoring case and
 * calls the match or the default. A registered application that returns null is retried with the
 * default. The default builds its texts from the company name and record type alone.
 */
using System;
using System.Collections.Generic;

using BelnoRen;
using BelnoRen.Proto;

using PelvaVio.Core;

namespace PelvaVio.Shared.AutoNaming.Implementation
{
    [ServiceImplementation(
            ServiceLocation.BusinessService,
            ServiceConfiguration.NotPartitionSensitive,
            typeof(IAutoTextFactory),
            Priority = ServiceLoadPriority.DefaultBusinessServiceLayer)]
    public class AutoTextFactory : IAutoTextFactory
    {
        /// <summary>
        /// Keys compare ignoring case, so "Invoice" and "INVOICE" are the same type.
        /// </summary>
        private Dictionary<string, IAutoTextApplication> _applications = new Dictionary<string, IAutoTextApplication>(StringComparer.InvariantCultureIgnoreCase);
        private IAutoTextApplication _default = new DefaultApp();

        public void RegisterFactory(string applicationType, IAutoTextApplication app)
        {
            // Dictionary.Add throws when the type is already registered in any letter case, so
            // each type can be registered once.
            this._applications.Add(applicationType, app);
        }

        public AutoNameResult Apply(AutoNameRequest request)
        {
            // All four mapping fields must be present; ApplicationType is the lookup key below.
            ParameterChecker.IsTrue(request.HasApplicationMapping);
            ParameterChecker.IsTrue(request.ApplicationMapping.HasApplicationType);
            ParameterChecker.IsTrue(request.ApplicationMapping.HasApplicationId);
            ParameterChecker.IsTrue(request.ApplicationMapping.HasRecordType);

            IAutoTextApplication application = null;
            AutoNameResult result;

            if (!this._applications.TryGetValue(request.ApplicationMapping.ApplicationType, out application))
            {
                application = this._default;
            }

            result = application.Apply(request);
            // A registered application can decline with null, and the default then gets the same
            // request.
            if (result == null && application != this._default)
            {
                result = this._default.Apply(request);
            }

            if (result == null)
            {
                result = new AutoNameResult(new VariableCollection(), new VariableCollection());
            }

            return result;
        }

        private class DefaultApp : IAutoTextApplication
        {
            /// <summary>
            /// Upper-cases the first letter and lower-cases the rest, so "ORDER" becomes "Order";
            /// an empty type makes Substring throw.
            /// </summary>
            private static string GetObjectName(string type)
            {
                return type.Substring(0, 1).ToUpper() + type.ToLower().Substring(1);
            }

            public AutoNameResult Apply(AutoNameRequest request)
            {
                VariableCollection variables = new VariableCollection();

                if (request.HasAutoCompanyName)
                {
                    variables.Set("Name", String.Format("Attached to {0}", request.AutoCompanyName));
                    variables.Set("Name", String.Format("Attached to {0}", request.AutoCompanyName));
                }

                variables.Set("Description", String.Format("Attached to {0}", request.AutoCompanyName));

                // WindowTitle needs both a record type and a company name, giving for example
                // "Order for " followed by the company name.
                if (request.HasApplicationMapping && request.ApplicationMapping.HasRecordType && request.HasAutoCompanyName)
                {
                    variables.Set("WindowTitle", String.Format("{0} for {1}", GetObjectName(request.ApplicationMapping.RecordType), request.AutoCompanyName));
                }

                return new AutoNameResult(variables, new VariableCollection());
            }
        }
    }
}
