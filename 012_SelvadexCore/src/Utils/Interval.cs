using System.Collections;

namespace Selvadex.Core.Utils
{
    /// <summary>
    /// Interval reprezentuje uzavreny interval
    /// </summary>
    public class Interval<T>
        where T : System.IComparable
    {
        public Interval()
        {

        }

        public Interval(T start, T end)
        {
            this.Start = start;
            this.End = end;
        }

        public T Start { get; set; }
        public T End { get; set; }

        public bool IsStrict
        {
            get
            {
                return this.Start != null && this.End != null;
            }
        }

        /// <summary>
        /// Vrati true, pokud se zadana hodnota nachazi v intervalu
        /// </summary>
        public bool IsIn(T value)
        {
            bool startOk = this.Start == null || value.CompareTo(this.Start) >= 0;
            bool endOk = this.End == null || value.CompareTo(this.End) <= 0;

            return startOk && endOk;
        }

        // vraci pole hodnot v intervalu, pokud |Start, End intervalu jsou specifikovane|.
        // pokud jeden z krajnich bodu intervalu chybi, vraci se null
        // nextElementFunc je delegat pro naplneni dalsi hodnoty pole
        public ArrayList CreateArray(System.Func<T, T> nextElementFunc)
        {
            if (!this.IsStrict)
            {
                return null;
            }

            var arr = new ArrayList();
            var current = this.Start;
            
            while (current.CompareTo(this.End) <= 0) 
            {
                arr.Add(current);
                current = nextElementFunc(current);
            }

            return arr;

        }
    }
}
