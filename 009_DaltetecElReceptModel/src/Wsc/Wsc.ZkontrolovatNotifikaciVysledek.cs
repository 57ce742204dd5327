/*
 * Notification check result with an error message, email and SMS notification times, requested
 * flags, and nullable correctness flags.
 */
using Selvadex.Core.UI.Metadata.Attributes;
using System;

namespace Daltetec.ElRecept.Model.Wsc
{
    public class ZkontrolovatNotifikaciVysledek
    {
        public string ChybovaZprava { get; set; }
        public DateTime? NotifikovanoEmail { get; set; }
        public DateTime? NotifikovanoSms { get; set; }
        public bool NotifikacePozadovanaEmail { get; set; }
        public bool NotifikacePozadovanaSms { get; set; }
        /// <summary>
        /// Nullable, so there is a third state besides true and false.
        /// </summary>
        public bool? NotifikaceEmailSpravny { get; set; }
        public bool? NotifikaceSmsSpravne { get; set; }
    }
}
