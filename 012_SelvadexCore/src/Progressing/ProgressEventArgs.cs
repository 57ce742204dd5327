/*
 * Carries one label string with a progress event; it is set in the constructor and exposed
 * read-only.
 */
namespace Selvadex.Core.Progressing
{
    using System;

    public class ProgressEventArgs : EventArgs
    {
        private readonly string currentLabel;

        public ProgressEventArgs(string currentLabel)
        {
            this.currentLabel = currentLabel;
        }
        public string CurrentLabel
        {
            get { return this.currentLabel; }
        }
    }
}
