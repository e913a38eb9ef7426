/*
 * Provides the abstract attribute base for property validation rules and the static helpers that
 * find and run them. A rule reaches Csla as a RuleHandler through the implicit conversion. Its
 * handler calls AssertValue, which reads the property by reflection and runs the rule through the
 * same ApplyRules and Test path that direct callers use. Test calls the virtual four-argument
 * ApplyRule, which by default wraps the abstract two-argument check and formats the failure
 * message from ErrorDescriptionFormat.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using Csla;
using Csla.Validation;
using BelnoRen.Shared;
using PelvaVio.Core;
using PelvaVio.Core.Services;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
using Resources = PelvaVio.Shared.BusinessObjects.Resources;

namespace PelvaVio.Shared.BusinessObjects
{
    /// <summary>
    /// AllowMultiple lets one property carry several rules, and Inherited keeps them on overriding
    /// properties.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
    public abstract class BusinessRule : Attribute
    {
        private string _descFormat;

        protected BusinessRule(string myDescFormat)
        {
            _descFormat = myDescFormat;
        }

        public string ErrorDescriptionFormat
        {
            get { return _descFormat; }
        }

        protected abstract RuleHandler RuleHandler { get; }

        protected abstract bool ApplyRule(object target, object value);

        protected bool AssertValue(object target, RuleArgs e)
        {
            ParameterChecker.NotNull(target);
            ParameterChecker.NotNull(e);
            // Set up front as the generic message; {0} gets the property name, and {1} gets null
            // here.
            e.Description = string.Format(_descFormat, e.PropertyName, null);
            e.Severity = RuleSeverity.Error;

            // NonPublic lets rules sit on non-public properties as well.
            PropertyInfo prop =
                target.GetType()
                    .GetProperty(e.PropertyName,
                        BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty);

            if (prop == null)
            {
                e.Description = string.Format("Unable to locate property '{0}' on object '{1}'.", e.PropertyName,
                    target.GetType());
                return false;
            }

            object value = prop.GetValue(target, null);

            string[] errors;
            // Only this rule is run, not every rule declared on the property.
            if (ApplyRules(new BusinessRule[] { this }, target, e.PropertyName, value, out errors))
                return true;

            // On failure, the rule's own message replaces the generic one.
            if (errors != null && errors.Length > 0)
                e.Description = string.Join(Environment.NewLine, errors);
            return false;
        }

        public static implicit operator RuleHandler(BusinessRule rule)
        {
            return rule.RuleHandler;
        }

        public static BusinessRule[] GetRulesFrom(object bizObject, string propertyName)
        {
            NullObjectException.Assert((bizObject != null));

            // Only public properties are found here, unlike in AssertValue; a missing property
            // throws through PropNotFoundException.Assert.
            PropertyInfo pi = bizObject.GetType().GetProperty(propertyName);
            PropNotFoundException.Assert((pi != null), bizObject.GetType(), propertyName);

            // Attribute.GetCustomAttributes also finds the rules declared on the property that an
            // override replaces.
            return Attribute.GetCustomAttributes(pi, typeof(BusinessRule), true).Cast<BusinessRule>().ToArray();
        }

        /// <summary>
        /// Rule failures do not throw: a null object, a missing property or an exception each
        /// become a single message and false, and a property with no rules passes.
        /// </summary>
        public static bool ApplyRules(object bizObject, string propertyName, out string[] errors)
        {
            errors = new string[] { };

            if (bizObject == null)
            {
                errors = new string[] { Shared.BusinessObjects.Resources.NullObject };
                return false;
            }

            PropertyInfo pi = bizObject.GetType().GetProperty(propertyName);
            if (pi == null)
            {
                errors = new string[] { Shared.BusinessObjects.Resources.PropNotFound(bizObject.GetType(), propertyName) };
                return false;
            }

            bool status = false;
            try
            {
                var rules = Attribute.GetCustomAttributes(pi, typeof(BusinessRule), true).Cast<BusinessRule>().ToArray();
                if (rules == null || rules.Length == 0)
                {
                    status = true;
                    return status;
                }

                object value = pi.GetValue(bizObject, null);

                status = ApplyRules(rules, bizObject, propertyName, value, out errors);
            }
            catch (Exception ex)
            {
                errors = new string[] { ex.Message };
            }

            return status;
        }

        /// <summary>
        /// Every rule runs even after one fails, so errors gets one message per failing rule; an
        /// empty rules array yields true.
        /// </summary>
        public static bool ApplyRules(BusinessRule[] rules, object bizObject, string propertyName, object propertyValue,
            out string[] errors)
        {
            List<string> errList = new List<string>();
            foreach (BusinessRule rule in rules)
            {
                string err = null;
                // A failing rule that sets no message is reported with the UnknownError text.
                if (!rule.Test(bizObject, propertyName, propertyValue, out err))
                    errList.Add(err ?? Shared.BusinessObjects.Resources.UnknownError);
            }

            errors = errList.ToArray();
            return errors.Length == 0;
        }

        /// <summary>
        /// Any exception thrown by a rule becomes a failure carrying the exception's message, so
        /// callers get false instead of a throw.
        /// </summary>
        public bool Test(object instance, string propertyName, object value, out string desc)
        {
            bool status = false;
            desc = null;
            try
            {
                status = ApplyRule(instance, propertyName, value, out desc);
            }
            catch (Exception ex)
            {
                desc = ex.Message;
            }

            return status;
        }

        /// <summary>
        /// Default for rules that implement only the two-argument check. For example, a format "{0}
        /// must be set" for property Name gives "Name must be set"; {1} receives the value.
        /// </summary>
        protected virtual bool ApplyRule(object instance, string propertyName, object value, out string desc)
        {
            if (!ApplyRule(instance, value))
            {
                desc = string.Format(_descFormat, propertyName, value);
                return false;
            }

            desc = null;
            return true;
        }
    }
}
