using System;

namespace Selvadex.Core.Utils
{
    /// <summary>
    /// Interval reprezentuje uzavreny interval
    /// </summary>
    public class TimeInterval
    {
        public TimeInterval()
        {

        }

        public TimeInterval(DateTime? start, DateTime? end)
        {
            this.Start = start;
            this.End = end;
        }

        public DateTime? Start { get; set; }
        public DateTime? End { get; set; }

        public bool IsStrict
        {
            get
            {
                return this.Start.HasValue && this.End.HasValue;
            }
        }

        /// <summary>
        /// Vrati true, pokud se zadana hodnota nachazi v intervalu
        /// </summary>
        public bool IsIn(DateTime value)
        {
            return value >= (this.Start ?? DateTime.MinValue) && value <= (this.End ?? DateTime.MaxValue);
        }

        /// <summary>
        /// Vrati true, pokud se zadana hodnota nachazi v intervalu jako casova hodnota
        /// </summary>
        public bool IsTimeIn(DateTime value)
        {
            return value.TimeOfDay >= (this.Start ?? DateTime.MinValue).TimeOfDay && value.TimeOfDay <= (this.End ?? DateTime.MaxValue).TimeOfDay;
        }
    }
}
