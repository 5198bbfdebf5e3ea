namespace NORROTO.ToJavascript.Scan {
    using System;
    using System.Text;

    // имя цели аналогично идентификатору метода, который её обслуживает
    internal interface ICheckerFixer : IDisposable {
        /// <summary>
        /// Warnings are appended to the builder passed by the caller, so one builder can gather
        /// messages from several checks.
        /// </summary>
        bool Validate(ref StringBuilder txt_warnings);

        /// <summary>
        /// On success, the out values give the corrected file and its size.
        /// </summary>
        string TryToFix(out string fixed_filename, out Int64 fixed_size);
    }
}
