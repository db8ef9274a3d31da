/*
 * Checks the library's rule types without rendering anything. It covers enumeration lookup,
 * ordering and equality, and pricing per term and billing frequency. It also covers conversion by
 * name through TypeConverter and JSON, the validation attributes on models, and the string and
 * paging extensions. The rest are typed query-string reads, CSS and editable-field mappings,
 * currency formatting and resource lookup. The tests share no state; only the culture test changes
 * the ambient current culture, and it restores it afterwards.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Text.Json;
using BaseRazorClassLibrary.Constants;
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Extensions;
using BaseRazorClassLibrary.Helpers;
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Shared.ResourceFiles;
using BaseRazorClassLibrary.Validators;
using BaseRazorClassLibrary.ViewModels.Offers;
using BaseRazorClassLibrary.ViewModels.Subscriptions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;

namespace BaseRazorClassLibrary.Tests;

public class RulesTests
{
    [Fact]
    public void Enumeration_FromName_ignores_case_rejects_unknown_names_and_compares_by_type_and_id()
    {
        // FromName matches regardless of case and returns the same instance as the static field.
        Assert.Same(MarginRule.SplitMargin, MarginRule.FromName("SPLITMARGIN"));
        // List is expected in this fixed order, so adding or reordering margin rules changes this
        // assertion.
        Assert.Equal(new[] { "markup", "margin", "splitmargin", "erpminusdiscount" }, MarginRule.List().Select(m => m.Name));
        // An unknown name throws ArgumentException, whose message names the valid values, here
        // including monthly.
        var error = Assert.Throws<ArgumentException>(() => BillingFrequency.FromName("weekly"));
        Assert.Contains("monthly", error.Message);

        // A new instance built from a name equals the static one, so equality goes by value rather
        // than reference.
        Assert.Equal(MarginRule.Markup, new MarginRule("markup"));
        Assert.False(MarginRule.Markup.Equals(BillingFrequency.Monthly)); // both have id 1
    }

    [Fact]
    public void Enumerations_list_every_value_under_an_id_of_its_own()
    {
        Assert.Same(FileStatus.ReadyToBeGenerated, FileStatus.FromName("readytobegenerated"));
        Assert.NotEqual(SeekOperation.Last, SeekOperation.PageIndex);
        // Order sorts by id rather than by the order given, which yields thirty, sixty, ninety.
        Assert.Equal(new[] { DayRange.Thirty, DayRange.Sixty, DayRange.Ninety }, new[] { DayRange.Ninety, DayRange.Thirty, DayRange.Sixty }.Order()); // by id
    }

    [Fact]
    public void TermDuration_prices_per_billing_frequency_and_refuses_unsupported_ones()
    {
        // A one-year term allows one-time, monthly and annual billing, in that order.
        Assert.Equal(new[] { BillingFrequency.OneTime, BillingFrequency.Monthly, BillingFrequency.Annual }, TermDuration.OneYear.GetAllowedBillingFrequencies());
        // The term's price is split over the billing periods inside it: 120 over twelve monthly
        // periods gives 10.00.
        Assert.Equal(10.00m, TermDuration.OneYear.CalculatePriceWithBillingFrequency(120m, BillingFrequency.Monthly));
        // Three years billed annually: 100 / 3 = 33.333..., expected as 33.33 with two decimal
        // places.
        Assert.Equal(33.33m, TermDuration.ThreeYears.CalculatePriceWithBillingFrequency(100m, BillingFrequency.Annual));
        // A frequency as long as the term leaves the price whole.
        Assert.Equal(100m, TermDuration.ThreeYears.CalculatePriceWithBillingFrequency(100m, BillingFrequency.Triennial));
        // An annual period does not fit inside one month, so the call throws.
        Assert.Throws<ArgumentException>(() => TermDuration.OneMonth.CalculatePriceWithBillingFrequency(10m, BillingFrequency.Annual));
        Assert.True(TermDuration.OneYear.IsEquivalentBillingFrequency(BillingFrequency.Annual));

        // One-time billing keeps the full price, even on a one-month term.
        Assert.Equal(10m, TermDuration.OneMonth.CalculatePriceWithBillingFrequency(10m, BillingFrequency.OneTime));
        // Six years billed triennially make two periods: 72 / 2 = 36.
        Assert.Equal(36m, TermDuration.SixYears.CalculatePriceWithBillingFrequency(72m, BillingFrequency.Triennial));
        // Each term is paired with each of its allowed frequencies, and any pair that throws fails
        // the test.
        foreach (var term in TermDuration.List())
        {
            foreach (var billingFrequency in term.GetAllowedBillingFrequencies())
            {
                term.CalculatePriceWithBillingFrequency(72m, billingFrequency); // every allowed frequency has a price
            }
        }
    }

    [Fact]
    public void Converters_turn_an_enumeration_into_its_name_and_back()
    {
        // The converter TypeDescriptor finds for MarginRule reads and writes the lower-case name.
        TypeConverter converter = TypeDescriptor.GetConverter(typeof(MarginRule));
        Assert.Same(MarginRule.ErpMinusDiscount, converter.ConvertFromString("erpminusdiscount"));
        Assert.Equal("margin", converter.ConvertToString(MarginRule.Margin));
        // An empty string converts to null instead of throwing.
        Assert.Null(converter.ConvertFromString(string.Empty));

        // Enumeration properties serialize as lower-case name strings and read back as the same
        // static instances.
        var json = JsonSerializer.Serialize(new AutoRenewSettings { Term = TermDuration.ThreeYears, BillingFrequency = BillingFrequency.Annual });
        Assert.Contains("\"Term\":\"threeyears\"", json);
        var read = JsonSerializer.Deserialize<AutoRenewSettings>(json)!;
        Assert.Same(TermDuration.ThreeYears, read.Term);
        Assert.Equal(BillingFrequency.Annual, read.BillingFrequency);
    }

    [Fact]
    public void MinimumAttribute_checks_inclusive_and_exclusive_minimums()
    {
        // Minimum is inclusive by default; MinimumExclusive makes the value have to be strictly
        // greater.
        var inclusive = new MinimumAttribute { Minimum = 1 };
        var exclusive = new MinimumAttribute { Minimum = 1, MinimumExclusive = true };

        Assert.True(inclusive.IsValid(1));
        Assert.False(exclusive.IsValid(1));
        Assert.True(exclusive.IsValid(1.5m));
        // A value that is not a number fails, while null passes.
        Assert.False(inclusive.IsValid("not a number"));
        Assert.True(inclusive.IsValid(null));
    }

    [Fact]
    public void PriceListReportFile_needs_a_provider_instance()
    {
        // Market and offer type are set, so the missing provider instance is the only error.
        var reportFile = new PriceListReportFileViewModel { Market = "PT", OfferType = "license" };
        var results = new List<ValidationResult>();

        Assert.False(Validator.TryValidateObject(reportFile, new ValidationContext(reportFile), results, validateAllProperties: true));
        Assert.Equal(Resources.ProviderInstanceRequired, Assert.Single(results).ErrorMessage);
    }

    [Fact]
    public void PriceMargin_validation_caps_the_value_per_margin_rule()
    {
        // Runs every property validator and returns the failures, since the assertions compare
        // their messages.
        static List<ValidationResult> Validate(PriceMargin margin)
        {
            var results = new List<ValidationResult>();
            Validator.TryValidateObject(margin, new ValidationContext(margin), results, validateAllProperties: true);
            return results;
        }

        // Margin caps at 99. A value of 100 fails, with the {marginValue} and {marginRule}
        // placeholders filled as 99 and margin, and 99 itself passes.
        var tooHigh = Validate(new PriceMargin(MarginRule.Margin) { Value = 100 });
        Assert.Equal(Resources.InvalidMarginValue.Replace("{marginValue}", "99").Replace("{marginRule}", "margin"), Assert.Single(tooHigh).ErrorMessage);
        Assert.Empty(Validate(new PriceMargin(MarginRule.Margin) { Value = 99 }));
        // ErpMinusDiscount rejects 101, while Markup accepts 500 here and 1000 below.
        Assert.Single(Validate(new PriceMargin(MarginRule.ErpMinusDiscount) { Value = 101 }));
        Assert.Empty(Validate(new PriceMargin(MarginRule.Markup) { Value = 500 }));
        // A Markup margin with no Value fails with the required message.
        Assert.Equal(Resources.MarginValueRequired, Assert.Single(Validate(new PriceMargin(MarginRule.Markup))).ErrorMessage);

        // GetMarginValueError fills the same placeholders into any template. SplitMargin's limit
        // is 100, so 100.5 exceeds it; for Markup at 1000 the result is null.
        Assert.Equal("splitmargin up to 100", new PriceMargin(MarginRule.SplitMargin) { Value = 100.5m }.GetMarginValueError("{marginRule} up to {marginValue}"));
        Assert.Null(new PriceMargin(MarginRule.Markup) { Value = 1000 }.GetMarginValueError("{marginRule} up to {marginValue}"));
    }

    [Fact]
    public void Extensions_split_pascal_case_and_add_paged_items()
    {
        // A space goes before each capital after the first.
        Assert.Equal("Software Subscriptions", "SoftwareSubscriptions".SplitPascalCaseString());

        IEnumerable<int> source = new[] { 1 };
        // The page's items are appended after the source; a null page leaves the source as it was.
        Assert.Equal(new[] { 1, 2, 3 }, source.AddFromPagedCollection(new PagedCollection<int> { Items = new[] { 2, 3 } }));
        Assert.Equal(new[] { 1 }, source.AddFromPagedCollection(null));
    }

    [Fact]
    public void NavigationManager_reads_typed_query_string_values()
    {
        using var ctx = new Bunit.BunitContext();
        var navigation = ctx.Services.GetRequiredService<Microsoft.AspNetCore.Components.NavigationManager>();
        // The query holds an int, a string, a bool, and a value that does not parse as an int.
        navigation.NavigateTo("/Customers?page=3&search=contoso&showAll=true&days=x");

        Assert.True(navigation.TryGetQueryString("page", out int page) && page == 3);
        Assert.True(navigation.TryGetQueryString("search", out string search) && search == "contoso");
        Assert.True(navigation.TryGetQueryString("showAll", out bool showAll) && showAll);
        // A value that fails to parse returns false, just like a missing key.
        Assert.False(navigation.TryGetQueryString("days", out int _));
        Assert.False(navigation.TryGetQueryString("missing", out string missing));
        // A missing key leaves the out value at its default, null for string.
        Assert.Null(missing);
    }

    [Fact]
    public void SubscriptionEditableFields_follow_the_offer_type()
    {
        // FromName returns the License instance, so it maps like the static field.
        var license = SubscriptionEditableFields.GetSubscriptionEditableFieldsByOfferType(OfferType.FromName("license"));
        Assert.True(license.CanCancel && license.CanUpgrade && !license.CanMigrate);
        var legacy = SubscriptionEditableFields.GetSubscriptionEditableFieldsByOfferType(OfferType.LicenseLegacy);
        Assert.True(!legacy.CanCancel && legacy.CanMigrate);
        // AzureLegacy has no editable-field set and throws NotImplementedException.
        Assert.Throws<NotImplementedException>(() => SubscriptionEditableFields.GetSubscriptionEditableFieldsByOfferType(OfferType.AzureLegacy));
    }

    [Fact]
    public void MappersToCss_find_the_css_of_an_enumeration_read_by_name()
    {
        // The dictionary keys are matched with instances read by name, including the capitalized
        // "Active".
        Assert.Equal("badge-light-success", MappersToCss.SubscriptionStatusMapper[SubscriptionStatus.FromName("Active")]);
        Assert.Equal("badge-light-danger", MappersToCss.AlertSeverityMapper[AlertSeverity.FromName("high")]);
    }

    [Fact]
    public void CultureHelper_formats_with_the_currency_symbol_in_the_user_locale()
    {
        // The current culture is restored in finally, so a failed assertion does not leave pt-PT
        // set for later code on the thread.
        var previous = CultureInfo.CurrentCulture;
        try
        {
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            // The currency code picks the symbol, while the current culture sets separators and
            // placement: en-US puts € before 1,234.50.
            Assert.Equal("€1,234.50", CultureHelper.GetDecimalValueAccordingToUserLocaleAndCurrency(1234.5m, "EUR"));
            // An unknown code falls back to the culture's own symbol, $ for en-US.
            Assert.Equal("$2.00", CultureHelper.GetDecimalValueAccordingToUserLocaleAndCurrency(2m, "XYZ"));
            CultureInfo.CurrentCulture = new CultureInfo("pt-PT");
            // pt-PT places the symbol after the amount and uses a comma for decimals.
            Assert.Equal("2,00 £", CultureHelper.GetDecimalValueAccordingToUserLocaleAndCurrency(2m, "GBP"));
        }
        finally
        {
            CultureInfo.CurrentCulture = previous;
        }
    }

    [Fact]
    public void Resources_resolve_through_the_designer_and_the_localizer()
    {
        // The designer property and an IStringLocalizer built from plain localization services
        // return the same default text.
        Assert.Equal("OK", Resources.OkMessage);
        var localizer = new ServiceCollection().AddLogging().AddLocalization().BuildServiceProvider()
            .GetRequiredService<IStringLocalizer<Resources>>();
        Assert.Equal("OK", localizer["OkMessage"].Value);
        Assert.False(localizer["OkMessage"].ResourceNotFound);
    }
}
