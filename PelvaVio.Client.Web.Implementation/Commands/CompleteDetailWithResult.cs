/*
 * Holds a command's outcome together with its return value, and hands the value back only when the
 * status is Success.
 */
using System;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Web.Implementation.Commands
{
    public class CompleteDetailWithResult : CompleteDetail
    {
        private object _result;

        public CompleteDetailWithResult(Exception error) : base(error) { }
        public CompleteDetailWithResult(object result) : base(CompleteStatus.Success)
        {
            _result = result;
        }

        public object Result
        {
            get
            {
                // Any other status throws the base detail's Error, so the caller gets the failure
                // instead of a result.
                if (Success != CompleteStatus.Success)
                    throw Error;
                return _result;
            }
        }
    }
}
