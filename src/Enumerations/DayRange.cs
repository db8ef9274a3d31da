/*
 * Models 30, 60 and 90 day windows as an abstract Enumeration whose three instances are private
 * nested subclasses, each returning its day count from GetDayRange. The nested classes can call
 * the private id constructor because nested types see their container's private members. Names
 * come from the nested class names, so the 30 day entry is "thirtydayrange" and FromName("thirty")
 * throws. The type also carries the DayRangeConverter and DayRangeJsonConverter attributes.
 */
using BaseRazorClassLibrary.TypeConverters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;


namespace BaseRazorClassLibrary.Enumerations
{
    [System.ComponentModel.TypeConverterAttribute(typeof(DayRangeConverter))]
    [JsonConverter(typeof(DayRangeJsonConverter))]
    public abstract class DayRange : Enumeration
    {
        public static DayRange Thirty = new ThirtyDayRange();
        public static DayRange Sixty = new SixtyDayRange();
        public static DayRange Ninety = new NinetyDayRange();

        /// <summary>
        /// The number of days comes only from this override, since the ids 1, 2 and 3 are not the
        /// day counts.
        /// </summary>
        public abstract int GetDayRange();

        private class ThirtyDayRange : DayRange
        {
            public ThirtyDayRange() : base(1, nameof(ThirtyDayRange).ToLowerInvariant())
            {
            }

            public override int GetDayRange()
            {
                return 30;
            }
        }

        private class SixtyDayRange : DayRange
        {
            public SixtyDayRange() : base(2, nameof(SixtyDayRange).ToLowerInvariant())
            {
            }

            public override int GetDayRange()
            {
                return 60;
            }
        }

        private class NinetyDayRange : DayRange
        {
            public NinetyDayRange() : base(3, nameof(NinetyDayRange).ToLowerInvariant())
            {

            }

            public override int GetDayRange()
            {
                return 90;
            }
        }

        private DayRange(int id, string name) : base(id, name) { }

        [JsonConstructor]
        public DayRange(string name) : base(FromName(name).Id, name)
        {
        }

        public static IEnumerable<DayRange> List() => new[] { Thirty, Sixty, Ninety };


        public static DayRange FromName(string name)
        {
            var state = List().SingleOrDefault(s => String.Equals(s.Name, name, StringComparison.CurrentCultureIgnoreCase));

            if (state == null)
            {
                throw new ArgumentException($"Possible values for {nameof(DayRange)}: {String.Join(",", List().Select(s => s.Name))}");
            }

            return state;
        }
    }   
}
