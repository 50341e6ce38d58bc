/*
 * Login reply that carries u, company, state and the DateTime values time, time2 and update on top
 * of the ResBase envelope.
 */
using System;

namespace JALNEREL.Lib.Model.Results
{
    /// <summary>
    /// Each DateTime property stays DateTime.MinValue when its key is missing from the reply.
    /// </summary>
    public class ResLogin : ResBase
    {
        /// <summary>
        /// u
        /// </summary>
        public string u { get; set; }
        /// <summary>
        /// company
        /// </summary>
        public string company { get; set; }
        /// <summary>
        /// time
        /// </summary>
        public DateTime time { get; set; }
        /// <summary>
        /// time2
        /// </summary>
        public DateTime time2 { get; set; }
        /// <summary>
        /// state
        /// </summary>
        public int state { get; set; }
        /// <summary>
        /// update
        /// </summary>
        public DateTime update { get; set; }
    }
}
