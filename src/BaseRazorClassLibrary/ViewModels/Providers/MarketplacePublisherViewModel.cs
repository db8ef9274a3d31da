/*
 * Publisher record whose name binds to the JSON key publisherName under System.Text.Json.
 */
using System.Text.Json.Serialization;

namespace BaseRazorClassLibrary.ViewModels.Providers;

public class MarketplacePublisherViewModel
{
    public Guid Id { get; set; }

    [JsonPropertyName("publisherName")]
    public string? PublisherName { get; set; }
}
