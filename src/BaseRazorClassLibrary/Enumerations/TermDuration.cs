/*
 * Defines a fixed set of contract term lengths as singleton subclasses of Enumeration. Each term
 * turns a total price for the whole term into the amount charged per billing period, rounded to
 * two decimals. Each term also says which billing frequencies it offers and which single frequency
 * covers the whole term. Callers get an instance from the static fields or by name through
 * FromName, which searches List. The attributes attach a type converter and a System.Text.Json
 * converter to the type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.Json.Serialization;
using BaseRazorClassLibrary.TypeConverters;

namespace BaseRazorClassLibrary.Enumerations
{
    [TypeConverter(typeof(TermDurationConverter))]
    [JsonConverter(typeof(TermDurationJsonConverter))]
    public abstract class TermDuration : Enumeration
    {
        /// <summary>
        /// Each field holds the only instance of its private nested subclass. The subclasses pass
        /// ids 1 to 7, and TwoYears uses 7 even though it is listed third here.
        /// </summary>
        public static TermDuration NoTerm = new NoTermDuration();
        public static TermDuration OneMonth = new OneMonthTermDuration();
        public static TermDuration OneYear = new OneYearTermDuration();
        public static TermDuration TwoYears = new TwoYearsTermDuration();
        public static TermDuration ThreeYears = new ThreeYearsTermDuration();
        public static TermDuration FiveYears = new FiveYearsTermDuration();
        public static TermDuration SixYears = new SixYearsTermDuration();


        /// <summary>
        /// Takes the price for the whole term and returns the amount per period of the given
        /// frequency, rounded to two decimals. It throws ArgumentException when the term does not
        /// accept that frequency.
        /// </summary>
        public abstract decimal CalculatePriceWithBillingFrequency(decimal price, BillingFrequency billingFrequency);
        /// <summary>
        /// True when the given frequency bills once for the entire term, so the per-period price
        /// equals the term price.
        /// </summary>
        public abstract bool IsEquivalentBillingFrequency(BillingFrequency billingFrequency);
        /// <summary>
        /// Builds a new list on each call, so a caller that changes it does not change the term.
        /// </summary>
        public abstract List<BillingFrequency> GetAllowedBillingFrequencies();
        /// <summary>
        /// Only the nested subclasses can reach this private constructor, and each passes its fixed
        /// id and lowercase name.
        /// </summary>
        private TermDuration(int id, string name) : base(id, name)
        {
        }

        /// <summary>
        /// Resolves the name through FromName and reuses the id of the matching predefined term. An
        /// unknown name throws ArgumentException before the base constructor runs.
        /// </summary>
        [JsonConstructor]
        public TermDuration(string name) : base(FromName(name).Id, name)
        {
        }
        /// <summary>
        /// Builds a new array on each call, and this order is also the order of names in FromName's
        /// error message.
        /// </summary>
        public static IEnumerable<TermDuration> List() =>
            new[] { NoTerm, OneMonth, OneYear, TwoYears, ThreeYears, FiveYears, SixYears };

        public static TermDuration FromName(string name)
        {
            // Matches case-insensitively under the current culture, so "OneYear" finds the
            // instance named "oneyear". SingleOrDefault would throw InvalidOperationException if
            // two entries shared a name.
            var termDuration = List()
                .SingleOrDefault(s => String.Equals(s.Name, name, StringComparison.CurrentCultureIgnoreCase));

            if (termDuration == null)
            {
                // Joins the lowercase names with commas, giving
                // "noterm,onemonth,oneyear,twoyears,...".
                var possibleValues = String.Join(",", List().Select(s => s.Name));
                throw new ArgumentException($"Possible values for Term: {possibleValues}");
            }

            return termDuration;
        }

        private class NoTermDuration : TermDuration
        {
            /// <summary>
            /// The name is stored lowercase, and that is the form FromName matches against and
            /// error messages show.
            /// </summary>
            public NoTermDuration() : base(1, "NoTerm".ToLowerInvariant()) { }
            public override decimal CalculatePriceWithBillingFrequency(decimal price,
                BillingFrequency billingFrequency)
            {
                // Accepts OneTime and Monthly and returns the price as given, because there is no
                // term length to divide by.
                if (!billingFrequency.Equals(BillingFrequency.OneTime) && !billingFrequency.Equals(BillingFrequency.Monthly))
                    throw new ArgumentException(
                        $"The Term: {Name} does not support billingFrequency: {billingFrequency.Name}");
                    
                // Math.Round with two digits rounds midpoints to even by default, so 2.345 becomes
                // 2.34.
                return Math.Round(price, 2);
            }

            public override List<BillingFrequency> GetAllowedBillingFrequencies()
            {
                // Only OneTime is offered for this term, although the price calculation above also
                // accepts Monthly.
                return new List<BillingFrequency>() { BillingFrequency.OneTime };
            }

            public override bool IsEquivalentBillingFrequency(BillingFrequency billingFrequency)
            {
                return billingFrequency.Equals(BillingFrequency.OneTime);
            }
        }

        private class OneMonthTermDuration : TermDuration
        {
            public OneMonthTermDuration() : base(2, "OneMonth".ToLowerInvariant()) { }
            public override decimal CalculatePriceWithBillingFrequency(decimal price,
                BillingFrequency billingFrequency)
            {
                // Monthly, None and OneTime all return the rounded price unchanged, because one
                // month is a single monthly period.
                if (!billingFrequency.Equals(BillingFrequency.Monthly) && !billingFrequency.Equals(BillingFrequency.None) && !billingFrequency.Equals(BillingFrequency.OneTime))
                    throw new ArgumentException(
                        $"The Term: {Name} does not support billingFrequency: {billingFrequency.Name}");
                    
                return Math.Round(price, 2);
            }

            public override List<BillingFrequency> GetAllowedBillingFrequencies()
            {
                return new List<BillingFrequency>() { BillingFrequency.OneTime, BillingFrequency.Monthly };
            }

            public override bool IsEquivalentBillingFrequency(BillingFrequency billingFrequency)
            {
                return billingFrequency.Equals(BillingFrequency.Monthly);
            }
        }

        private class OneYearTermDuration : TermDuration
        {
            public OneYearTermDuration() : base(3, "OneYear".ToLowerInvariant()) { }
            public override decimal CalculatePriceWithBillingFrequency(decimal price,
                BillingFrequency billingFrequency)
            {
                // Monthly is handled before the validation. A yearly price of 100 gives 100/12 =
                // 8.333..., which rounds to 8.33.
                if (billingFrequency.Equals(BillingFrequency.Monthly)) return Math.Round(price / 12, 2);

                if (!billingFrequency.Equals(BillingFrequency.Annual) && !billingFrequency.Equals(BillingFrequency.None) && !billingFrequency.Equals(BillingFrequency.OneTime))
                    throw new ArgumentException(
                        $"The Term: {Name} does not support billingFrequency: {billingFrequency.Name}");
                    
                // Annual, None and OneTime return the whole-year price, rounded.
                return Math.Round(price, 2);
            }

            public override List<BillingFrequency> GetAllowedBillingFrequencies()
            {
                return new List<BillingFrequency>() { BillingFrequency.OneTime,BillingFrequency.Monthly,BillingFrequency.Annual};
            }

            public override bool IsEquivalentBillingFrequency(BillingFrequency billingFrequency)
            {
                return billingFrequency.Equals(BillingFrequency.Annual);
            }
        }

        private class ThreeYearsTermDuration : TermDuration
        {
            public ThreeYearsTermDuration() : base(4, "ThreeYears".ToLowerInvariant()) { }
            public override decimal CalculatePriceWithBillingFrequency(decimal price,
                BillingFrequency billingFrequency)
            {
                // A three-year price of 360 gives 120.00 per year and 10.00 per month. Triennial,
                // None and OneTime fall through to the full price.
                if (billingFrequency.Equals(BillingFrequency.Annual)) return Math.Round(price / 3, 2);
                if (billingFrequency.Equals(BillingFrequency.Monthly)) return Math.Round(price / 36, 2);

                if (!billingFrequency.Equals(BillingFrequency.Triennial) && !billingFrequency.Equals(BillingFrequency.None) && !billingFrequency.Equals(BillingFrequency.OneTime))
                    throw new ArgumentException(
                        $"The Term: {Name} does not support billingFrequency: {billingFrequency.Name}");
                    
                return Math.Round(price, 2);
            }

            public override List<BillingFrequency> GetAllowedBillingFrequencies()
            {
                return new List<BillingFrequency>() { BillingFrequency.OneTime, BillingFrequency.Monthly, BillingFrequency.Annual, BillingFrequency.Triennial };
            }

            public override bool IsEquivalentBillingFrequency(BillingFrequency billingFrequency)
            {
                return billingFrequency.Equals(BillingFrequency.Triennial);
            }
        }

        private class FiveYearsTermDuration : TermDuration
        {
            public FiveYearsTermDuration() : base(5, "FiveYears".ToLowerInvariant()) { }
            public override decimal CalculatePriceWithBillingFrequency(decimal price,
                BillingFrequency billingFrequency)
            {
                // A five-year price of 600 gives 120.00 per year and 10.00 per month. Any
                // frequency other than Annual, Monthly, None or OneTime throws below.
                if (billingFrequency.Equals(BillingFrequency.Annual)) return Math.Round(price / 5, 2);
                if (billingFrequency.Equals(BillingFrequency.Monthly)) return Math.Round(price / 60, 2);

                if (!billingFrequency.Equals(BillingFrequency.None) && !billingFrequency.Equals(BillingFrequency.OneTime))
                    throw new ArgumentException(
                        $"The Term: {Name} does not support billingFrequency: {billingFrequency.Name}");
                    
                return Math.Round(price, 2);
            }

            public override List<BillingFrequency> GetAllowedBillingFrequencies()
            {
                return new List<BillingFrequency>() { BillingFrequency.OneTime, BillingFrequency.Monthly, BillingFrequency.Annual};
            }

            /// <summary>
            /// Returns false for every frequency, so no frequency counts as covering the whole
            /// five-year term.
            /// </summary>
            public override bool IsEquivalentBillingFrequency(BillingFrequency billingFrequency)
            {
                return false;
            }
        }
        private class SixYearsTermDuration : TermDuration
        {
            public SixYearsTermDuration() : base(6, "SixYears".ToLowerInvariant()) { }
            public override decimal CalculatePriceWithBillingFrequency(decimal price,
                BillingFrequency billingFrequency)
            {
                // Six years divides by 6 per year, by 72 per month and by 2 per three-year period.
                // A price of 720 gives 120.00, 10.00 and 360.00.
                if (billingFrequency.Equals(BillingFrequency.Annual)) return Math.Round(price / 6, 2);
                if (billingFrequency.Equals(BillingFrequency.Monthly)) return Math.Round(price / 72, 2);
                if (billingFrequency.Equals(BillingFrequency.Triennial)) return Math.Round(price / 2, 2);

                // Only OneTime passes this check, so None throws here, unlike the other multi-year
                // terms.
                if (!billingFrequency.Equals(BillingFrequency.OneTime))
                    throw new ArgumentException(
                        $"The Term: {Name} does not support billingFrequency: {billingFrequency.Name}");
                    
                return Math.Round(price, 2);
            }

            public override List<BillingFrequency> GetAllowedBillingFrequencies()
            {
                return new List<BillingFrequency>() { BillingFrequency.OneTime, BillingFrequency.Monthly, BillingFrequency.Annual, BillingFrequency.Triennial };
            }

            public override bool IsEquivalentBillingFrequency(BillingFrequency billingFrequency)
            {
                // Returns false for every frequency, so no frequency counts as covering the whole
                // six-year term.
                return false;
            }
        }

        private class TwoYearsTermDuration : TermDuration
        {
            public TwoYearsTermDuration() : base(7, "TwoYears".ToLowerInvariant()) { }
            public override decimal CalculatePriceWithBillingFrequency(decimal price, BillingFrequency billingFrequency)
            {
                // A two-year price of 480 gives 240.00 per year and 20.00 per month. Biennial,
                // None and OneTime keep the full price.
                if (billingFrequency.Equals(BillingFrequency.Annual)) return Math.Round(price / 2, 2);
                if (billingFrequency.Equals(BillingFrequency.Monthly)) return Math.Round(price / 24, 2);

                if(!billingFrequency.Equals(BillingFrequency.Biennial) && !billingFrequency.Equals(BillingFrequency.None) && !billingFrequency.Equals(BillingFrequency.OneTime))
                    throw new ArgumentException(
                        $"The Term: {Name} does not support billingFrequency: {billingFrequency.Name}");

                return Math.Round(price, 2);
            }

            public override List<BillingFrequency> GetAllowedBillingFrequencies()
            {
                return new List<BillingFrequency>() { BillingFrequency.OneTime, BillingFrequency.Monthly, BillingFrequency.Annual, BillingFrequency.Biennial };
            }

            public override bool IsEquivalentBillingFrequency(BillingFrequency billingFrequency)
            {
                // Biennial is the frequency whose single period spans this two-year term.
                return billingFrequency.Equals(BillingFrequency.Biennial);
            }
        }
    }
    }
