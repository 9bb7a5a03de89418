// Stand-in for the platform: the result type that every platform and module call returns.
using System.Collections.Generic;

namespace Welririx.Core
{
    /// <summary>Information is the same level as Success: src tests a plain success against either name.</summary>
    public enum ResultSeverity { Success = 0, Information = Success, Error = 2, Fatal = 3, Internal_Error_Unrecoverable = 4 }

    /// <summary>Outcome of a call: success (possibly with no data found) or one or more errors.</summary>
    public class Result
    {
        private readonly List<Result> errors = new List<Result>();

        public Result() { }
        public Result(long code, ResultSeverity severity, string message) : this(null, code, severity, message) { }
        /// <summary>An error with a code and a message.</summary>
        public Result(long code, string message) : this(null, code, ResultSeverity.Error, message) { }
        public Result(object source, long code, ResultSeverity severity, string message)
        {
            Source = source; Code = code; Severity = severity; Message = message;
            if (severity >= ResultSeverity.Error) errors.Add(this);
        }

        /// <summary>A new successful result, so that no caller can change a shared one.</summary>
        public static Result Success { get { return new Result(); } }
        public static Result NoDataFound { get { return new Result { IsNoDataFound = true }; } }

        public object Source { get; private set; }
        public long Code { get; private set; }
        public ResultSeverity Severity { get; private set; }
        public string Message { get; private set; }
        public bool IsNoDataFound { get; private set; }
        public bool IsSuccess { get { return errors.Count == 0; } }
        public bool HasFailed { get { return !IsSuccess; } }
        public IList<Result> Errors { get { return errors.AsReadOnly(); } }

        /// <summary>Succeeds only when both do; keeps the first error's code (else the worse severity) and the right side's NoDataFound.</summary>
        public static Result operator +(Result a, Result b)
        {
            if (a == null) a = Success;
            if (b == null) b = Success;
            var r = new Result { IsNoDataFound = b.IsNoDataFound };
            r.errors.AddRange(a.errors);
            r.errors.AddRange(b.errors);
            // With no error the side of the worse severity (e.g. a warning) gives the fields.
            Result first = r.errors.Count > 0 ? r.errors[0] : (a.Severity > b.Severity ? a : b);
            r.Source = first.Source; r.Code = first.Code; r.Severity = first.Severity; r.Message = first.Message;
            return r;
        }

        public override string ToString() { return Message; }
    }
}
