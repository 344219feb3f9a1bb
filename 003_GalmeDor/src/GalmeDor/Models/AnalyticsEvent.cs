/*
 * Immutable analytics record: the constructor sets the action, label and integer value once into
 * readonly fields.
 */
using System;

namespace GalmeDor.Models
{
    public class AnalyticsEvent
    {
        public AnalyticsEvent(string action, string label, int value)
        {
            Label = label;
            Action = action;
            Value = value;
        }

        public readonly string Action;
        public readonly string Label;
        public readonly int Value;
    }
}
