/*
 * One method step, with an optional title, a description, an index and the step text.
 */
using GalmeDor.Contracts.Models;
using System;

namespace GalmeDor.Models
{
    public class Method : IMethod
    {
        public string Title { get; set; }
        public bool HasTitle
        {
            get
            {
                // Any non-empty Title counts, so a title made only of whitespace still reports
                // true.
                return !string.IsNullOrEmpty(Title);
            }
        }
        public string Description { get; set; }
        public int Index { get; set; }
        public string Step { get; set; }
    }
}
