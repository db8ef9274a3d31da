/*
 * Plain provider record with a Guid id and an optional name, description and image URL.
 */
namespace BaseRazorClassLibrary.ViewModels.Providers;

public class ProviderViewModel
{
    public Guid Id { get; set; }

    public string? Name { get; set; }

    public string? Description { get; set; }

    public string? ImageUrl { get; set; }
}
