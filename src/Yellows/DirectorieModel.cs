/*
 * Holds one collected company contact as public properties, with no validation or behavior of its
 * own.
 */
using System;

namespace JALNEREL.Lib.Model.Yellows
{
    public class DirectorieModel
    {
        public int Id { get; set; }

        public string CompanyName { get; set; }

        public string CompanyAddress { get; set; }

        public string LinkMan { get; set; }

        public string Phone { get; set; }

        public string Mobile { get; set; }

        /// <summary>
        /// Defaults to DateTime.MinValue when never assigned.
        /// </summary>
        public DateTime CreateDate { get; set; }

        public string Email { get; set; }

        public string QQ { get; set; }
    }
}
